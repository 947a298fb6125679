using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace RalviNix
{
    /// <summary>
    /// Whether the wizard installs anew or repairs an existing install.
    /// </summary>
    public enum InstallMode
    {
        Install,
        Repair
    }

    /// <summary>
    /// The setup's shared state: the product's names and registry keys, the values found on the
    /// machine at start, and the values that the pages and the install hand on to each other.
    /// </summary>
    public static class Vars
    {
        // Product names and keys.
        public static string setupname = "RalviNix";
        public static string vvsfilename = "IxdeRoTELE";
        public static string eldirektfilename = "IxdeRoTELE";
        public static string vvscaption = "IxdeRo TELE";
        public static string vvsdirektVersion = "IxdeRo TELE Ver4";
        public static string[] vvsdirektVersionPrevious = { "IxdeRo TELE", "IxdeRo TELE Ver2", "IxdeRo TELE Ver3" };
        public static string syvetiaVersion = "IxdeRo TELE Ver4";
        public static string SetupVersion = "4.00.00";
        public static string DisplayVersion = "4.0.0";
        public static string HKEY_CURRENT_USER_SETTINGS_BASE = @"Software\IxdeRo\IxdeRo TELE";
        public static string HKEY_CURRENT_USER_SETTINGS = HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + SetupVersion;

        // The add-on folder. CADdirektpath is the same value under the name doRegister reads.
        public static string IxdeRopath = string.Empty;
        public static string CADdirektpath { get { return IxdeRopath; } set { IxdeRopath = value; } }

        // Machine state, read at start.
        public static string ProgramData = string.Empty;
        public static bool Is64BitOperatingSystem;
        public static bool isElevated;
        public static bool IsInstalledVersionis1xy;
        public static bool IsInstalledVersionis3xy;
        public static InstallMode IsRepairMode = InstallMode.Install;
        public static string ProductToRepair = string.Empty;

        // The CAD programs found (string[]: name, folder, registry key, version) and the chosen ones.
        public static ArrayList acadList = new ArrayList();
        public static ArrayList checkedIndex = new ArrayList();
        public static string InstalledProductName = string.Empty;
        public static List<string> PrintStyleFolder = new List<string>();
        public static List<string> PrintConfigFiles = new List<string>();
        public static List<string> meupaths;

        // Wizard and install results.
        public static bool CanInstall;
        public static bool CheckUserRightsIsCompleted;
        public static bool UnInstallResult;
        public static bool cutepdfinstalled;
        public static string RegisteredProductName;
        public static string AlreadyRegistered;
        public static string UnInstalledIxdeRoPath = string.Empty;

        // Licence and trial values shown in the summary.
        public static string InstallDate;
        public static string UseDate;
        public static string SerialKey1xy;
        public static string SerialKey2xy;
        public static string SerialKey3xy;
        public static string SerialKey4xy;
        public static string DaysLeft2xy;
        public static string DaysLeftInfoText;
        public static bool DaysLeftInfoVisible;
        public static string DisplayVersion2xy;
        public static string CopiedFrom;

        private static readonly byte[] DateKey = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes(vvsdirektVersion));
        private static readonly byte[] DateIV = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(vvsfilename));

        /// <summary>
        /// Encodes a stored date (dd-MM-yyyy) so that it can't be edited by hand.
        /// </summary>
        public static string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            using (var enc = aes.CreateEncryptor(DateKey, DateIV))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// Gives back the text that Encrypt encoded.
        /// </summary>
        public static string Dycrypt(string text)
        {
            using (var aes = Aes.Create())
            using (var dec = aes.CreateDecryptor(DateKey, DateIV))
            {
                byte[] cipher = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
