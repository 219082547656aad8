/*
 * Carries a side-by-side diff between a page revision and the previous one. It also holds the
 * revision numbers, who made the change, when, and the change summary; the diff and the revision
 * numbers may be null.
 */
using DiffPlex.DiffBuilder.Model;

namespace TightWiki.ViewModels.Page
{
    public class PageCompareViewModel : TwViewModel
    {
        public int? ThisRevision { get; set; }
        public int? PreviousRevision { get; set; }
        public int? MostCurrentRevision { get; set; }
        public SideBySideDiffModel? DiffModel { get; set; }
        public string ModifiedByUserName { get; set; } = string.Empty;
        public DateTime ModifiedDate { get; set; }
        public string? ChangeSummary { get; set; }
    }
}
