/*
 * Page model for the welcome step: a fixed title "Välkommen" and an IsValid that always returns
 * true.
 */
namespace RalviNix
{
    /// <summary>
    /// View model of UI_Welcome.
    /// </summary>
    public class UI_WelcomeViewModel : PageViewModelBase
    {
        public override string DisplayName
        {
            get
            {
                return "Välkommen";
            }
        }
        internal override bool IsValid()
        {
            return true;
        }
    }
}
