namespace TightWiki.Repository.Models
{
    /// <summary>
    /// The selection of a contribution report. A null namespace means all namespaces, an empty
    /// one the pages without a namespace.
    /// </summary>
    public class TwContributionReportFilter
    {
        public List<int> RoleIds { get; set; } = new();
        public List<Guid> UserIds { get; set; } = new();
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public string? Namespace { get; set; }
    }
}
