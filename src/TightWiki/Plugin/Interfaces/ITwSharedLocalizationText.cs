using Microsoft.Extensions.Localization;

namespace TightWiki.Plugin.Interfaces
{
    /// <summary>
    /// The localized text shared by the views and services.
    /// </summary>
    public interface ITwSharedLocalizationText
    {
        LocalizedString this[string text] { get; }

        string Format(string text, params object[] args);
    }
}
