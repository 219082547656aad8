/*
 * Builds a pager as HTML: a list with first, previous, current, next and last items. Generate
 * parses the request's query string and reads the current page from the chosen key, clamped to the
 * page range. The local Link rewrites that key in the parsed query and rebuilds the whole string
 * for each item, so every other parameter is carried into each link. All text and hrefs are
 * HTML-encoded.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using System.Net;
using TightWiki.Plugin.Interfaces;

namespace TightWiki.Plugin.Library
{
    /// <summary>
    /// The pager of a table: links to the first, previous, next and last pages, written as
    /// "?{queryKey}=N" with the rest of the query string kept.
    /// </summary>
    public static class TwPageSelectorGenerator
    {
        /// <summary>
        /// Uses "Page" as the query key.
        /// </summary>
        public static IHtmlContent Generate(QueryString queryString, int pageCount, string? cssClass, ITwSharedLocalizationText localizer)
            => Generate(queryString, pageCount, "Page", cssClass, localizer);

        public static IHtmlContent Generate(QueryString queryString, int pageCount, string queryKey, string? cssClass, ITwSharedLocalizationText localizer)
        {
            // One page or none gives empty content, so no pager is drawn.
            if (pageCount <= 1)
            {
                return HtmlString.Empty;
            }

            var query = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(queryString.Value);
            // A missing or non-numeric value means page 1, and others are clamped. For example,
            // Page=9 with 4 pages gives 4, and Page=0 gives 1.
            var current = int.TryParse(query.GetValueOrDefault(queryKey), out var page) ? Math.Clamp(page, 1, pageCount) : 1;

            string Link(int number, string text, bool enabled)
            {
                // The shared parsed query is changed on every call. That is safe only because each
                // call sets the key again before building its href.
                query[queryKey] = number.ToString();
                var href = WebUtility.HtmlEncode(QueryString.Create(query).ToString());
                // A disabled item is a span with no href. On page 1, First and Previous are
                // disabled, so the "page 0" link is never shown.
                return enabled
                    ? $"<li class=\"page-item\"><a class=\"page-link\" href=\"{href}\">{WebUtility.HtmlEncode(text)}</a></li>"
                    : $"<li class=\"page-item disabled\"><span class=\"page-link\">{WebUtility.HtmlEncode(text)}</span></li>";
            }

            return new HtmlString($"<nav class=\"{WebUtility.HtmlEncode(cssClass)}\"><ul class=\"pagination pagination-sm mb-0\">"
                + Link(1, localizer["First"], current > 1)
                + Link(current - 1, localizer["Previous"], current > 1)
                + $"<li class=\"page-item active\"><span class=\"page-link\">{WebUtility.HtmlEncode(localizer.Format("Page {0} of {1}", current, pageCount))}</span></li>"
                + Link(current + 1, localizer["Next"], current < pageCount)
                + Link(pageCount, localizer["Last"], current < pageCount)
                + "</ul></nav>");
        }
    }
}
