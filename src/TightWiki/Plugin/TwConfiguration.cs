/*
 * Wiki-wide settings, bound once at startup and shared as a singleton. Every property has a
 * default that holds when its key is missing, and also when the whole section is missing. At
 * startup, HomePage names a page that is created from the shipped home text if it does not exist.
 */
namespace TightWiki.Plugin
{
    /// <summary>
    /// The wiki's settings, bound from the "Wiki" section of appsettings.json.
    /// </summary>
    public class TwConfiguration
    {
        public string BasePath { get; set; } = string.Empty;
        public string HomePage { get; set; } = "Home";
        public string DefaultRole { get; set; } = "Contributor";
        public string DefaultTimeZone { get; set; } = "UTC";
        public int PaginationSize { get; set; } = 20;
        public bool EnableApi { get; set; } = true;
        public bool AllowApiWrites { get; set; } = true;
        public bool EnablePublicProfiles { get; set; } = true;
        public bool EnablePageComments { get; set; } = true;
        public bool ShowCommentsOnPageFooter { get; set; } = true;
        public bool ShowLastModifiedOnPageFooter { get; set; } = true;
        public bool ShowChangeSummaryWhenEditing { get; set; } = true;
    }
}
