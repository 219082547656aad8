/*
 * Carries a rendered page to its view. It holds the page's name, navigation path, body and
 * optional sidebar HTML, the shown and latest revision numbers, the last-modified details, flags
 * that hide parts of the footer, and the comments, which may be null.
 */
using TightWiki.Plugin.Models;

namespace TightWiki.ViewModels.Page
{
    public class PageDisplayViewModel : TwViewModel
    {
        public string Name { get; set; } = string.Empty;
        public string Navigation { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
        public string? SidebarHtml { get; set; }
        public int Revision { get; set; }
        public int MostCurrentRevision { get; set; }
        public string? ModifiedByUserName { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool HideFooterLastModified { get; set; }
        public bool HideFooterComments { get; set; }
        public List<TwPageComment>? Comments { get; set; }
    }
}
