namespace TightWiki.Plugin
{
    /// <summary>
    /// The actions a role or account rule grants or denies. The names are stored in the
    /// Permission table and are localization keys.
    /// </summary>
    public enum TwPermission
    {
        Read = 1,
        CreatePage = 2,
        EditPage = 3,
        Moderate = 4
    }
}
