using Microsoft.Extensions.Localization;
using TightWiki.Plugin.Interfaces;

namespace TightWiki
{
    /// <summary>
    /// The shared localized text, read from the program's string localizer. A text without a
    /// translation is its own key.
    /// </summary>
    public class TwSharedLocalizationText : ITwSharedLocalizationText
    {
        private readonly IStringLocalizer _localizer;

        public TwSharedLocalizationText(IStringLocalizer<TwSharedLocalizationText> localizer)
        {
            _localizer = localizer;
        }

        public LocalizedString this[string text] => _localizer[text];

        public string Format(string text, params object[] args)
            => string.Format(_localizer[text], args);
    }
}
