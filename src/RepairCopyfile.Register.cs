/*
 * Registers the installed program with Windows and seeds its settings during a repair. doRegister
 * writes uninstall metadata under HKLM and the install directory path under HKCU. It takes the
 * Install and Use values from the .config file's add elements, or from the encrypted current date
 * when those are absent. It then creates the .sys file once, clears the tnewinstall flag in the
 * config and resets the PDF writer settings. DeleteKey and DeleteKeyUsers remove one value from
 * the settings key, for the current user and for each profile under HKEY_USERS, and deleteCUI
 * removes generated menu files.
 */
namespace RalviNix
{
    using System;
    using System.IO;
    using Microsoft.Win32;
    using System.Windows;
    using System.Xml;
    using System.Linq;
    using RalviNix.Class;
    using IxdeRoTELEUI;
    public partial class RepairCopyfile
    {
        /// <summary>
        /// Starts as false and is not assigned in this part of the class; here it only picks which
        /// of two log lines is written.
        /// </summary>
        private bool isProgeCAD = false;
        private void doRegister()
        {
            // Any exception in the steps below, from registry access or config loading, ends the
            // whole registration early and is reported in a single message box.
            try
            {
                DirectoryInfo dirinfo = new DirectoryInfo(Vars.IxdeRopath);
                LogBL.WriteLog("writing registry info Software\\microsoft\\windows\\currentversion\\uninstall\\");
                // Removes what each earlier version name left under HKCU SOFTWARE, so only the
                // current version name is written back and points at the install directory.
                for (int ii = 0; ii < Vars.vvsdirektVersionPrevious.Length; ii++)
                {
                    RFunct.DeleteValue(Registry.CurrentUser, "SOFTWARE", Vars.vvsdirektVersionPrevious[ii]);
                }

                RFunct.WriteValue(Registry.CurrentUser, "SOFTWARE", Vars.vvsdirektVersion, Vars.IxdeRopath.ToString());
                // EstimatedSize is the directory size divided by 1024 and rounded, e.g. 5,242,880
                // becomes 5120. Writing under HKLM needs elevated rights, otherwise control jumps
                // to the catch block.
                RFunct.WriteDWordValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "EstimatedSize", Math.Round(CalculateDirectorySize(dirinfo, true) / 1024.0));
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "Displayname", Vars.vvscaption);
                var fileInfo0 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + ".ico");
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "DisplayIcon", fileInfo0.FullName);
                var fileInfo = new FileInfo(Vars.IxdeRopath.ToString() + "\\uninst.isu");
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "UnstLogPath", fileInfo.FullName);
                var fileInfo2 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.setupname + ".exe");
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "UninstallString", fileInfo2.FullName);
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "Publisher", "WelvaDex/IxdeRo");
                RFunct.WriteValue(Registry.LocalMachine, "Software\\microsoft\\windows\\currentversion\\uninstall\\" + Vars.vvsdirektVersion, "DisplayVersion", Vars.DisplayVersion);

                DateTime currentDate = DateTime.Now;
                string currentDateStr = currentDate.ToString("dd-MM-yyyy");

                string keyAdvFan = @"Software\microsoft\windows\currentversion\uninstall\{CAD5DC22-0AB5-476E-8BF6-2B650824600C}";
                // This second assignment replaces the first, so the WOW6432Node path is the key
                // used below for the machine-wide Install and Use values.
                keyAdvFan = @"Software\wow6432node\microsoft\windows\currentversion\uninstall\{CAD5DC22-0AB5-476E-8BF6-2B650824600C}";
                if (isProgeCAD && Vars.Is64BitOperatingSystem)
                {
                    LogBL.WriteLog("progecad & x64");
                }
                else
                {
                    LogBL.WriteLog(isProgeCAD.ToString() + " " + Vars.Is64BitOperatingSystem.ToString());
                }
                RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(keyAdvFan);
                if (uninstallKey != null) uninstallKey.Close();



                // load xml
                var doc = new XmlDocument();
                // Loading the config throws if the file is missing or malformed, which skips every
                // step after this one.
                doc.Load(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".config");
                var collection = doc.GetElementsByTagName("add");

                // Each add element must carry a key attribute; one without it throws inside the
                // lambda and ends registration in the catch.
                var valueToInstallNodeFind = collection.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "install").FirstOrDefault();
                // The encrypted current date, formatted day-month-year, is only a default; an
                // existing install entry in the config overrides it. The Use value below follows
                // the same rule.
                Vars.InstallDate = Vars.Encrypt(currentDateStr);
                if (valueToInstallNodeFind != null)
                    Vars.InstallDate = valueToInstallNodeFind.Attributes["value"].Value;

                var valueToUseNodeFind = collection.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "use").FirstOrDefault();
                Vars.UseDate = Vars.Encrypt(currentDateStr);
                if (valueToUseNodeFind != null)
                    Vars.UseDate = valueToUseNodeFind.Attributes["value"].Value;

                // The same two values go to the current user and, through WriteValueUsers, to the
                // shared settings path, much like the DeleteKey and DeleteKeyUsers pair below.
                RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.InstallDate); ;
                RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.UseDate);
                RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.InstallDate);
                RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.UseDate);

                RFunct.WriteValue(Registry.LocalMachine, keyAdvFan, "Install", Vars.InstallDate); ;
                RFunct.WriteValue(Registry.LocalMachine, keyAdvFan, "Use", Vars.UseDate);


                // Ta bort nycklar som inte ska finnas
                DeleteKey("Black");
                DeleteKeyUsers("Black");

                var ri = new RegisterBL();
                // The .sys file is written only when absent, so a repair keeps the file from the
                // first install instead of replacing it with this run's date.
                if (!File.Exists(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys"))
                {
                    GblVal.CADProductNameToInstall = Vars.InstalledProductName;
                    ri.Serialise(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys", Vars.InstallDate);
                }

                // Resetting tnewinstall to "0" changes only the in-memory document; the Save call
                // that follows writes the whole config back to disk.
                var valuetnewInstallNodeFind = collection.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "tnewinstall").FirstOrDefault();
                if (valuetnewInstallNodeFind != null)
                    valuetnewInstallNodeFind.Attributes["value"].Value = "0";
                doc.Save(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".config");

                RFunct.WriteValueUsers(@"SOFTWARE\IxdeRo PDF Writer", "BypassSaveAs", "0");
                RFunct.WriteValueUsers(@"SOFTWARE\IxdeRo PDF Writer", "OutputFile", "");
                RFunct.WriteValueUsers(@"SOFTWARE\IxdeRo PDF Writer", "ViewPDF", "0");

                bool retValandValuesChange = Copyfile.CopyValueFromRegistry();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        public bool DeleteKey(string KeyName)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser;
                // CreateSubKey opens the settings key, creating it if needed. DeleteValue throws
                // when the value does not exist, so the method returns false both on access errors
                // and when there was nothing to delete.
                using (RegistryKey sk = rk.CreateSubKey(Vars.HKEY_CURRENT_USER_SETTINGS))
                {
                    if (sk == null)
                        return true;
                    sk.DeleteValue(KeyName);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool DeleteKeyUsers(string KeyName)
        {
            try
            {
                RegistryKey rk = Registry.Users;

                // The names under HKEY_USERS are the loaded profiles. Any entry that lacks the
                // settings path, or cannot be opened for writing, is skipped.
                string[] _users = rk.GetSubKeyNames();
                foreach (string num in _users)
                {
                    RegistryKey rw = null;
                    try
                    {
                        rw = rk.OpenSubKey(num + "\\" + Vars.HKEY_CURRENT_USER_SETTINGS, true);
                    }
                    catch (Exception)
                    {
                    }

                    if (rw != null)
                    {
                        try
                        {
                            // A missing value or a denied delete is ignored for this profile, and
                            // the loop goes on to the next one.
                            rw.DeleteValue(KeyName);
                        }
                        catch (Exception)
                        {
                        }
                        rw.Close();
                    }
                }
                // Returns true even if no profile had the value; false only when listing
                // HKEY_USERS itself fails.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Delete cui-files that will be recreated after start
        /// </summary>
        private void deleteCUI()
        {
            // Each of the five extensions is checked on its own, so missing files are skipped. A
            // locked file makes File.Delete throw, and nothing in this method catches it.
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnc"))
                File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnc");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mns"))
                File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mns");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnr"))
                File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnr");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cui"))
                File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cui");
            if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cuix"))
                File.Delete(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".cuix");

        }

    }


}
