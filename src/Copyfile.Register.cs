/*
 * Registers the installed program with Windows and sets up its install date and trial or licence
 * state in three places: the registry, a serialised .sys file in the install folder and the XML
 * .config file beside it. doRegister swaps the per-version path value under HKCU\SOFTWARE and
 * writes the uninstall entry under HKLM. It then takes a first-install path when the marker key or
 * the Install value is missing, and an existing-install path otherwise. Either path can reset a
 * 30-day trial when a registry copy helper reports failure. The shared global registration object,
 * reloaded from the .sys file, then decides what goes into the config's add nodes, and any
 * exception ends the run with a message box.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using IxdeRoTELEUI;
using RalviNix.Class;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Management;
using System.Security.Principal;
using System.Xml.Serialization;

namespace RalviNix
{
    public partial class Copyfile
    {
        #region Do register procedures
        /// <summary>
        /// Runs as one long sequence in a single try block. The .sys file and the global
        /// registration object are written and reread several times, so later steps depend on the
        /// state left by earlier ones. Reordering the serialise and deserialise calls changes which
        /// values reach the config file.
        /// </summary>
        private void doRegister()
		{

			try
			{
				// This DirectoryInfo is used only to size the install folder for the EstimatedSize
				// value below.
				var di = new DirectoryInfo(Vars.CADdirektpath);
				// The install folder is stored in GblVal.AppPath before any registry or file work.
				GblVal.AppPath = Vars.CADdirektpath;
				LogBL.WriteLog(@"writing registry info Software\microsoft\windows\currentversion\uninstall\");

				#region 2.0.1 migration
				// Deletes the value named after every earlier version listed in
				// vvsdirektVersionPrevious from HKCU\SOFTWARE. Only the current version's value is
				// then written, holding the install path.
				for (int k = 0; k < Vars.vvsdirektVersionPrevious.Length; k++)
				{
					RFunct.DeleteValue(Registry.CurrentUser, @"SOFTWARE", Vars.vvsdirektVersionPrevious[k]);
				}
				RFunct.WriteValue(Registry.CurrentUser, @"SOFTWARE", Vars.vvsdirektVersion, Vars.CADdirektpath.ToString());
				#endregion

				#region Uninstall keys
                // The directory size is divided by 1024 and rounded before it is written as a
                // DWORD. For example, a result of 5,242,880 is written as 5120.
                RFunct.WriteDWordValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "EstimatedSize", Math.Round(CalculateDirectorySize(di, true) / 1024.0));
                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "Displayname", Vars.vvscaption);
				// The icon, uninstall log and uninstaller paths are all built from the install
				// folder and passed through FileInfo. The registry therefore receives the resolved
				// full path.
				var fi = new FileInfo(Vars.CADdirektpath + @"\" + Vars.eldirektfilename + ".ico");
                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "DisplayIcon", fi.FullName);
				fi = new FileInfo(Vars.CADdirektpath + @"\uninst.isu");
                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "UnstLogPath", fi.FullName);
				fi = new FileInfo(Vars.CADdirektpath + @"\" + Vars.setupname + ".exe");
                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "UninstallString", fi.FullName);
                RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "Publisher", "WelvaDex/CADdirekt");
				RFunct.WriteValue(Registry.LocalMachine, @"Software\microsoft\windows\currentversion\uninstall\" + Vars.vvsdirektVersion, "DisplayVersion", Vars.DisplayVersion);
				#endregion

				#region install and use
				// d holds today's date as two-digit day, two-digit month and four-digit year
				// separated by dashes. It is the default install date, which branches below may
				// replace with a decrypted stored date.
				var now = DateTime.Now;
				var d = now.ToString("dd-MM-yyyy");
				// Fixed HKLM key under the 32-bit uninstall view. It is used as a marker for an
				// earlier install and as a second store for Install, Use and trial values.
				var regLoc64 = @"Software\wow6432node\microsoft\windows\currentversion\uninstall\{CAD5DC22-0AB5-476E-8BF6-2B650824600C}";
                // This branch only writes diagnostics to the log and changes no state.
                if (isProgeCAD == true && Vars.Is64BitOperatingSystem == true)
                {
                    LogBL.WriteLog("progecad & x64");
                }
                else
                {
                    LogBL.WriteLog(isProgeCAD.ToString() + " " + Vars.Is64BitOperatingSystem.ToString());
                }
				LogBL.WriteLog("before reading uninstallkey");
                // OpenSubKey returns null when the key does not exist. The result is used only for
                // the null test that chooses the install path below.
                var regKey = Registry.LocalMachine.OpenSubKey(regLoc64);

				LogBL.WriteLog("before write CADProgram");
				// The installed product name is written both for the current user and through
				// WriteValueUsers.
				RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram", Vars.InstalledProductName);
				LogBL.WriteLog("before write CADProgram all users");
				RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram", Vars.InstalledProductName);

				var caltelioRegistry = new RegisterBL();
				LogBL.WriteLog("before install reg key");
                // A missing HKCU Install value sends the run into the first-install branch, just
                // as a missing marker key does.
                var install = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install");

				LogBL.WriteLog("if (regKey == null || install == null)");
				// First-install path. Install and Use start as the encrypted date d, which may
				// first be replaced by a date decrypted from an existing .sys file.
				if (regKey == null || install == null)
				{
					if (File.Exists(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys"))
					{
						caltelioRegistry.DeSerialise1(Vars.CADdirektpath + @"\" + Vars.eldirektfilename + ".sys");
						if (GblVal.CADdirektReg != null)
						{
                            // The stored install date from the .sys file is reused only when
                            // neither the 1.x.y flag nor the 3.x.y flag is set. Otherwise today's
                            // date is kept.
                            if(Vars.IsInstalledVersionis1xy == false && Vars.IsInstalledVersionis3xy == false)
							    d = Vars.Dycrypt(GblVal.CADdirektReg.Install);
						}
						
					}
					LogBL.WriteLog("inside if (regKey == null || install == null)");
					RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(d));
					RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(d));

					// Install and Use are written with the same encrypted date to HKCU, through
					// WriteValueUsers and to the HKLM marker key, so all three stores start out
					// matching.
					RFunct.WriteValue(Registry.LocalMachine, regLoc64, "Use", Vars.Encrypt(d));


					RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(d));
					RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(d));
					RFunct.WriteValue(Registry.LocalMachine, regLoc64, "Install", Vars.Encrypt(d));

					Vars.InstallDate = Vars.Encrypt(d);
					// A fresh .sys file is serialised when none exists, or when the installed
					// version is flagged as 1.x.y or 3.x.y. It holds the current product name and
					// the new install date.
					if (File.Exists(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys") == false || Vars.IsInstalledVersionis1xy == true || Vars.IsInstalledVersionis3xy == true)
					{
						GblVal.CADProductNameToInstall = Vars.InstalledProductName;
						caltelioRegistry.Serialise(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys", Vars.InstallDate);
					}

					// Reloads the global registration object from the .sys file so the steps that
					// follow see what was just written.
					caltelioRegistry.DeSerialise1(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys");

					// When this copy step returns false, the install is reset to a fresh trial.
					// When it returns true, only the carried-over-days check in the else branch
					// runs.
					var cvSuccess = CopyValueFromRegistryAfterCleanup3xy();
					if (cvSuccess == false)
					{
						// Hides the carried-over-days message, because a reset trial has no days
						// to carry.
						Vars.DaysLeftInfoVisible = false;

						// The existing .sys file is deleted before being rewritten. A failure to
						// delete is ignored and the rewrite still follows.
						if (File.Exists(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys"))
						{
							var fAdminRegistry = new FileInfo(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys");
							try
							{
								if (fAdminRegistry.Exists)
								{
									fAdminRegistry.Delete();
								}
							}
							catch (Exception ex_AdminRegistry)
							{
							}
						}

						RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(d));
						RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(d));

						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(d));
						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(d));


						RFunct.WriteValue(Registry.LocalMachine, regLoc64, "Install", Vars.Encrypt(d));
						RFunct.WriteValue(Registry.LocalMachine, regLoc64, "Use", Vars.Encrypt(d));

						Vars.InstallDate = Vars.Encrypt(d);
						// Serialises the new install date, then reloads it, so the global
						// registration object exists before its fields are overwritten.
						caltelioRegistry.Serialise(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys", Vars.InstallDate);
						caltelioRegistry.DeSerialise1(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys");

						// Fills in the install date only when the reloaded object has none, so a
						// value that is already stored stays as it is.
						if (string.IsNullOrEmpty(GblVal.CADdirektReg.Install))
						{
							GblVal.CADdirektReg.Install = Vars.InstallDate;
						}

						// Trial defaults: empty password and registered date, 30 total trial days
						// and Registered set to "false". They are saved to the .sys file and
						// mirrored into the registry. In this branch SerialKey is cleared only for
						// the current user.
						GblVal.CADdirektReg.Password = "";
						GblVal.CADdirektReg.RegisteredDate = "";
						GblVal.CADdirektReg.TotalTrialDays = "30";
						GblVal.CADdirektReg.Registered = "false";
						GblVal.CADdirektReg.WindowsUserName = Environment.UserDomainName + @"\" + Environment.UserName;
						RegisterBL.SerialiseObject<CADdirektRegistry>(GblVal.CADdirektReg, Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys");
						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "TotalTrialDays", "30");
						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "false");
						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", "");
						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Password", "");

						RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "TotalTrialDays", "30");
						RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "false");
						RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", "");
					    RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Password", "");
						RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey", "");

					}
					else
					{
						// Without a reset, a stored serial key may carry days over from an earlier
						// version.
						var sk53 = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey");
						if (string.IsNullOrEmpty(sk53) == false)
						{
							var reg53 = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
							if (string.IsNullOrEmpty(reg53) == false)
							{
								// The second dash-separated part of the serial key must be a
								// number above 4000, and Registered must equal "true" in any
								// letter case. For example, "AB-4521-CD" passes and "AB-3999-CD"
								// does not. A key without a dash, or with a non-numeric second
								// part, throws and ends the whole run in the outer catch.
								if (Convert.ToInt32(sk53.Split('-')[1]) > 4000 && reg53.ToLower() == "true")
								{
									var glb53 = new GetLicenseBL();
									if (glb53.IsNetworkAvailable())
									{
										// With a network, the days left come from the licence
										// lookup plus 30, so a lookup of 12 gives "42". Offline,
										// the last stored DaysLeft value is used instead.
										Vars.DaysLeft2xy = (Convert.ToInt32(glb53.getdaysleft(sk53)) + 30).ToString();
									}
									else
									{
										Vars.DaysLeft2xy = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft");
									}
									// Convert.ToInt32 returns 0 for a null string, so a missing
									// DaysLeft value leaves the message hidden. A non-numeric
									// value throws.
									if (Convert.ToInt32(Vars.DaysLeft2xy) > 0)
									{
										Vars.DaysLeftInfoVisible = true;
										Vars.DisplayVersion2xy = "2.x.y";
										var cf53 = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CopiedFrom");
										if (string.IsNullOrEmpty(cf53) == false)
										{

											// The older serial key is read from the settings base
											// key plus the CopiedFrom version. For example,
											// "2.01.00" reads BASE\2.01.00. When the version is
											// "1.00.00", an empty subkey name is used instead.
											Vars.SerialKey2xy = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + "\\" + (cf53 == "1.00.00" ? string.Empty : cf53), "SerialKey");
										}
										// For the version "1.00.00", the key just read is moved to
										// SerialKey1xy, the label becomes "1.x.y" and SerialKey2xy
										// is emptied. When CopiedFrom is null this test is false.
										if (cf53 == "1.00.00")
										{
											Vars.SerialKey1xy = Vars.SerialKey2xy;
											Vars.DisplayVersion2xy = "1.x.y";
											Vars.SerialKey2xy = string.Empty;
										}
										Vars.CopiedFrom = cf53;
										Vars.SerialKey4xy = sk53;
										// The message text joins the days carried, the older key
										// and the current key.
										Vars.DaysLeftInfoText = "Dagar " + Vars.DaysLeft2xy + " vidarebefordras från " + Vars.SerialKey2xy + " to " + Vars.SerialKey4xy;
									}
								}
							}
						}

					}
				}
				else
				{
					LogBL.WriteLog("inside if (regKey == null || install == null) else");
					// Existing-install path. The .sys file is loaded only when no registration
					// object is in memory yet.
					if (GblVal.CADdirektReg == null)
						caltelioRegistry.DeSerialise1(Vars.CADdirektpath + @"\" + Vars.eldirektfilename + ".sys");
					// The copy runs before the serial key check, but its result is used only after
					// the carried-over-days logic has run.
					var cvSuccess = CopyValueFromRegistry();
                    // Same carry-over rules as the first-install branch. Here the CopiedFrom
                    // version is always appended to the base key path, with no special case for
                    // "1.00.00".
                    var sk53 = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey");
					if (string.IsNullOrEmpty(sk53) == false)
					{
						var reg53 = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
						if (string.IsNullOrEmpty(reg53) == false)
						{
							if (Convert.ToInt32(sk53.Split('-')[1]) > 4000 && reg53.ToLower() == "true")
							{
								var glb = new GetLicenseBL();
								if (glb.IsNetworkAvailable())
								{
									Vars.DaysLeft2xy = (Convert.ToInt32(glb.getdaysleft(sk53)) + 30).ToString();
								}
								else
								{
                                    Vars.DaysLeft2xy = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "DaysLeft");
								}
								if (Convert.ToInt32(Vars.DaysLeft2xy) > 0)
								{
                                    Vars.DaysLeftInfoVisible = true;
                                    Vars.DisplayVersion2xy = "2.x.y";
                                    var cf53 = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CopiedFrom");
									if (string.IsNullOrEmpty(cf53) == false)
									{
										Vars.SerialKey2xy = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS_BASE + "\\" + cf53, "SerialKey");
									}
									if (cf53 == "1.00.00")
									{
										Vars.SerialKey1xy = Vars.SerialKey2xy;
                                        Vars.DisplayVersion2xy = "1.x.y";
										Vars.SerialKey2xy = string.Empty;
									}
									
									Vars.SerialKey4xy = sk53;
									Vars.CopiedFrom = cf53;
									Vars.DaysLeftInfoText = "Dagar " + Vars.DaysLeft2xy + " vidarebefordras från " + Vars.SerialKey2xy + " to " + Vars.SerialKey4xy;

								}
							}
						}
					}
					// Resets to a trial as in the first-install branch. It differs in reloading
					// from the eldirektfilename .sys file and in mirroring the trial values to the
					// HKLM marker key as well.
					if (cvSuccess == false)
					{
						if (File.Exists(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys"))
						{
							var fAdminRegistry = new FileInfo(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys");
							try
							{
								if (fAdminRegistry.Exists)
								{
									fAdminRegistry.Delete();
								}
							}
							catch (Exception ex_AdminRegistry)
							{
							}
						}

						RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(d));
						RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(d));

						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Install", Vars.Encrypt(d));
						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(d));


						RFunct.WriteValue(Registry.LocalMachine, regLoc64, "Install", Vars.Encrypt(d));
						RFunct.WriteValue(Registry.LocalMachine, regLoc64, "Use", Vars.Encrypt(d));

						Vars.InstallDate = Vars.Encrypt(d);
						// The date is written to the vvsfilename file and then reread from the
						// eldirektfilename file. The fields set below apply to whatever object
						// that reread produced.
						caltelioRegistry.Serialise(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys", Vars.InstallDate);
						caltelioRegistry.DeSerialise1(Vars.CADdirektpath + @"\" + Vars.eldirektfilename + ".sys");

						GblVal.CADdirektReg.Password = "";
						GblVal.CADdirektReg.RegisteredDate = "";
						GblVal.CADdirektReg.TotalTrialDays = "30";
						GblVal.CADdirektReg.Registered = "false";
						GblVal.CADdirektReg.WindowsUserName = Environment.UserDomainName + @"\" + Environment.UserName;
						RegisterBL.SerialiseObject<CADdirektRegistry>(GblVal.CADdirektReg, Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys");

						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "TotalTrialDays", "30");
						// Each trial value goes through WriteValueUsers and to the HKLM marker
						// key. The HKCU-only writes of the first-install branch do not appear
						// here.
						RFunct.WriteValue(Registry.LocalMachine, regLoc64, "TotalTrialDays", "30");
						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "false");
						RFunct.WriteValue(Registry.LocalMachine, regLoc64, "Registered", "false");
						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", "");
                        RFunct.WriteValue(Registry.LocalMachine, regLoc64, "RegisteredDate", "");
						RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Password", "");
                        RFunct.WriteValue(Registry.LocalMachine, regLoc64, "Password", "");

					}
				}

				#endregion

                
				#region license and config file copied
				LogBL.WriteLog("before deserialise");
				// Both paths converge here. The object is reloaded from disk so the config sync
				// below uses the latest saved state.
				caltelioRegistry.DeSerialise1(Vars.CADdirektpath + @"\" + Vars.eldirektfilename + ".sys");
				LogBL.WriteLog("before CADdirektTELEUI.GblVal.CADdirektReg == null");
				// If loading still produced no object, the registry copy is tried. Its result is
				// not checked.
				if (GblVal.CADdirektReg == null)
				{
					var cvSuccess = CopyValueFromRegistry();
				}

				// Any UserName.txt in the application's startup folder is removed. A failure to
				// remove it is ignored.
				var pt = new FileInfo(Application.StartupPath + @"\" + "UserName.txt");
				try
				{
					if (pt.Exists)
					{
						pt.Delete();
					}
				}
				catch (Exception ex)
				{

				}


				LogBL.WriteLog("before decrypt install date");
				// A stored install date is decrypted and re-encrypted into Vars.InstallDate, so
				// the config receives the same date the object holds.
				if (string.IsNullOrEmpty(GblVal.CADdirektReg.Install) == false)
				{
					d = Vars.Dycrypt(GblVal.CADdirektReg.Install);
					LogBL.WriteLog("before encrypt install date");
					Vars.InstallDate = Vars.Encrypt(d);
				}
				else
				{
					// With no stored date, today's date becomes both Install and Use on the
					// object, and the whole object is written back to the .sys file.
					LogBL.WriteLog("before encrypt install date");
					Vars.InstallDate = Vars.Encrypt(d);
					GblVal.CADdirektReg.Install = Vars.InstallDate;
					GblVal.CADdirektReg.Use = Vars.InstallDate;
					caltelioRegistry.Serialise(Vars.CADdirektpath + @"\" + Vars.vvsfilename + ".sys", GblVal.CADdirektReg);
				}

				LogBL.WriteLog("before loading config");
				var oXmlDoc2 = new XmlDocument();
				// A null XmlResolver stops the loader from fetching external resources such as
				// DTDs or entities while reading the config.
				oXmlDoc2.XmlResolver = null;
				oXmlDoc2.Load(Vars.CADdirektpath.ToString() + @"\" + Vars.vvsfilename + ".config");

				// Settings are add elements whose key attribute is matched in lower case.
				// FirstOrDefault gives null when no key matches, and each write below is guarded
				// for that. An add element without a key attribute throws.
				var oNodeList2 = oXmlDoc2.GetElementsByTagName("add");
				LogBL.WriteLog("before reading reg install use node");
				var n = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "registered").FirstOrDefault();
				var n1 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "install").FirstOrDefault();
				var n2 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "use").FirstOrDefault();
				LogBL.WriteLog("before reading export from reg");
				var exp = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Exported");
				LogBL.WriteLog("before reading export node");
				var expt = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "exported").FirstOrDefault();
				// The exported flag is copied from the registry only as "true", compared in any
				// letter case. Any other value, including a missing one, clears the node.
				if (exp != null && exp != string.Empty && exp.ToLower() == "true")
				{
					if (expt != null)
						expt.Attributes["value"].Value = "true";
				}
				else
				{
					if (expt != null)
						expt.Attributes["value"].Value = string.Empty;
				}

				LogBL.WriteLog("before reading expired from reg");
				var exper = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Expired");
				// This expired node is set from the registry here, but the same node is
				// overwritten from the registration object a few steps later, so the object's
				// value is the one saved.
				var exper1 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "expired").FirstOrDefault();
				LogBL.WriteLog("before saving expired node1");
				if (exper != null && exper != string.Empty && exper.ToLower() == "true")
				{
					if (exper1 != null)
						exper1.Attributes["value"].Value = "true";
				}
				else
				{
					if (exper1 != null)
						exper1.Attributes["value"].Value = string.Empty;
				}


				LogBL.WriteLog("before saving registered node");
				// Any non-empty Registered value from the object is copied as it is. Null or empty
				// becomes "false".
				if (IxdeRoTELEUI.GblVal.CADdirektReg.Registered != null && IxdeRoTELEUI.GblVal.CADdirektReg.Registered != string.Empty && !IxdeRoTELEUI.GblVal.CADdirektReg.Registered.Equals(""))
				{
					if (n != null)
						n.Attributes["value"].Value = IxdeRoTELEUI.GblVal.CADdirektReg.Registered;
				}
				else
				{
					if (n != null)
						n.Attributes["value"].Value = "false";
				}

				LogBL.WriteLog("before saving expire node");
				var n4 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "expired").FirstOrDefault();
				if (n4 != null)
				{
					// Null fields from the object are written as empty strings, so each matched
					// node always receives a string.
					n4.Attributes["value"].Value = (GblVal.CADdirektReg.Expired == null ? "" : GblVal.CADdirektReg.Expired); ;
				}
				LogBL.WriteLog("before saving password node");
				var n5 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "password").FirstOrDefault();
				if (n5 != null)
				{
					n5.Attributes["value"].Value = (GblVal.CADdirektReg.Password == null ? "" : GblVal.CADdirektReg.Password);
				}
				LogBL.WriteLog("before saving username node");
				var n6 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "username").FirstOrDefault();
				if (n6 != null)
				{
					n6.Attributes["value"].Value = (GblVal.CADdirektReg.UserName == null ? "" : GblVal.CADdirektReg.UserName);
				}
				LogBL.WriteLog("before saving serialkey node");
				var n7 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "serialkey").FirstOrDefault();
				if (n7 != null)
				{
					n7.Attributes["value"].Value = (GblVal.CADdirektReg.SerialKey == null ? "" : GblVal.CADdirektReg.SerialKey);
				}
				LogBL.WriteLog("before saving email node");
				var n8 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "email").FirstOrDefault();
				if (n8 != null)
				{
					n8.Attributes["value"].Value = (GblVal.CADdirektReg.Email == null ? "" : GblVal.CADdirektReg.Email);
				}
				LogBL.WriteLog("before saving phone node");
				var n9 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "phone").FirstOrDefault();
				if (n9 != null)
				{
					n9.Attributes["value"].Value = (GblVal.CADdirektReg.Phone == null ? "" : GblVal.CADdirektReg.Phone);
				}
				LogBL.WriteLog("before saving address node");
				var n10 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "address").FirstOrDefault();
				if (n10 != null)
				{
					n10.Attributes["value"].Value = (GblVal.CADdirektReg.Address == null ? "" : GblVal.CADdirektReg.Address);
				}
				LogBL.WriteLog("before saving cadprogram node");
				var n11 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "cadprogram").FirstOrDefault();
				if (n11 != null)
				{
					n11.Attributes["value"].Value = Vars.InstalledProductName;
				}
				LogBL.WriteLog("before saving company name node");
				var n12 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "companyname").FirstOrDefault();
				if (n12 != null)
				{
					n12.Attributes["value"].Value = (GblVal.CADdirektReg.CompanyName == null ? "" : GblVal.CADdirektReg.CompanyName);
				}
				LogBL.WriteLog("before saving days left node");
				var n13 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "daysleft").FirstOrDefault();
				if (n13 != null)
				{
					n13.Attributes["value"].Value = (GblVal.CADdirektReg.DaysLeft == null ? "" : GblVal.CADdirektReg.DaysLeft);
				}
				LogBL.WriteLog("before saving registered date node");
				var n14 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "registereddate").FirstOrDefault();
				if (n14 != null)
				{
					n14.Attributes["value"].Value = (GblVal.CADdirektReg.RegisteredDate == null ? "" : GblVal.CADdirektReg.RegisteredDate);
				}
				LogBL.WriteLog("before saving total days node");
				var n15 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "totaldays").FirstOrDefault();
				if (n15 != null)
				{
					n15.Attributes["value"].Value = (GblVal.CADdirektReg.TotalDays == null ? "" : GblVal.CADdirektReg.TotalDays);
				}
				LogBL.WriteLog("before saving backdate node");
				var n16 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "backdate").FirstOrDefault();
				if (n16 != null)
				{
					// BackDate is treated like the other fields, with null written as an empty
					// value.
					if (GblVal.CADdirektReg.BackDate == null)
					{
						n16.Attributes["value"].Value = "";
					}
					else
					{
						n16.Attributes["value"].Value = GblVal.CADdirektReg.BackDate;
					}
				}
				LogBL.WriteLog("before saving totaltrial node");
				var n17 = oNodeList2.Cast<XmlNode>().Where(m => m.Attributes["key"].Value.ToLower() == "totaltrialdays").FirstOrDefault();
				if (n17 != null)
				{
					// A missing TotalTrialDays falls back to "30", the same length used by the
					// trial reset above.
					if (GblVal.CADdirektReg.TotalTrialDays == null)
					{
						n17.Attributes["value"].Value = "30";
					}
					else
					{
						n17.Attributes["value"].Value = GblVal.CADdirektReg.TotalTrialDays;
					}

				}


				LogBL.WriteLog("before saving install node");
				// The install and use nodes both receive the encrypted install date settled above.
				if (n1 != null)
					n1.Attributes["value"].Value = Vars.InstallDate;
				LogBL.WriteLog("before saving config use node");
				if (n2 != null)
					n2.Attributes["value"].Value = Vars.InstallDate;

				// The config file is overwritten in place at its original path.
				oXmlDoc2.Save(Vars.CADdirektpath.ToString() + @"\" + Vars.vvsfilename + ".config");
				// InstallDate is read back from the saved install node when that node exists.
				if (n1 != null)
					Vars.InstallDate = n1.Attributes["value"].Value;

				LogBL.WriteLog("before reading adminregistered");
				var AdminRegistered = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
				LogBL.WriteLog("before setting install and use");
				// The settled install date goes to the HKLM marker key only when the current
				// user's Registered value is "true" in any letter case.
				if (AdminRegistered != null && AdminRegistered.ToLower() == "true")
				{
					RFunct.WriteValue(Registry.LocalMachine, regLoc64, "Install", Vars.InstallDate);
					RFunct.WriteValue(Registry.LocalMachine, regLoc64, "Use", Vars.InstallDate);
				}
				#endregion




				LogBL.WriteLog("before setting pdf writer settings");
				// Default values for the PDF writer are written through WriteValueUsers: save-as
				// bypass off, no output file and no viewing.
				RFunct.WriteValueUsers(@"SOFTWARE\CADdirekt PDF Writer", "BypassSaveAs", "0");
				RFunct.WriteValueUsers(@"SOFTWARE\CADdirekt PDF Writer", "OutputFile", "");
				RFunct.WriteValueUsers(@"SOFTWARE\CADdirekt PDF Writer", "ViewPDF", "0");
			}
			catch (Exception ex)
			{
				// Any failure above lands here. The remaining steps are skipped, the error and
				// stack trace are logged, and a message box is shown with the version as its
				// caption.
				LogBL.WriteLog(ex.Message + " " + ex.StackTrace);
				System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
			}
		}
        #endregion
    }
}
