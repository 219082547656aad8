/*
 * Links a user to a role and carries the role's name next to its id.
 */
namespace TightWiki.Plugin.Models
{
    public class TwRoleMembership
    {
        public int RoleId { get; set; }
        public string Name { get; set; } = string.Empty;
        public Guid UserId { get; set; }
    }
}
