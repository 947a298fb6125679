using System.Windows.Controls;

namespace RalviNix
{
    /// <summary>
    /// Interaction logic for UI_Welcome.xaml: the wizard's first page.
    /// </summary>
    public partial class UI_Welcome : UserControl
    {
        public UI_Welcome()
        {
            InitializeComponent();
            txt_Welcome.Text = (Vars.IsRepairMode == InstallMode.Repair ? "Reparation av " + Vars.vvscaption + " för " + Vars.ProductToRepair : "Installation av " + Vars.vvscaption)
                + ". Klicka på Nästa för att fortsätta.";
        }
    }
}
