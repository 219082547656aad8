using System.Text.RegularExpressions;

namespace TightWiki.Library
{
    public static class Utility
    {
        /// <summary>
        /// Characters that a page name may not contain. "*" is reserved for the rules that apply
        /// to every page.
        /// </summary>
        public static readonly char[] UnsafePageNameCharacters = ['/', '\\', '?', '#', '%', '&', '*', '"', '<', '>', '|', '[', ']', '{', '}'];

        /// <summary>
        /// The navigation of a name: "Wiki Help :: Tables" becomes "wiki_help::tables".
        /// </summary>
        public static string CleanNavigation(string name)
            => string.Join("::", name.Split("::").Select(part => Regex.Replace(part.Trim(), @"\s+", "_"))).ToLowerInvariant();

        /// <summary>
        /// The namespace of a page name, the text before "::", or null when it has none.
        /// </summary>
        public static string? NamespaceOf(string name)
        {
            var index = name.IndexOf("::", StringComparison.Ordinal);
            return index < 0 ? null : name[..index].Trim();
        }
    }
}
