/*
 * The edit count of one namespace; a null Namespace groups the pages that have none.
 */
namespace TightWiki.Repository.Models
{
    public class TwNamespaceEdits
    {
        public string? Namespace { get; set; }
        public int Edits { get; set; }
    }
}
