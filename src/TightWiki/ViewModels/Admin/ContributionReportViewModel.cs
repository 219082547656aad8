/*
 * Carries the admin contribution report between controller and view: the filter, the selected
 * roles and users, the namespace list, the report with its per-user rows, the chart edit counts
 * and heatmap figures, and the page count. Every collection, the filter and the report start as
 * empty instances rather than null.
 */
using TightWiki.Plugin.Models;
using TightWiki.Repository.Models;

namespace TightWiki.ViewModels.Admin
{
    public class ContributionReportViewModel : TwViewModel
    {
        public TwContributionReportFilter Filter { get; set; } = new();

        public List<TwRole> SelectedRoles { get; set; } = new();

        public List<TwAccountProfile> SelectedUsers { get; set; } = new();

        public List<string> Namespaces { get; set; } = new();

        public TwContributionReport Report { get; set; } = new();

        public List<TwContributionReportUser> Users { get; set; } = new();

        public List<TwContributionCount> ChartEdits { get; set; } = new();

        /// <summary>
        /// Not set here, so it stays zero until the code that builds the model fills it in.
        /// </summary>
        public int PaginationPageCount { get; set; }

        public bool ChartByDay { get; set; }

        public List<int> HeatmapValues { get; set; } = new();

        public DateTime HeatmapFirstDay { get; set; }

        public int HeatmapFirstSelectedIndex { get; set; }

        public int MaxNamespaceEdits { get; set; }
    }
}
