/*
 * Gathers what an account's permission view needs. That is the account's Id and name, its assigned
 * permissions and role memberships, lookup lists for the permission and disposition pickers, and a
 * separate page count for each of the two paged lists.
 */
using TightWiki.Plugin.Models;

namespace TightWiki.ViewModels.AdminSecurity
{
    public class AccountRolesViewModel : TwViewModel
    {
        public Guid Id { get; set; }
        public string AccountName { get; set; } = string.Empty;
        public List<TwAssignedPermission> AssignedPermissions { get; set; } = new();
        public List<TwRoleMembership> Memberships { get; set; } = new();
        public List<TwLookupItem> PermissionDispositions { get; set; } = new();
        public List<TwLookupItem> Permissions { get; set; } = new();
        public int PaginationPageCount_Permissions { get; set; }
        public int PaginationPageCount_Members { get; set; }
    }
}
