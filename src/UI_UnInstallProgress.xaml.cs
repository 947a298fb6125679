/*
 * Code-behind for the uninstall progress view; the constructor only loads the layout defined in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RalviNix
{
    /// <summary>
    /// Interaction logic for UI_UnInstallProgress.xaml
    /// </summary>
    public partial class UI_UnInstallProgress : UserControl
    {
        public UI_UnInstallProgress()
        {
            InitializeComponent();
        }
    }
}
