/*
 * Code-behind for the installation progress view; the constructor only loads the XAML-defined
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RalviNix
{
    /// <summary>
    /// Interaction logic for UI_Progress.xaml
    /// </summary>
    public partial class UI_Progress : UserControl
    {
        public UI_Progress()
        {
            InitializeComponent();
        }
    }
}
