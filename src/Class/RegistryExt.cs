using System;
using System.IO;
using Microsoft.Win32;

namespace RalviNix.Class
{
    /// <summary>
    /// Checks the current user's write rights on registry keys and folders.
    /// </summary>
    public static class RegistryExt
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// Whether the key, named with its hive first (HKEY_LOCAL_MACHINE\SOFTWARE\...), can be
        /// opened for writing.
        /// </summary>
        public static bool CanWriteKey(string path)
        {
            int cut = path.IndexOf('\\');
            string hiveName = cut < 0 ? path : path.Substring(0, cut);
            RegistryKey hive = HiveByName(hiveName);
            try
            {
                using (RegistryKey k = cut < 0 ? hive : hive.OpenSubKey(path.Substring(cut + 1), true))
                {
                    return k != null;
                }
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private static RegistryKey HiveByName(string name)
        {
            foreach (RegistryKey hive in new[] { Registry.LocalMachine, Registry.CurrentUser, Registry.Users })
            {
                if (string.Equals(hive.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return hive;
                }
            }
            throw new ArgumentException("Okänd registergren: " + name);
        }

        /// <summary>
        /// Whether a file can be created in the folder: a probe file is written and removed.
        /// </summary>
        public static bool hasWriteAccessToFolder(string folder)
        {
            string probe = Path.Combine(folder, Vars.setupname + "_" + Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                using (new FileStream(probe, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a value under the machine's Uninstall key and removes it again: true when both
        /// work.
        /// </summary>
        public static bool WriteDummyKeysToRegistry()
        {
            string key = UninstallKey + "\\" + Vars.setupname + "_check";
            try
            {
                RFunct.WriteValue(Registry.LocalMachine, key, "Check", "1");
                Registry.LocalMachine.DeleteSubKeyTree(key);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
