namespace TightWiki.Plugin.Models
{
    /// <summary>
    /// An entry of a fixed list, such as a permission or a disposition.
    /// </summary>
    public class TwLookupItem
    {
        public int Id { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
