using TightWiki.Static;

namespace TightWiki.Library
{
    public static class LocalizationExtensions
    {
        /// <summary>
        /// Translates the text with the program's string localizer, then formats it with the arguments.
        /// </summary>
        public static string Localize(this string text, params object[] args)
            => string.Format(StaticHelper.Localizer[text], args);
    }
}
