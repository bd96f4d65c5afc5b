namespace Common
{
    /// <summary>The state a screen's button bar is loaded for (ucButtonControl.EnableDisableActionsPageLoad's second argument).</summary>
    public enum ActionType
    {
        /// <summary>A search that found nothing: the bar as at page load.</summary>
        e_Search = 0
    }
}
