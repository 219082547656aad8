// Stand-in for the maker's unpublished localization library: only the member the program calls.
// The text is its own translation key; it is formatted with the arguments in the current culture.
using System.Globalization;

namespace NTDLS.Localization
{
    public static class StaticLocalizer
    {
        public static string Localize(string text, params object[] args)
            => args.Length == 0 ? text : string.Format(CultureInfo.CurrentCulture, text, args);
    }
}
