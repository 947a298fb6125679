using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Security.Principal;
using Microsoft.Win32;

namespace RalviNix
{
    /// <summary>
    /// Reads the machine's state into Vars when the setup starts, and decides whether this run
    /// repairs an install.
    /// </summary>
    public static class SetupStart
    {
        public static void Init(string executablePath)
        {
            Vars.Is64BitOperatingSystem = Environment.Is64BitOperatingSystem;
            Vars.isElevated = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            Vars.ProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Version 1.x.y kept its settings in the base key itself, later versions in subkeys
            // named by version.
            Vars.IsInstalledVersionis1xy = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE, "Install") != null;
            Vars.IsInstalledVersionis3xy = RFunct.ReadSubKeys(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE).Any(k => k.StartsWith("3."));
            Vars.acadList = CadFinder.Find();
            Vars.checkedIndex = new ArrayList();
            Vars.IxdeRopath = RFunct.ReadValue(Registry.CurrentUser, "Software", Vars.vvsdirektVersion) ?? string.Empty;
            ReadRepair(Path.GetDirectoryName(executablePath));
        }

        /// <summary>
        /// The install copies the setup into the add-on folder beside its .in file, whose lines
        /// are "folder$name$key", one per program. Started from there, the setup repairs: the
        /// add-on folder is that folder and the program list is read back from the file.
        /// </summary>
        public static void ReadRepair(string folder)
        {
            string inFile = Path.Combine(folder, Vars.vvsfilename + ".in");
            if (!File.Exists(inFile))
            {
                return;
            }
            ArrayList installed = new ArrayList();
            foreach (string line in File.ReadAllLines(inFile).Where(l => l.Contains("$")))
            {
                string[] parts = line.Split('$');
                string[] found = Vars.acadList.Cast<string[]>().FirstOrDefault(a => string.Equals(a[2], parts[2], StringComparison.OrdinalIgnoreCase));
                installed.Add(new[] { parts[1], parts[0], parts[2], found == null ? string.Empty : found[3] });
            }
            if (installed.Count > 0)
            {
                Vars.IsRepairMode = InstallMode.Repair;
                Vars.IxdeRopath = folder;
                Vars.acadList = installed;
                Vars.ProductToRepair = ((string[])installed[0])[0];
            }
        }
    }
}
