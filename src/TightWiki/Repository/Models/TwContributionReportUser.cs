/*
 * One user's figures in a contribution report, linked to their profile by navigation; LastEditDate
 * can be null.
 */
namespace TightWiki.Repository.Models
{
    public class TwContributionReportUser
    {
        public Guid UserId { get; set; }
        public string Navigation { get; set; } = string.Empty;
        public string AccountName { get; set; } = string.Empty;
        public int Edits { get; set; }
        public int PagesCreated { get; set; }
        public int ActiveDays { get; set; }
        public DateTime? LastEditDate { get; set; }
    }
}
