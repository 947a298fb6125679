namespace RalviNix
{
    /// <summary>
    /// View model of a wizard page: the title the window shows and whether the page lets the
    /// wizard move on.
    /// </summary>
    public abstract class PageViewModelBase
    {
        public abstract string DisplayName { get; }

        internal abstract bool IsValid();
    }
}
