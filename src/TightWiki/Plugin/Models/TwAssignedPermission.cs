namespace TightWiki.Plugin.Models
{
    /// <summary>
    /// A rule of a role or an account: it allows or denies one permission on a namespace, a page,
    /// or on everything when the namespace or page is "*".
    /// </summary>
    public class TwAssignedPermission
    {
        public int Id { get; set; }
        public string PermissionDisposition { get; set; } = string.Empty;
        public string Permission { get; set; } = string.Empty;
        public string? Namespace { get; set; }
        public string? PageId { get; set; }
        public string ResourceName { get; set; } = string.Empty;
    }
}
