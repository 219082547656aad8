namespace TightWiki.Library.Api
{
    /// <summary>
    /// The body of a request that creates or updates a page.
    /// </summary>
    public class ApiPageWriteRequest
    {
        public string? Name { get; set; }
        public string? Body { get; set; }
        public string? Description { get; set; }
        public string? ChangeSummary { get; set; }
        public int? Revision { get; set; }
    }
}
