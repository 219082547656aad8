/*
 * One contributor's leaderboard row; RecentEdits covers the last 30 days, and PagesCreated counts
 * revisions numbered 1.
 */
namespace TightWiki.Repository.Models
{
    public class TwContributionLeaderboardEntry
    {
        public Guid UserId { get; set; }
        public string Navigation { get; set; } = string.Empty;
        public string AccountName { get; set; } = string.Empty;
        public int TotalRevisions { get; set; }
        public int PagesCreated { get; set; }
        public int RecentEdits { get; set; }
    }
}
