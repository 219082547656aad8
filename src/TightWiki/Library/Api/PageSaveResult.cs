using TightWiki.Plugin.Models;

namespace TightWiki.Library.Api
{
    public enum PageSaveError
    {
        None,
        NoChangeSummary,
        ReservedName,
        NameHasTooManyDouble,
        CreatePagePermissionRequired,
        EditPagePermissionRequired,
        PageIsLocked,
        PageAlreadyExists,
        ConcurrentModification
    }

    /// <summary>
    /// The outcome of a save: the saved page, or the reason it was refused. A refused concurrent
    /// edit carries the current page.
    /// </summary>
    public class PageSaveResult
    {
        public PageSaveError Error { get; set; }
        public TwPage? Page { get; set; }
    }
}
