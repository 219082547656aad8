namespace TightWiki.Repository.Models
{
    /// <summary>
    /// An API token of a user. Only the hash of the token is stored.
    /// </summary>
    public class TwApiToken
    {
        public int Id { get; set; }
        public Guid UserId { get; set; }
        public string Name { get; set; } = string.Empty;
        public DateTime CreatedDate { get; set; }
    }
}
