/*
 * Page model for the progress step: its title joins "Installera" with Vars.vvscaption, and IsValid
 * always returns true.
 */
namespace RalviNix
{
    /// <summary>
    /// View model of UI_Progress.
    /// </summary>
    public class UI_ProgressViewModel : PageViewModelBase
    {
        public override string DisplayName
        {
            get
            {
                return "Installera " + Vars.vvscaption;
            }
        }
        internal override bool IsValid()
        {
            return true;
        }
    }
}
