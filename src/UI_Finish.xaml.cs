/*
 * Shows the last setup page: on load it blanks two header labels, shows a wait cursor and starts a
 * worker thread. That thread does no work of its own; it only queues dispatcher calls that set the
 * closing texts, restore the arrow cursors and enable the main window's cancel button, which is
 * recaptioned as the finish button. Every control change therefore runs on the UI thread.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace RalviNix
{
    /// <summary>
    /// Interaction logic for UI_Finish.xaml
    /// </summary>
    public partial class UI_Finish : UserControl
    {
        public UI_Finish()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            // The main window's cancel button is reused as the finish button.
            // MainWindow.getInstance() must already return the window when this page loads.
            Button finbutton = MainWindow.getInstance().btn_Cancel;
            lbl_Header1.Content = "";
            label1.Content = "";

            // The wait cursor stays until a queued call in DoLongRunningProcess resets it.
            this.Cursor = Cursors.Wait;
            // The thread ends as soon as its calls are queued, so the page never blocks. The
            // controls are passed in but only touched inside dispatcher callbacks.
            Thread thrd = new Thread(new ThreadStart(() => DoLongRunningProcess(this, MainWindow.getInstance(), label2, label1, lbl_Header1, lbl_Header, finbutton)));
            thrd.Start();
        }


        private void DoLongRunningProcess(UI_Finish uifinish, MainWindow mainwnd, 
            Label progressLabel, Label lblRestart, Label lblheader1, Label lblheader, Button finishbutton)
        {
            // Reading Dispatcher from the worker thread is allowed. Each BeginInvoke returns at
            // once, and calls queued at the same priority run on the UI thread in the order they
            // were posted. The null argument arrives as value, which each callback ignores.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (System.Threading.SendOrPostCallback)(value =>
            {
                progressLabel.SetValue(ContentControl.ContentProperty, "");
            }), null);

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (System.Threading.SendOrPostCallback)(value =>
            {
                lblheader.SetValue(ContentControl.ContentProperty, "");
            }), null);
            

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (System.Threading.SendOrPostCallback)(value =>
            {
                lblRestart.SetValue(ContentControl.ContentProperty, "Starta om datorn för att installationen skall slutföras");
            }), null);

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (System.Threading.SendOrPostCallback)(value =>
            {
                lblheader1.SetValue(ContentControl.ContentProperty, "Installation av " + Vars.vvscaption + " är klar");
            }), null);

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (System.Threading.SendOrPostCallback)(value =>
            {
                finishbutton.SetValue(ContentControl.ContentProperty, "Slutför installation");
            }), null);

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (System.Threading.SendOrPostCallback)(value =>
            {
                // The field is read inside the callback, so it is only touched on the UI thread.
                // InstalledProductName is used as it stands when the callback runs.
                chk_open_ixderovvs.SetValue(ContentControl.ContentProperty, "Starta : " + Vars.vvscaption + " för " + Vars.InstalledProductName);
            }), null);

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (System.Threading.SendOrPostCallback)(value =>
            {
                uifinish.SetValue(FrameworkElement.CursorProperty, Cursors.Arrow);
            }), null);

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (System.Threading.SendOrPostCallback)(value =>
            {
                mainwnd.SetValue(FrameworkElement.CursorProperty, Cursors.Arrow);
            }), null);

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (System.Threading.SendOrPostCallback)(value =>
            {
                // This is the last call queued, so the finish button becomes usable only after the
                // texts and cursors above have been updated.
                mainwnd.btn_Cancel.SetValue(UIElement.IsEnabledProperty, true);
            }), null);
        }
    }
}
