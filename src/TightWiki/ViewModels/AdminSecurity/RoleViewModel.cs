/*
 * Does for a role what the account view model does for an account. It carries the role's Id, name
 * and built-in flag, its assigned permissions and member profiles, lookup lists for the pickers,
 * and a page count for each paged list.
 */
using TightWiki.Plugin.Models;

namespace TightWiki.ViewModels.AdminSecurity
{
    public class RoleViewModel : TwViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public bool IsBuiltIn { get; set; }
        public List<TwAssignedPermission> AssignedPermissions { get; set; } = new();
        public List<TwAccountProfile> Members { get; set; } = new();
        public List<TwLookupItem> PermissionDispositions { get; set; } = new();
        public List<TwLookupItem> Permissions { get; set; } = new();
        public int PaginationPageCount_Permissions { get; set; }
        public int PaginationPageCount_Members { get; set; }
    }
}
