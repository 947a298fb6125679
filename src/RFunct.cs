using System;
using Microsoft.Win32;

namespace RalviNix
{
    /// <summary>
    /// Reads and writes registry values. Its callers sit both in RalviNix and in RalviNix.Class
    /// users, so it lives in the namespace that all of them see.
    /// </summary>
    public static class RFunct
    {
        /// <summary>
        /// The value's text, or null when the key or the value is absent.
        /// </summary>
        public static string ReadValue(RegistryKey hive, string key, string name)
        {
            using (RegistryKey k = hive.OpenSubKey(key))
            {
                object value = k == null ? null : k.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }

        public static void WriteValue(RegistryKey hive, string key, string name, string value)
        {
            using (RegistryKey k = hive.CreateSubKey(key))
            {
                k.SetValue(name, value ?? string.Empty);
            }
        }

        /// <summary>
        /// Writes the value into every user profile loaded under HKEY_USERS.
        /// </summary>
        public static void WriteValueUsers(string key, string name, string value)
        {
            foreach (string sid in Registry.Users.GetSubKeyNames())
            {
                if (!sid.EndsWith("_Classes", StringComparison.OrdinalIgnoreCase))
                {
                    WriteValue(Registry.Users, sid + "\\" + key, name, value);
                }
            }
        }

        public static void WriteDWordValue(RegistryKey hive, string key, string name, int value)
        {
            using (RegistryKey k = hive.CreateSubKey(key))
            {
                k.SetValue(name, value, RegistryValueKind.DWord);
            }
        }

        public static void WriteDWordValue(RegistryKey hive, string key, string name, double value)
        {
            WriteDWordValue(hive, key, name, Convert.ToInt32(value));
        }

        /// <summary>
        /// Reads a value from the profile of the user with this SID; null when there is none.
        /// </summary>
        public static string ReadValueHKUser(string sid, string key, string name)
        {
            return string.IsNullOrEmpty(sid) ? null : ReadValue(Registry.Users, sid + "\\" + key, name);
        }

        public static void DeleteValue(RegistryKey hive, string key, string name)
        {
            using (RegistryKey k = hive.OpenSubKey(key, true))
            {
                if (k != null)
                {
                    k.DeleteValue(name, false);
                }
            }
        }

        /// <summary>
        /// The names of the key's subkeys; none when the key is absent.
        /// </summary>
        public static string[] ReadSubKeys(RegistryKey hive, string key)
        {
            using (RegistryKey k = hive.OpenSubKey(key))
            {
                return k == null ? new string[0] : k.GetSubKeyNames();
            }
        }

        public static string[] ReadSubKeysHKUser(string sid, string key)
        {
            return string.IsNullOrEmpty(sid) ? new string[0] : ReadSubKeys(Registry.Users, sid + "\\" + key);
        }
    }
}
