/*
 * Checks whether the current user can install. When the control loads, it shows a checking message
 * and runs CheckUserRights on a background thread. CheckUserRights tests, through RegistryExt,
 * write access to the machine-wide Uninstall registry key and to the root of every ready drive,
 * and also writes dummy registry keys when Vars.isElevated is set. The outcome is stored in the
 * shared Vars.CanInstall and Vars.CheckUserRightsIsCompleted, and the host window's Next button is
 * enabled to match CanInstall. All UI changes are queued on the dispatcher passed to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;
using System.Windows.Threading;

using RalviNix.Class;

namespace RalviNix
{
    /// <summary>
    /// Interaction logic for UI_Version.xaml
    /// </summary>
    public partial class UI_Version : UserControl
    {
        /// <summary>
        /// UI-thread dispatcher; the background check changes the text box and the Next button only
        /// through it.
        /// </summary>
        private Dispatcher dispatcher = null;
        private Button MainWindow_btn_Next = null;
        /// <summary>
        /// Holds the most recently constructed instance; each construction replaces it.
        /// </summary>
        private static UI_Version uiversion;
        private delegate void AsyncUIVersion();

        public UI_Version(System.Windows.Threading.Dispatcher _dispatcher, Button btn_Next)
        {
            InitializeComponent();
            uiversion = this;
            dispatcher = _dispatcher;
            MainWindow_btn_Next = btn_Next;
        }
        /// <summary>
        /// The checking message is queued before the check starts, so it appears ahead of any text
        /// the check produces, because both go through the same dispatcher at the same priority.
        /// </summary>
        void UI_Version_Loaded(object sender, RoutedEventArgs e)
        {
            txt_version.Document.Blocks.Clear();
            AppendToRichTextBox(txt_version, "Kontrollerar installations rättigheter för nuvarande användare.");
            AsyncUIVersion UIversion = new AsyncUIVersion(CheckUserRights);
            UIversion.BeginInvoke(null, null);
        }
        /// <summary>
        /// Queues the change on the UI thread at Background priority: an empty string clears the
        /// box, and other text is appended on a new line.
        /// </summary>
        private void AppendToRichTextBox(RichTextBox richtxt, String msg)
        {
            if (msg == string.Empty)
            {
                dispatcher.BeginInvoke(
                                System.Windows.Threading.DispatcherPriority.Background,
                                new SendOrPostCallback(delegate
                                {
                                    richtxt.SelectAll();
                                    richtxt.Selection.Text = string.Empty;
                                }), null);
            }
            else
            {
                dispatcher.BeginInvoke(
                            System.Windows.Threading.DispatcherPriority.Background,
                            new SendOrPostCallback(delegate
                            {
                                richtxt.AppendText(Environment.NewLine + msg);
                            }), null);
            }
        }
        private void SetEnableMainWindow_btn_Next(bool value)
        {
            dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Background,
                        new SendOrPostCallback(delegate
                        {
                            MainWindow_btn_Next.SetValue(Button.IsEnabledProperty, value);
                        }), null);
        }

        /// <summary>
        /// Runs on a background thread. CanInstall starts as true and turns false only after a
        /// registry-check exception, or after a failed check when elevated. When not elevated,
        /// drive results are collected but do not change CanInstall.
        /// </summary>
        private void CheckUserRights()
        {
            Vars.CheckUserRightsIsCompleted = false;
            Vars.CanInstall = true;
            System.Text.StringBuilder SBInfo1 = new System.Text.StringBuilder();

            // The advice text is prepared up front but shown only when the elevated checks fail.
            SBInfo1.AppendLine("Nuvarande användare har för låg behörighet för installation av \"" + Vars.vvscaption + "\".");
            SBInfo1.AppendLine("Ändra temporärt behörighet till för användare till Administrativa rättigheter och utför installation.");
            SBInfo1.AppendLine("När installationen är klar kan rättigheterna återställas till ursprunglig behörighetsnivå.");

            bool hasWriteAccessLocalMachine = false;
            try
            {
                // Registry.LocalMachine.ToString() yields the hive name, so the full
                // HKEY_LOCAL_MACHINE Uninstall path is checked. The two info lines appear whenever
                // this call returns, whether its result is true or false.
                hasWriteAccessLocalMachine = Class.RegistryExt.CanWriteKey(Microsoft.Win32.Registry.LocalMachine.ToString() + "\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
                AppendToRichTextBox(txt_version, "Skrivrättigheter till allmänna registret, egna registret");
                AppendToRichTextBox(txt_version, "Nuvarande användare (current user), lokal dator (Local Machine)");
            }
            catch (Exception exRegistryExtCanWriteKey)
            {
                Vars.CanInstall = false;
                System.Windows.MessageBox.Show("Error RegistryExt.CanWriteKey " + exRegistryExtCanWriteKey.Message + " " + exRegistryExtCanWriteKey.StackTrace);
                AppendToRichTextBox(txt_version, "Error RegistryExt.CanWriteKey " + exRegistryExtCanWriteKey.Message + " " + exRegistryExtCanWriteKey.StackTrace);
            }

            List<bool> hasWriteAccessList = new List<bool>();
            DriveInfo[] drives = DriveInfo.GetDrives();
            try
            {
                // Drives that are not ready are skipped. An exception on any drive ends the loop,
                // so later drives add no entry, and the error is only shown, never counted as a
                // failed drive.
                foreach (DriveInfo d in drives)
                {
                    if (d.IsReady == true)
                    {
                        hasWriteAccessList.Add(RegistryExt.hasWriteAccessToFolder(d.RootDirectory.FullName));
                    }
                }
            }
            catch (Exception ex)
            {
                AppendToRichTextBox(txt_version, "Error foreach (DriveInfo d in drives) " + ex.Message + " " + ex.StackTrace);
            }

            if (Vars.isElevated)
            {
                if (hasWriteAccessLocalMachine)
                {
                    // A successful dummy write is also required; if it fails, registry access is
                    // treated as missing.
                    if (!RegistryExt.WriteDummyKeysToRegistry())
                    {
                        hasWriteAccessLocalMachine = false;
                    }
                }

                // Installation is refused if registry access is missing or any checked drive root
                // is not writable; an empty drive list counts as all writable.
                if (!hasWriteAccessLocalMachine || hasWriteAccessList.Contains(false))
                {
                    // The empty string clears the box first, removing the earlier progress lines
                    // before the advice is shown.
                    AppendToRichTextBox(txt_version, string.Empty);
                    AppendToRichTextBox(txt_version, SBInfo1.ToString());
                    Vars.CanInstall = false;
                }
                else
                {
                    Vars.CanInstall = true;
                }
            }
            // The flag turns true only after CanInstall has its final value, and the Next button
            // then follows that value.
            Vars.CheckUserRightsIsCompleted = true;
            SetEnableMainWindow_btn_Next(Vars.CanInstall);
        }
    }
}
