/*
 * A PageRevision row as PageRepository reads it. ChangeAnalysis holds the "+added -removed lines"
 * text computed when saving, Source tells where the save came from, and ModifiedByUserName comes
 * from the editor's profile, null when there is none.
 */
namespace TightWiki.Plugin.Models
{
    /// <summary>
    /// One saved revision of a page.
    /// </summary>
    public class TwPageRevision
    {
        public int PageId { get; set; }
        public int Revision { get; set; }
        public string Name { get; set; } = string.Empty;
        public string? Namespace { get; set; }
        public string? Description { get; set; }
        public string Body { get; set; } = string.Empty;
        public string? ChangeSummary { get; set; }
        public string? ChangeAnalysis { get; set; }
        public string? Source { get; set; }
        public Guid ModifiedByUserId { get; set; }
        public string? ModifiedByUserName { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
