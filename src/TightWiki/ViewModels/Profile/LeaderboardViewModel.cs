/*
 * Holds one page of contribution leaderboard entries with their starting rank and page count, plus
 * wiki trend data, heatmap values and their total, and the largest per-namespace edit count.
 */
using TightWiki.Repository.Models;

namespace TightWiki.ViewModels.Profile
{
    public class LeaderboardViewModel : TwViewModel
    {
        public List<TwContributionLeaderboardEntry> Entries { get; set; } = new();

        /// <summary>
        /// Defaults to 1, so the first entry is ranked one unless this is changed.
        /// </summary>
        public int FirstRank { get; set; } = 1;

        public int PaginationPageCount { get; set; }

        public bool LinkToProfiles { get; set; }

        public TwWikiTrends Trends { get; set; } = new();

        public List<int> HeatmapValues { get; set; } = new();

        public int HeatmapTotal { get; set; }

        public int MaxNamespaceEdits { get; set; }
    }
}
