/*
 * Lets the user pick one detected CAD product and an install folder, and stores both in the shared
 * Vars state that later pages read. On load it reads registry values to find an earlier install
 * folder and to decide whether the folder controls are locked. It then builds the list from
 * Vars.acadList and restores earlier selections from Vars.checkedIndex. Ticking an item clears the
 * others, re-applies the lock rules, saves the selected index, enables Next, and ends the program
 * if the chosen product's process or an "excel" process is running. Unloading copies the path and
 * selection back, and the path box's text-change handler keeps Vars.IxdeRopath in step with every
 * edit.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace RalviNix
{
    /// <summary>
    /// Interaction logic for UI_AcadList.xaml
    /// </summary>
    public partial class UI_AcadList : UserControl
    {
        /// <summary>
        /// The host window's Next button, passed in through the constructor; CheckBox_Checked
        /// enables it while a selection is saved and disables it otherwise.
        /// </summary>
        private Button MainWindow_btn_Next;

        public UI_AcadList(Button btn_Next)
        {
            InitializeComponent();
            this.MainWindow_btn_Next = btn_Next;
        }

        /// <summary>
        /// Only an OK result changes anything. Setting txt_path.Text raises txt_path_TextChanged,
        /// which adds the trailing backslash and writes the normalised text back to
        /// Vars.IxdeRopath.
        /// </summary>
        private void btn_Browse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog FolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            FolderBrowserDialog.Description = "Select installation Folder";

            if (FolderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Vars.IxdeRopath = FolderBrowserDialog.SelectedPath;
                this.txt_path.Text = Vars.IxdeRopath;
            }
        }

        /// <summary>
        /// Eventhandler UserControl_Loaded
        /// read from regkey and fill list in ui with data
        /// read regkey software if userede installed before
        /// set CADpath
        /// </summary>
        /// <param name="sender">-</param>
        /// <param name="e"> -</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Registered is lowercased before the test, so "True" and "true" both count. A missing
            // value gives null and skips the folder lookup.
            Vars.AlreadyRegistered = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
            if (Vars.AlreadyRegistered != null && Vars.AlreadyRegistered.ToLower() == "true")
            {
                string productversionfolder;
                // Lookup order is the current version's value under HKCU\Software, then the last,
                // second-last and third-last names in vvsdirektVersionPrevious, stopping at the
                // first non-empty result. The fallbacks index from the end of the array, so it
                // needs at least three entries whenever the earlier reads come back empty.
                productversionfolder = RFunct.ReadValue(Registry.CurrentUser, "Software", Vars.vvsdirektVersion);
                if (productversionfolder == null || productversionfolder == string.Empty)
                {
                    productversionfolder = RFunct.ReadValue(Registry.CurrentUser, "Software", Vars.vvsdirektVersionPrevious[Vars.vvsdirektVersionPrevious.Length - 1]);
                    if (productversionfolder == null || productversionfolder == string.Empty)
                    {
                        productversionfolder = RFunct.ReadValue(Registry.CurrentUser, "Software", Vars.vvsdirektVersionPrevious[Vars.vvsdirektVersionPrevious.Length - 2]);
                        if (productversionfolder == null || productversionfolder == string.Empty)
                        {
                            productversionfolder = RFunct.ReadValue(Registry.CurrentUser, "Software", Vars.vvsdirektVersionPrevious[Vars.vvsdirektVersionPrevious.Length - 3]);
                        }
                    }
                }
                // An empty or missing value from every lookup leaves UnInstalledIxdeRoPath
                // unchanged.
                if (productversionfolder != null && productversionfolder != string.Empty)
                {
                    // DirectoryInfo.FullName turns a relative or oddly separated registry value
                    // into an absolute path before it is stored.
                    System.IO.DirectoryInfo installFolder = new System.IO.DirectoryInfo(productversionfolder);
                    Vars.UnInstalledIxdeRoPath = installFolder.FullName;
                }
            }

            // A previously entered IxdeRopath is kept only when both this uninstall subkey under
            // HKLM and the HKCU Install value exist. If either is missing, the path is cleared and
            // the default for a new install is used below.
            string strKeyComputer = @"Software\wow6432node\microsoft\windows\currentversion\uninstall\{CAD5DC22-0AB5-476E-8BF6-2B650824600C}";
            RegistryKey regKeyLocalMachineComputer = Registry.LocalMachine.OpenSubKey(strKeyComputer);
            string registeredInstallPath = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install");

            if (regKeyLocalMachineComputer == null || registeredInstallPath == null)
            {
                Vars.IxdeRopath = string.Empty;
            }
            // The key is opened only to test that it exists, so it is closed straight away.
            if (regKeyLocalMachineComputer != null) regKeyLocalMachineComputer.Close();

            if (Vars.IxdeRopath != "")
            {
                // The two Replace calls chain, so a "\IxdeRo TELE\" segment becomes "\IxdeRo
                // TELE Ver2\" and then "\IxdeRo TELE Ver4\". Example: "C:\x\IxdeRo TELE\"
                // gives "C:\x\IxdeRo TELE Ver4\".
                this.txt_path.Text = new System.IO.DirectoryInfo(Vars.IxdeRopath).FullName.Replace("\\IxdeRo TELE\\", "\\IxdeRo TELE Ver2\\").Replace("\\IxdeRo TELE Ver2\\", "\\IxdeRo TELE Ver4\\");

                // A folder found from an earlier registered version wins over IxdeRopath, and
                // the path is locked so files already tied to that install stay where they are.
                if (Vars.UnInstalledIxdeRoPath != null && Vars.UnInstalledIxdeRoPath != string.Empty)
                {
                    this.txt_path.Text = new System.IO.DirectoryInfo(Vars.UnInstalledIxdeRoPath).FullName.Replace("\\IxdeRo TELE\\", "\\IxdeRo TELE Ver2\\").Replace("\\IxdeRo TELE Ver2\\", "\\IxdeRo TELE Ver4\\");
                    btn_Browse.IsEnabled = false;
                    this.txt_path.IsEnabled = false;
                }
            }
            else
            {
                // Default for a new install, e.g. ProgramData + "\IxdeRo\" + vvscaption + "
                // Ver4". The TextChanged handler then appends a trailing backslash.
                this.txt_path.Text = new System.IO.DirectoryInfo(Vars.ProgramData + "\\IxdeRo\\" + Vars.vvscaption).FullName + " Ver4";

            }

            // Each acadList entry is a string array whose element 0 is the product name. Items are
            // added in acadList order, so an item's index is also its acadList index, which
            // CheckBox_Checked relies on.
            this.chklbx.Items.Clear();
            if (Vars.acadList != null)
            {
                foreach (string[] strArray in Vars.acadList)
                {
                    RalviNix.ListViewitemClass lstviewitem = new RalviNix.ListViewitemClass();
                    lstviewitem.checkedsts = false;
                    // Doubling each underscore stops WPF from treating it as an access-key marker
                    // when the text is shown as control content. For example, "A_B" stays "A_B"
                    // instead of showing as "AB".
                    lstviewitem.contentText = strArray[0].Replace("_", "__");
                    this.chklbx.Items.Add(lstviewitem);
                }
            }

            // Restores indices saved by UserControl_Unloaded or CheckBox_Checked. They must be
            // valid positions in the list just built. Setting checkedsts raises PropertyChanged,
            // so bound controls show the tick.
            if (Vars.checkedIndex.Count > 0)
            {
                foreach (int itm in Vars.checkedIndex)
                {
                    ListViewitemClass lstviewitem = (ListViewitemClass)chklbx.Items[itm];
                    lstviewitem.checkedsts = true;
                }
            }
        }


        /// <summary>
        /// UserControl_Unloaded
        /// when change to user control - save data 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The text box already holds the text normalised by txt_path_TextChanged, so it is
            // copied as it is.
            if (this.txt_path.Text != "")
            {
                Vars.IxdeRopath = this.txt_path.Text;
            }
            else
            {
                Vars.IxdeRopath = "";
            }
            // In repair mode the saved selection is left as it was, so a reload shows the earlier
            // choice.
            if (Vars.IsRepairMode != InstallMode.Repair)
            {
                //Save checked item from list
                Vars.checkedIndex = new System.Collections.ArrayList();
                // Positions are stored, not names; each position indexes both chklbx.Items and
                // Vars.acadList.
                for (int itmCount = 0; itmCount < this.chklbx.Items.Count; itmCount++)
                {
                    ListViewitemClass lstviewitem = (ListViewitemClass)chklbx.Items[itmCount];
                    if (lstviewitem.checkedsts == true)
                    {
                        Vars.checkedIndex.Add(itmCount);
                    }
                }
            }
        }

        /// <summary>
        /// IsValidPath - not used
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        bool IsValidPath(string path)
        {
            // Contains invalid chars?
            System.Text.RegularExpressions.Regex driveCheck = new System.Text.RegularExpressions.Regex(@"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");
            
            return driveCheck.IsMatch(path);
        }



        /// <summary>
        /// CheckBox_Checked 
        /// when check on a item in list:
        ///     reset all item except of the checked.
        ///     load reg to figure out if productname is not the registered one 
        ///     and disable some control in ui that user could not mess up registred productfiles
        ///     
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The handler casts sender, so it must only be wired to RadioButtons.
            RadioButton currentCheckBox = (RadioButton)sender;
            if (currentCheckBox.IsChecked == true)
            {
                // Unticking every other item makes the list behave as a single choice, so the
                // first saved index below is the chosen product.
                for (int itmCount = 0; itmCount < this.chklbx.Items.Count; itmCount++)
                {
                    ListViewitemClass lstviewitem = (ListViewitemClass)chklbx.Items[itmCount];
                    if (currentCheckBox.Content != lstviewitem.contentText)
                    {
                        lstviewitem.checkedsts = false;
                    }
                }
                try
                {
                    // A failure to read the .sys file is shown in a message box, and the rest of
                    // the handler still runs.
                    IxdeRoTELEUI.RegisterBL registerBL = new IxdeRoTELEUI.RegisterBL();
                    registerBL.DeSerialise(Vars.IxdeRopath + "\\" + Vars.eldirektfilename + ".sys");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Class.TranferLicBL.DeSerialise " + ex.Message + " " + ex.StackTrace);
                }

                Vars.RegisteredProductName = (string)RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram");
                Vars.AlreadyRegistered = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
                // The lock rules run in order, and a later step overrides an earlier one. First, a
                // registered state combined with a product other than the registered one makes the
                // path read-only. Next, a registered state with an earlier install folder disables
                // both the path box and Browse. Last, an unregistered state, or a missing
                // uninstall key or Install value, unlocks everything.
                if ((string)currentCheckBox.Content != Vars.RegisteredProductName && Vars.AlreadyRegistered == "true")  
                {
                    this.txt_path.IsReadOnly = true;
                    btn_Browse.IsEnabled = false; 
                }
                else
                {
                    this.txt_path.IsReadOnly = false;
                    btn_Browse.IsEnabled = true;
                }

                if (Vars.AlreadyRegistered != null && Vars.AlreadyRegistered == "true")
                {
                    if (Vars.UnInstalledIxdeRoPath != null && Vars.UnInstalledIxdeRoPath != string.Empty)
                    {
                        btn_Browse.IsEnabled = false;
                        this.txt_path.IsEnabled = false;
                    }
                }
                else
                {
                    this.txt_path.IsReadOnly = false;
                    btn_Browse.IsEnabled = true;
                    this.txt_path.IsEnabled = true;
                }
                // Same existence test as in UserControl_Loaded. When it fails, the controls are
                // unlocked whatever the checks above decided.
                string strKeyComputer = @"Software\wow6432node\microsoft\windows\currentversion\uninstall\{CAD5DC22-0AB5-476E-8BF6-2B650824600C}";
                RegistryKey regKeyLocalMachineComputer = Registry.LocalMachine.OpenSubKey(strKeyComputer);
                string registeredInstallPath = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install");

                if (regKeyLocalMachineComputer == null || registeredInstallPath == null)
                {
                    this.txt_path.IsReadOnly = false;
                    btn_Browse.IsEnabled = true;
                    this.txt_path.IsEnabled = true;
                }
                if (regKeyLocalMachineComputer != null) regKeyLocalMachineComputer.Close();
            }


            // Same save as in UserControl_Unloaded. Doing it here means the checks below and the
            // Next step already see the new choice.
            if (Vars.IsRepairMode != InstallMode.Repair)
            {
                //Save checked item from list
                Vars.checkedIndex = new System.Collections.ArrayList();
                for (int itmCount = 0; itmCount < this.chklbx.Items.Count; itmCount++)
                {
                    ListViewitemClass lstviewitem = (ListViewitemClass)chklbx.Items[itmCount];
                    if (lstviewitem.checkedsts == true)
                    {
                        Vars.checkedIndex.Add(itmCount);
                    }
                }
            }

            // item is the acadList entry for the first saved index. Element 0 is the product name,
            // element 2 is searched for an ":ENG" or ":SVE" tag, and element 3 holds a dotted
            // version string. With no saved index, Next is disabled.
            if (Vars.checkedIndex.Count != 0)
            {
                //Checking acad process
                var item = (string[])Vars.acadList[Convert.ToInt32(Vars.checkedIndex[0])];
                string processName = string.Empty;
                if (Convert.ToString(item[0]).ToLower().Contains("progecad"))
                {
                  
                    //stop setup for progeCAD 2018 if the version is earlier than the supported minimum
                    StringBuilder sbEng = new StringBuilder();
                    sbEng.AppendLine(@"Installation av IxdeRo TELE har avbrutits.");
                    sbEng.AppendLine("");
                    sbEng.AppendLine(@"Ni har en tidig version av progeCAD 2018 - Eng installerad.");
                    sbEng.AppendLine("");
                    sbEng.AppendLine(@"IxdeRo TELE fungera endast på version 18.0.8.42 eller senare.");
                    sbEng.AppendLine(@"Vänligen avbryt installation av IxdeRo TELE och uppdatera progeCAD.");
                    sbEng.AppendLine(@"Efter att hela uppdateringen är slutförd samt att ni har startat progeCAD minst en gång statar ni åter installationen av IxdeRo TELE.");
                    
                    StringBuilder sbSve = new StringBuilder();
                    sbSve.AppendLine(@"Installation av IxdeRo TELE har avbrutits.");
                    sbSve.AppendLine("");
                    sbSve.AppendLine(@"Ni har en tidig version av progeCAD 2018 - SVE installerad.");
                    sbSve.AppendLine("");
                    sbSve.AppendLine(@"IxdeRo TELE fungera endast på version 18.0.8.13 eller senare.");
                    sbSve.AppendLine(@"Vänligen avbryt installation av IxdeRo TELE och uppdatera progeCAD.");
                    sbSve.AppendLine(@"Efter att hela uppdateringen är slutförd samt att ni har startat progeCAD minst en gång statar ni åter installationen av IxdeRo TELE.");

                    if (Convert.ToString(item[0]).ToLower().Contains("2018"))
                    {
                        if (Convert.ToString(item[3]) != null)
                        {
                            Version progCAD2018_version = new Version(Convert.ToString(item[3]));
                            if (Convert.ToString(item[2]).ToUpper().Contains(":ENG"))
                            {
                                Version minimum_version = new Version("18.0.8.42");
                                if (progCAD2018_version < minimum_version)
                                {
                                    System.Windows.MessageBox.Show(sbEng.ToString());
                                    // Environment.Exit ends the whole process with exit code 0
                                    // once the dialog is closed; nothing after this line runs.
                                    Environment.Exit(0);
                                }
                            }
                            else if (Convert.ToString(item[2]).ToUpper().Contains(":SVE"))
                            {
                                Version minimum_version = new Version("18.0.8.13");
                                if (progCAD2018_version < minimum_version)
                                {
                                    System.Windows.MessageBox.Show(sbSve.ToString());
                                    Environment.Exit(0);
                                }
                            }
                        }
                    }

                    // For this keyword, the process name depends on a year in the product name.
                    // Names containing 2017 to 2022 or 2024 map to "pcad"; any other name, such as
                    // one containing 2016, maps to "icad".
                    if (Convert.ToString(item[0]).ToLower().Contains("2017") ||
                        Convert.ToString(item[0]).ToLower().Contains("2018") ||
                        Convert.ToString(item[0]).ToLower().Contains("2019") ||
                        Convert.ToString(item[0]).ToLower().Contains("2020") ||
                        Convert.ToString(item[0]).ToLower().Contains("2021") ||
                        Convert.ToString(item[0]).ToLower().Contains("2022") ||
                        Convert.ToString(item[0]).ToLower().Contains("2024"))
                    {
                        processName = @"pcad";
                    }
                    else
                    {
                        processName = @"icad";
                    }
                    
                }
                else if (Convert.ToString(item[0]).ToLower().Contains("bricscad"))
                {
                    processName = @"bricscad";
                }
                else if (Convert.ToString(item[0]).ToLower().Contains("autocad"))
                {
                    processName = @"acad";
                }

                // ProcessName has no ".exe" and the match is case-sensitive. If no product name
                // matched, processName stays empty and no process will match.
                var processlist = Process.GetProcesses().Where(p => p.ProcessName == processName).ToArray();

                // If a process of the chosen product is running, setup ends instead of continuing.
                // The message names the product from item[0].
                if (processlist.Length != 0)
                {
                    System.Windows.Forms.MessageBox.Show(@"Innan avinstallation av " + Vars.vvscaption + @" kan utföras måste " + item[0] + @" stängas.");
                    Environment.Exit(0);
                }

                // Unlike the product check above, this match ignores case.
                processlist = Process.GetProcesses().Where(p => string.Equals(p.ProcessName, "excel", StringComparison.OrdinalIgnoreCase)).ToArray();

                if (processlist.Length != 0)
                {
                    System.Windows.Forms.MessageBox.Show(@"Innan avinstallation av " + Vars.vvscaption + @" kan utföras måste Microsoft Excel Application stängas.");
                    Environment.Exit(0);
                }



                // The path is copied again here so IxdeRopath matches the text box after the
                // lock changes above.
                MainWindow_btn_Next.IsEnabled = true;
                Vars.IxdeRopath = this.txt_path.Text.ToString();
            }
            else
                MainWindow_btn_Next.IsEnabled = false;
        }


        /// <summary>
        /// txt_path_TextChanged
        /// add "\" on the end of string
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_path_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Keeps exactly one trailing backslash and collapses doubled separators, except the
            // leading pair of a network path. Setting Text here raises this handler again, and the
            // second pass leaves the text unchanged, so it stops. Setting Text moves the caret to
            // the start, so it is put back where the user was typing.
            int caret = txt_path.CaretIndex;
            // Examples: typing "C:\a" gives "C:\a\", and "C:\\a\" collapses to "C:\a\". For
            // "\\srv\share", networkPrefix is one backslash; Replace shrinks the leading pair to
            // one, the prefix restores the pair, and the result is "\\srv\share\".
            string networkPrefix = txt_path.Text.StartsWith(@"\\") ? @"\" : string.Empty;
            if (!txt_path.Text.EndsWith(@"\"))
            {
                this.txt_path.Text = networkPrefix + txt_path.Text.Replace(@"\\", @"\") + @"\";
            }
            else
            {
                this.txt_path.Text = networkPrefix + txt_path.Text.Replace(@"\\", @"\");
            }
            this.txt_path.CaretIndex = Math.Min(caret, txt_path.Text.Length);
            // This write also runs on the pass raised by the handler's own Text change, so
            // Vars.IxdeRopath ends with a backslash after each edit.
            Vars.IxdeRopath = this.txt_path.Text.ToString();
        }





    }





    /// <summary>
    /// View model for one list row. checkedsts holds the tick state and raises PropertyChanged on
    /// every set, even when the value is unchanged. contentText is a plain property with no
    /// notification, so it must be set before the item is shown.
    /// </summary>
    public class ListViewitemClass : System.ComponentModel.INotifyPropertyChanged
    {
        bool chk;

        public bool checkedsts
        {
            get { return chk; }
            set
            {
                chk = value;
                ReportChange("checkedsts");
            }
        }

        public string contentText { get; set; }


        private void ReportChange(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
