/*
 * Holds one page of a page's revisions and the total count of pagination pages.
 */
using TightWiki.Plugin.Models;

namespace TightWiki.ViewModels.Page
{
    public class RevisionsViewModel : TwViewModel
    {
        public List<TwPageRevision> Revisions { get; set; } = new();
        public int PaginationPageCount { get; set; }
    }
}
