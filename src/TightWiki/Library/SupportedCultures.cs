using System.Globalization;

namespace TightWiki.Library
{
    /// <summary>
    /// The cultures the wiki can be shown in.
    /// </summary>
    public class SupportedCultures
    {
        public List<CultureInfo> AllCultures { get; } =
            new[] { "en-US", "de-DE", "es-ES", "fr-FR", "it-IT", "nl-NL", "pt-BR", "ja-JP" }
            .Select(name => new CultureInfo(name)).ToList();
    }
}
