/*
 * Page model for the user-rights check step, with a fixed Swedish title; IsValid always returns
 * true.
 */
namespace RalviNix
{
    /// <summary>
    /// View model of UI_Version.
    /// </summary>
    public class UI_VersionViewModel : PageViewModelBase
    {
        public override string DisplayName
        {
            get
            {
                return "Kontroll av användarrättigheter";
            }
        }
        internal override bool IsValid()
        {
            return true;
        }
    }
}
