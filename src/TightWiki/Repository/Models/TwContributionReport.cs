/*
 * Aggregate contribution figures, overall and by role, with the most edited namespaces;
 * EditsPerActiveMember is the only figure that is not a whole number.
 */
namespace TightWiki.Repository.Models
{
    public class TwContributionReport
    {
        public int UserCount { get; set; }
        public int ActiveUsers { get; set; }
        public int Edits { get; set; }
        public int PagesCreated { get; set; }
        public int PagesContributedTo { get; set; }
        public int ActiveDays { get; set; }
        public List<TwNamespaceEdits> TopNamespaces { get; set; } = new();
        public List<TwContributionReportRole> Roles { get; set; } = new();
    }

    /// <summary>
    /// One role's figures in the report, counting its members and how many of them were active.
    /// </summary>
    public class TwContributionReportRole
    {
        public string RoleName { get; set; } = string.Empty;
        public int Members { get; set; }
        public int ActiveMembers { get; set; }
        public int Edits { get; set; }
        public int PagesCreated { get; set; }
        public double EditsPerActiveMember { get; set; }
    }
}
