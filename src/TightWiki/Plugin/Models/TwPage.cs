namespace TightWiki.Plugin.Models
{
    /// <summary>
    /// A page at its current revision, or at the revision it was read at.
    /// </summary>
    public class TwPage
    {
        public int Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Navigation { get; set; } = string.Empty;
        public string? Namespace { get; set; }
        public string? Description { get; set; }
        public string Body { get; set; } = string.Empty;
        public int Revision { get; set; }
        public bool IsLocked { get; set; }
        public Guid CreatedByUserId { get; set; }
        public DateTime CreatedDate { get; set; }
        public Guid ModifiedByUserId { get; set; }
        public string? ModifiedByUserName { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
