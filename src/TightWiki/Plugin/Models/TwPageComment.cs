/*
 * A page comment; GetPageComments fills UserName and UserNavigation from the author's profile, and
 * they stay null when there is no profile.
 */
namespace TightWiki.Plugin.Models
{
    public class TwPageComment
    {
        public int Id { get; set; }
        public int PageId { get; set; }
        public Guid UserId { get; set; }
        public string? UserName { get; set; }
        public string? UserNavigation { get; set; }
        public string Body { get; set; } = string.Empty;
        public DateTime CreatedDate { get; set; }
    }
}
