/*
 * A role with its name, description and whether it is built in.
 */
namespace TightWiki.Plugin.Models
{
    public class TwRole
    {
        public int Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string? Description { get; set; }
        public bool IsBuiltIn { get; set; }
    }
}
