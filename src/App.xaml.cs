using System.Windows;

namespace RalviNix
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Reads the machine's state into Vars, then opens the wizard.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            SetupStart.Init(System.Windows.Forms.Application.ExecutablePath);
            new MainWindow().Show();
        }
    }
}
