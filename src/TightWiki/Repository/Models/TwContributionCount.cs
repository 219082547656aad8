namespace TightWiki.Repository.Models
{
    /// <summary>
    /// A count for one day or one month.
    /// </summary>
    public class TwContributionCount
    {
        public DateTime Date { get; set; }
        public int Count { get; set; }
    }
}
