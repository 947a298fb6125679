/*
 * Shows the end-of-upgrade summary. When the control loads, it clears txt_version and starts
 * SetInformation on a background thread through an asynchronous delegate call. SetInformation
 * reads licence state from the shared static Vars: the per-version serial keys,
 * DaysLeftInfoVisible, CopiedFrom and SetupVersion. It asks GetLicenseBL for the remaining days
 * and builds the Swedish text in a StringBuilder. The finished text goes to AppendToRichTextBox,
 * which queues the actual RichTextBox change on the dispatcher passed to the constructor, so that
 * dispatcher must belong to the UI thread. SetInformationTELE, SetInformation3xy and
 * SetInformation_OLD build comparable texts from other combinations of keys by the same route.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;

using RalviNix.Class;

namespace RalviNix
{
    /// <summary>
    /// Interaction logic for UI_PreFinishSub.xaml
    /// </summary>
    public partial class UI_PreFinishSub : UserControl
    {
        /// <summary>
        /// UI-thread dispatcher supplied by the constructor; every UI change made from the
        /// background work is queued on it rather than applied directly.
        /// </summary>
        private Dispatcher dispatcher = null;
        /// <summary>
        /// Next button of the hosting window, kept so this control can enable or disable it through
        /// SetEnableMainWindow_btn_Next.
        /// </summary>
        private Button MainWindow_btn_Next = null;
        /// <summary>
        /// Holds the most recently constructed instance; each new construction replaces it.
        /// </summary>
        private static UI_PreFinishSub uiprefinishsub;
        /// <summary>
        /// Parameterless delegate type whose BeginInvoke runs SetInformation off the UI thread.
        /// </summary>
        private delegate void AsyncSetInformation();

        /// <summary>
        /// Expects the dispatcher of the thread that owns this control and the host's Next button;
        /// with a null dispatcher, every later queued update throws a null reference exception.
        /// </summary>
        public UI_PreFinishSub(System.Windows.Threading.Dispatcher _dispatcher, Button btn_Next)
        {
            InitializeComponent();
            uiprefinishsub = this;
            dispatcher = _dispatcher;
            MainWindow_btn_Next = btn_Next;
        }
        /// <summary>
        /// Runs on the UI thread each time the control is loaded. The box is cleared first, then
        /// SetInformation is started with delegate BeginInvoke so the licence queries do not block
        /// the UI. Passing null callback and state means nothing waits for it or collects its
        /// completion.
        /// </summary>
        void UI_PreFinishSub_Loaded(object sender, RoutedEventArgs e)
        {
            txt_version.Document.Blocks.Clear();
            AsyncSetInformation setInformation = new AsyncSetInformation(SetInformation);
            setInformation.BeginInvoke(null, null);
        }
        /// <summary>
        /// Can be called from any thread because the change is queued on the UI thread at
        /// Background priority and runs after this method returns. An empty string clears the whole
        /// box; any other text, null included, is appended after a line break.
        /// </summary>
        private void AppendToRichTextBox(RichTextBox richtxt, String msg)
        {
            if (msg == string.Empty)
            {
                dispatcher.BeginInvoke(
                                System.Windows.Threading.DispatcherPriority.Background,
                                new SendOrPostCallback(delegate
                                {
                                    // Selecting everything and replacing the selection with an
                                    // empty string removes all existing content.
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
                                // The leading newline starts each message on its own line; text
                                // built with AppendLine already ends with a line break as well.
                                richtxt.AppendText(Environment.NewLine + msg);
                            }), null);
            }
        }
        /// <summary>
        /// Enables or disables the host window's Next button from any thread by queuing the
        /// property change on the UI dispatcher, since WPF controls may only be changed on their
        /// owning thread.
        /// </summary>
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
        /// Builds the whole completion text first and shows it in one call at the end. Everything
        /// is inside try, so a failure in key parsing or in GetLicenseBL is logged and shown in the
        /// box instead of the summary.
        /// </summary>
        private void SetInformation()
        {
            try
            {
                System.Text.StringBuilder SBInfo1 = new System.Text.StringBuilder();
                // DaysLeftInfoVisible chooses between two texts. True reports the old key as
                // deactivated and shows the new version 4 key with its remaining days. False
                // reports that the registered key is not valid for version 4 and that a 30-day
                // evaluation period is active.
                if (Vars.DaysLeftInfoVisible)
                {
                    SBInfo1.AppendLine("Installation av uppgraderingen är nu genomförd.");
                    // SerialKey2xy takes precedence over SerialKey1xy; if both are empty, no old
                    // key is mentioned before the new one.
                    if (!string.IsNullOrEmpty(Vars.SerialKey2xy))
                    {
                        // The number after the first '-' picks the version label. For a key such
                        // as A-2500-B it is 2500, which lies strictly between 2000 and 3000,
                        // giving version 2; 3500 would give version 3. Exactly 2000, 3000 or 4000,
                        // or anything outside 2001–3999, matches neither branch, and no old-key
                        // lines are written. A key with no '-' or a non-numeric second part throws
                        // and lands in the catch.
                        if (Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) > 2000 && Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) < 3000)
                        {
                            // When the old key equals the new version 4 key, a non-empty
                            // CopiedFrom replaces the fixed version number in the message; in
                            // every other case the fixed label is used.
                            if (Vars.SerialKey2xy == Vars.SerialKey4xy)
                            {
                                if (!string.IsNullOrEmpty(Vars.CopiedFrom))
                                {
                                    SBInfo1.AppendLine("Er licensnyckel ver " + Vars.CopiedFrom + " är inaktiverad.");
                                }
                                else
                                {
                                    SBInfo1.AppendLine("Er licensnyckel ver 2. är inaktiverad.");
                                }
                            }
                            else
                            {
                                SBInfo1.AppendLine("Er licensnyckel ver 2. är inaktiverad.");
                            }
                            SBInfo1.AppendLine(Vars.SerialKey2xy);
                        }
                        else if (Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) > 3000 && Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) < 4000)
                        {
                            if (Vars.SerialKey2xy == Vars.SerialKey4xy)
                            {
                                if (!string.IsNullOrEmpty(Vars.CopiedFrom))
                                {
                                    SBInfo1.AppendLine("Er licensnyckel ver " + Vars.CopiedFrom + " är inaktiverad.");
                                }
                                else
                                {
                                    SBInfo1.AppendLine("Er licensnyckel ver 3. är inaktiverad.");
                                }
                            }
                            else
                            {
                                SBInfo1.AppendLine("Er licensnyckel ver 3. är inaktiverad.");
                            }
                            SBInfo1.AppendLine(Vars.SerialKey2xy);
                        }
                    }
                    else if (!string.IsNullOrEmpty(Vars.SerialKey1xy))
                    {
                        SBInfo1.AppendLine("Er licensnyckel ver 1. är inaktiverad.");
                        SBInfo1.AppendLine(Vars.SerialKey1xy);
                    }
                    SBInfo1.AppendLine(string.Empty);
                    SBInfo1.AppendLine("Detta är er nya licensnyckel ver 4.");
                    SBInfo1.AppendLine(Vars.SerialKey4xy);
                    // GetLicenseBL supplies the remaining days for the new key, and its result is
                    // inserted into the text as returned.
                    IxdeRoTELEUI.GetLicenseBL glBL = new IxdeRoTELEUI.GetLicenseBL();
                    // Both branches look up the licence type of the old key, then the days left
                    // for SerialKey4xy, and add the same text. A failure in either call, or in
                    // converting the type with Convert.ToInt32, ends in the catch.
                    if (string.IsNullOrEmpty(Vars.SerialKey2xy))
                    {
                        // With SerialKey2xy empty, the licence type is looked up for SerialKey1xy,
                        // which may itself be empty at this point.
                        int licenstype = Convert.ToInt32(glBL.getlicensetype(Vars.SerialKey1xy));
                        SBInfo1.AppendLine(string.Empty);
                        #region / not tested /
                        string strinfoDaysLeft = glBL.getdaysleft(Vars.SerialKey4xy);
                        SBInfo1.AppendLine("Uppgraderad " + Vars.SetupVersion + "-version har " + strinfoDaysLeft + " dagar kvar på innevarande licensperiod.");
                        #endregion
                    }
                    else
                    {
                        int licenstype = Convert.ToInt32(glBL.getlicensetype(Vars.SerialKey2xy));
                        SBInfo1.AppendLine(string.Empty);
                        #region / not tested /
                        string strinfoDaysLeft = glBL.getdaysleft(Vars.SerialKey4xy);
                        SBInfo1.AppendLine("Uppgraderad " + Vars.SetupVersion + "-version har " + strinfoDaysLeft + " dagar kvar på innevarande licensperiod.");
                        #endregion
                    }
                }
                else
                {
                    // Without days-left info, the first non-empty key in the order 3, 2, 1 is
                    // shown with the notice that it must be upgraded. The evaluation,
                    // rental-licence and contact lines that follow are added even when no key is
                    // set.
                    SBInfo1.AppendLine("Installation av uppgraderingen är nu genomförd.");
                    if (!string.IsNullOrEmpty(Vars.SerialKey3xy))
                    {
                        SBInfo1.AppendLine("Er licensnyckel ver 3.");
                        SBInfo1.AppendLine(Vars.SerialKey3xy);
                        SBInfo1.AppendLine(string.Empty);
                        SBInfo1.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 4.");
                        SBInfo1.AppendLine("Och måste därför uppgraderas.");
                    }
                    else if (!string.IsNullOrEmpty(Vars.SerialKey2xy))
                    {
                        SBInfo1.AppendLine("Er licensnyckel ver 2.");
                        SBInfo1.AppendLine(Vars.SerialKey2xy);
                        SBInfo1.AppendLine(string.Empty);
                        SBInfo1.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 4.");
                        SBInfo1.AppendLine("Och måste därför uppgraderas.");
                    }
                    else if (!string.IsNullOrEmpty(Vars.SerialKey1xy))
                    {
                        SBInfo1.AppendLine("Er licensnyckel ver 1.");
                        SBInfo1.AppendLine(Vars.SerialKey1xy);
                        SBInfo1.AppendLine(string.Empty);
                        SBInfo1.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 4.");
                        SBInfo1.AppendLine("Och måste därför uppgraderas.");
                    }
                    SBInfo1.AppendLine("Utvärderingsperiod om 30 dagar är aktiverad.");
                    SBInfo1.AppendLine(string.Empty);
                    SBInfo1.AppendLine("Uppgradering kan endast ske till hyrlicens.");
                    SBInfo1.AppendLine("Kontakta er återförsäljare eller IxdeRo");
                    SBInfo1.AppendLine("info@vendor.example");
                }
                // The box receives the whole summary in a single append once the background work
                // is done.
                AppendToRichTextBox(txt_version, SBInfo1.ToString());
            }
            catch (Exception ex2)
            {
                // The error goes both to the log and to the box; any text built before the failure
                // is discarded and never shown.
                LogBL.WriteLog(ex2.Message + " " + ex2.StackTrace);
                AppendToRichTextBox(txt_version, ex2.Message + " " + ex2.StackTrace);
            }
        }
        /// <summary>
        /// Builds the same kind of summary as SetInformation but without the CopiedFrom rule and
        /// without try/catch, so a malformed SerialKey2xy or a failing licence call throws to the
        /// caller. In the evaluation branch it labels SerialKey2xy by the same ranges and never
        /// reads SerialKey3xy.
        /// </summary>
        private void SetInformationTELE()
        {
            System.Text.StringBuilder SBInfo1 = new System.Text.StringBuilder();
            if (Vars.DaysLeftInfoVisible)
            {
                SBInfo1.AppendLine("Installation av uppgraderingen är nu genomförd.");
                if (!string.IsNullOrEmpty(Vars.SerialKey2xy))
                {
                    // Same open ranges as in SetInformation: a second segment of 2001–2999 gives
                    // version 2, 3001–3999 gives version 3, and anything else writes no old-key
                    // lines.
                    if (Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) > 2000 && Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) < 3000)
                    {
                        SBInfo1.AppendLine("Er licensnyckel ver 2. är inaktiverad.");
                        SBInfo1.AppendLine(Vars.SerialKey2xy);
                    }
                    else if (Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) > 3000 && Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) < 4000)
                    {
                        SBInfo1.AppendLine("Er licensnyckel ver 3. är inaktiverad.");
                        SBInfo1.AppendLine(Vars.SerialKey2xy);
                    }
                }
                else if (!string.IsNullOrEmpty(Vars.SerialKey1xy))
                {
                    SBInfo1.AppendLine("Er licensnyckel ver 1. är inaktiverad.");
                    SBInfo1.AppendLine(Vars.SerialKey1xy);
                }
                SBInfo1.AppendLine(string.Empty);
                SBInfo1.AppendLine("Detta är er nya licensnyckel ver 4.");
                SBInfo1.AppendLine(Vars.SerialKey4xy);
                IxdeRoTELEUI.GetLicenseBL glBL = new IxdeRoTELEUI.GetLicenseBL();
                if (string.IsNullOrEmpty(Vars.SerialKey2xy))
                {
                    int licenstype = Convert.ToInt32(glBL.getlicensetype(Vars.SerialKey1xy));
                    SBInfo1.AppendLine(string.Empty);
                    #region / not tested /
                    string strinfoDaysLeft = glBL.getdaysleft(Vars.SerialKey4xy);
                    SBInfo1.AppendLine("Uppgraderad " + Vars.SetupVersion + "-version har " + strinfoDaysLeft + " dagar kvar på innevarande licensperiod.");
                    #endregion
                }
                else
                {
                    int licenstype = Convert.ToInt32(glBL.getlicensetype(Vars.SerialKey2xy));
                    SBInfo1.AppendLine(string.Empty);
                    #region / not tested /
                    string strinfoDaysLeft = glBL.getdaysleft(Vars.SerialKey4xy);
                    SBInfo1.AppendLine("Uppgraderad " + Vars.SetupVersion + "-version har " + strinfoDaysLeft + " dagar kvar på innevarande licensperiod.");
                    #endregion
                }
            }
            else
            {
                SBInfo1.AppendLine("Installation av uppgraderingen är nu genomförd.");
                if (!string.IsNullOrEmpty(Vars.SerialKey2xy))
                {
                    // Here the evaluation text also depends on the range. Outside both ranges the
                    // key is not shown, but the evaluation and contact lines below are still
                    // added.
                    if (Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) > 2000 && Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) < 3000)
                    {
                        SBInfo1.AppendLine("Er licensnyckel ver 2.");
                        SBInfo1.AppendLine(Vars.SerialKey2xy);
                        SBInfo1.AppendLine(string.Empty);
                        SBInfo1.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 4.");
                        SBInfo1.AppendLine("Och måste därför uppgraderas.");
                    }
                    else if (Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) > 3000 && Convert.ToInt32(Vars.SerialKey2xy.Split('-')[1]) < 4000)
                    {
                        SBInfo1.AppendLine("Er licensnyckel ver 3.");
                        SBInfo1.AppendLine(Vars.SerialKey2xy);
                        SBInfo1.AppendLine(string.Empty);
                        SBInfo1.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 4.");
                        SBInfo1.AppendLine("Och måste därför uppgraderas.");
                    }
                }
                else if (!string.IsNullOrEmpty(Vars.SerialKey1xy))
                {
                    SBInfo1.AppendLine("Er licensnyckel ver 1.");
                    SBInfo1.AppendLine(Vars.SerialKey1xy);
                    SBInfo1.AppendLine(string.Empty);
                    SBInfo1.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 4.");
                    SBInfo1.AppendLine("Och måste därför uppgraderas.");
                }
                SBInfo1.AppendLine("Utvärderingsperiod om 30 dagar är aktiverad.");
                SBInfo1.AppendLine(string.Empty);
                SBInfo1.AppendLine("Uppgradering kan endast ske till hyrlicens.");
                SBInfo1.AppendLine("Kontakta er återförsäljare eller IxdeRo");
                SBInfo1.AppendLine("info@vendor.example");
            }
            AppendToRichTextBox(txt_version, SBInfo1.ToString());
        }
        /// <summary>
        /// Variant with version 3 as the target. The new key, shown and used for the days-left
        /// query, is SerialKey3xy. The old key is SerialKey2xy, or else SerialKey1xy, with no range
        /// check. There is no try/catch, so exceptions from GetLicenseBL reach the caller.
        /// </summary>
        private void SetInformation3xy()
        {
            System.Text.StringBuilder SBInfo1 = new System.Text.StringBuilder();
            if (Vars.DaysLeftInfoVisible)
            {
                SBInfo1.AppendLine("Installation av uppgraderingen är nu genomförd.");
                if (!string.IsNullOrEmpty(Vars.SerialKey2xy))
                {
                    SBInfo1.AppendLine("Er licensnyckel ver 2. är inaktiverad.");
                    SBInfo1.AppendLine(Vars.SerialKey2xy);
                }else
                    if (!string.IsNullOrEmpty(Vars.SerialKey1xy))
                {
                    SBInfo1.AppendLine("Er licensnyckel ver 1. är inaktiverad.");
                    SBInfo1.AppendLine(Vars.SerialKey1xy);
                }
                SBInfo1.AppendLine(string.Empty);
                SBInfo1.AppendLine("Detta är er nya licensnyckel ver 3.");
                SBInfo1.AppendLine(Vars.SerialKey3xy);
                IxdeRoTELEUI.GetLicenseBL glBL = new IxdeRoTELEUI.GetLicenseBL();
                // Both branches query the days left for SerialKey3xy and add identical lines, so
                // the branch taken does not change the output.
                if (string.IsNullOrEmpty(Vars.SerialKey2xy))
                {
                    SBInfo1.AppendLine(string.Empty);
                    #region / not tested /
                    string strinfoDaysLeft = glBL.getdaysleft(Vars.SerialKey3xy);
                    SBInfo1.AppendLine("Uppgraderad " + Vars.SetupVersion + "-version har " + strinfoDaysLeft + " dagar kvar på innevarande licensperiod.");
                    #endregion
                }
                else
                {
                    SBInfo1.AppendLine(string.Empty);
                    #region / not tested /
                    string strinfoDaysLeft = glBL.getdaysleft(Vars.SerialKey3xy);
                    SBInfo1.AppendLine("Uppgraderad " + Vars.SetupVersion + "-version har " + strinfoDaysLeft + " dagar kvar på innevarande licensperiod.");
                    #endregion
                }
            }
            else
            {
                SBInfo1.AppendLine("Installation av uppgraderingen är nu genomförd.");
                if (!string.IsNullOrEmpty(Vars.SerialKey2xy))
                {
                    SBInfo1.AppendLine("Er licensnyckel ver 2.");
                    SBInfo1.AppendLine(Vars.SerialKey2xy);
                    SBInfo1.AppendLine(string.Empty);
                    SBInfo1.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 3.");
                    SBInfo1.AppendLine("Och måste därför uppgraderas.");
                }
                else if (!string.IsNullOrEmpty(Vars.SerialKey1xy))
                {
                    SBInfo1.AppendLine("Er licensnyckel ver 1.");
                    SBInfo1.AppendLine(Vars.SerialKey1xy);
                    SBInfo1.AppendLine(string.Empty);
                    SBInfo1.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 3.");
                    SBInfo1.AppendLine("Och måste därför uppgraderas.");
                }
                SBInfo1.AppendLine("Utvärderingsperiod om 30 dagar är aktiverad.");
                SBInfo1.AppendLine(string.Empty);
                SBInfo1.AppendLine("Uppgradering kan endast ske till hyrlicens.");
                SBInfo1.AppendLine("Kontakta er återförsäljare eller IxdeRo");
                SBInfo1.AppendLine("info@vendor.example");
            }
            AppendToRichTextBox(txt_version, SBInfo1.ToString());
        }

        /// <summary>
        /// Simplest variant: it takes SerialKey2xy as the old key and SerialKey3xy as the new one,
        /// with no empty-key checks and no GetLicenseBL call; an empty or null key just produces an
        /// empty line.
        /// </summary>
        private void SetInformation_OLD()
        {
            System.Text.StringBuilder SBInfo1 = new System.Text.StringBuilder();
            if (Vars.DaysLeftInfoVisible)
            {
                SBInfo1.AppendLine("Installation av uppgraderingen är nu genomförd.");
                SBInfo1.AppendLine("Er licensnyckel ver 2. är inaktiverad.");
                SBInfo1.AppendLine(Vars.SerialKey2xy);
                SBInfo1.AppendLine(string.Empty);
                SBInfo1.AppendLine("Detta är er nya licensnyckel ver 3.");
                SBInfo1.AppendLine(Vars.SerialKey3xy);
                SBInfo1.AppendLine(string.Empty); 
                // The transferred day count comes from Vars.DaysLeft2xy as is; for example, 45
                // gives a line saying that 45 days were moved to the new key.
                SBInfo1.AppendLine("Till nya licensnyckeln har " + Vars.DaysLeft2xy + " st dagar överförts.");
            }
            else
            {
                SBInfo1.AppendLine("Installation av uppgraderingen är nu genomförd.");
                SBInfo1.AppendLine("Er licensnyckel ver 2.");
                SBInfo1.AppendLine(Vars.SerialKey2xy);
                SBInfo1.AppendLine(string.Empty);
                SBInfo1.AppendLine("Er registrerade licens är inte glitig licensnyckel för ver 3.");
                SBInfo1.AppendLine("Och måste därför uppgraderas.");
                SBInfo1.AppendLine(string.Empty);
                SBInfo1.AppendLine("Utvärderingsperiod om 30 dagar är aktiverad.");
                SBInfo1.AppendLine(string.Empty);
                SBInfo1.AppendLine("Uppgradering kan endast ske till hyrlicens.");
                SBInfo1.AppendLine("Kontakta er återförsäljare eller");
                SBInfo1.AppendLine("IxdeRo info@vendor.example");
            }
            AppendToRichTextBox(txt_version, SBInfo1.ToString());
        }
    }
}
