/*
 * Statistics that GetTrends fills: four totals, four series of 24 months, one entry for each day
 * of the last year, and at most 10 namespaces.
 */
namespace TightWiki.Repository.Models
{
    public class TwWikiTrends
    {
        public int TotalEdits { get; set; }
        public int TotalPages { get; set; }
        public int RegisteredUsers { get; set; }
        public int ActiveContributors { get; set; }
        public List<TwContributionCount> MonthlyEdits { get; set; } = new();
        public List<TwContributionCount> MonthlyPages { get; set; } = new();
        public List<TwContributionCount> MonthlyRegistrations { get; set; } = new();
        public List<TwContributionCount> MonthlyContributors { get; set; } = new();
        public List<TwContributionCount> DailyEdits { get; set; } = new();
        public List<TwNamespaceEdits> TopNamespaces { get; set; } = new();
    }
}
