using System.Text.Json.Serialization;

namespace TightWiki.ViewModels.AdminSecurity
{
    /// <summary>
    /// A rule that the Role or AccountRoles screen adds to its role or account. The lookup boxes
    /// send their ids as text.
    /// </summary>
    [JsonNumberHandling(JsonNumberHandling.AllowReadingFromString)]
    public class AddPermissionRequest
    {
        public int RoleId { get; set; }
        public Guid UserId { get; set; }
        public int PermissionId { get; set; }
        public int PermissionDispositionId { get; set; }
        public string? Namespace { get; set; }
        public string? PageId { get; set; }
    }

    /// <summary>
    /// An account that the Role or AccountRoles screen makes a member of a role.
    /// </summary>
    [JsonNumberHandling(JsonNumberHandling.AllowReadingFromString)]
    public class AddMemberRequest
    {
        public int RoleId { get; set; }
        public Guid UserId { get; set; }
    }
}
