using System.Collections;
using Microsoft.Win32;

namespace RalviNix
{
    /// <summary>
    /// Finds the CAD programs installed on this machine from the machine registry, native and
    /// WOW6432Node. Each install key lies two levels under its vendor key (release, then product
    /// or language) and gives an entry { name shown, program folder, registry key, version }.
    /// The folder ends with one backslash, as the install joins it to file names; a key without
    /// a version value gives null there.
    /// </summary>
    public static class CadFinder
    {
        // Vendor key, name shown when the key has no ProductName.
        private static readonly string[][] Vendors =
        {
            new[] { @"Autodesk\AutoCAD", "AutoCAD" },
            new[] { @"Bricsys\BricsCAD", "BricsCAD" },
            new[] { @"ProgeSOFT\progeCAD", "progeCAD" },
            new[] { @"ZWSOFT\ZWCAD", "ZWCAD" },
        };
        private static readonly string[] FolderValues = { "AcadLocation", "InstallDir", "Location", "InstallPath" };
        private static readonly string[] VersionValues = { "Release", "FullVersion", "Version" };

        public static ArrayList Find()
        {
            ArrayList found = new ArrayList();
            foreach (string software in new[] { @"SOFTWARE\", @"SOFTWARE\WOW6432Node\" })
            {
                foreach (string[] vendor in Vendors)
                {
                    string vendorKey = software + vendor[0];
                    foreach (string release in RFunct.ReadSubKeys(Registry.LocalMachine, vendorKey))
                    {
                        foreach (string product in RFunct.ReadSubKeys(Registry.LocalMachine, vendorKey + "\\" + release))
                        {
                            string key = vendorKey + "\\" + release + "\\" + product;
                            string folder = FirstValue(key, FolderValues);
                            if (string.IsNullOrEmpty(folder))
                            {
                                continue;
                            }
                            string name = RFunct.ReadValue(Registry.LocalMachine, key, "ProductName") ?? vendor[1] + " " + release + " (" + product + ")";
                            found.Add(new[] { name, folder.TrimEnd('\\') + "\\", key, FirstValue(key, VersionValues) });
                        }
                    }
                }
            }
            return found;
        }

        private static string FirstValue(string key, string[] names)
        {
            foreach (string name in names)
            {
                string value = RFunct.ReadValue(Registry.LocalMachine, key, name);
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }
            return null;
        }
    }
}
