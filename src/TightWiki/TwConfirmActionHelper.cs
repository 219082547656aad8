using System.Net;
using Microsoft.AspNetCore.Html;

namespace TightWiki
{
    /// <summary>
    /// Renders buttons that ask the user to confirm, then post to an action with the URL to go to afterwards.
    /// </summary>
    /// <remarks>
    /// The buttons are often placed inside another form, and a form cannot hold a form, so the button carries
    /// the action and the redirect URL as data attributes: site.js asks with twConfirm and then posts a small
    /// form built on the fly, with one field, RedirectUrl.
    /// </remarks>
    public static class TwConfirmActionHelper
    {
        /// <summary>
        /// A red button that, once confirmed, posts to basePath + actionPath and then goes to redirectUrl
        /// (already prefixed with the base path by the callers).
        /// </summary>
        public static IHtmlContent GenerateDangerButton(string basePath, string message, string buttonText, string actionPath, string redirectUrl, string? currentPath, string extra)
        {
            return GenerateButton("btn btn-danger", message, buttonText, basePath + actionPath, redirectUrl, extra);
        }

        /// <summary>
        /// A yellow button that, once confirmed, posts to basePath + actionPath and then comes back to currentPath.
        /// </summary>
        public static IHtmlContent GenerateWarnButton(string basePath, string message, string buttonText, string actionPath, string? currentPath)
        {
            return GenerateButton("btn btn-warning", message, buttonText, basePath + actionPath, currentPath, "");
        }

        private static IHtmlContent GenerateButton(string cssClass, string message, string buttonText, string action, string? redirectUrl, string extra)
        {
            var extraAttributes = string.IsNullOrWhiteSpace(extra) ? "" : " " + extra;

            return new HtmlString($"<button type=\"button\" class=\"{cssClass}\""
                + $" data-tw-confirm=\"{Encode(message)}\" data-tw-post=\"{Encode(action)}\" data-tw-redirect=\"{Encode(redirectUrl)}\"{extraAttributes}>"
                + $"{Encode(buttonText)}</button>");
        }

        private static string Encode(string? text)
        {
            return WebUtility.HtmlEncode(text ?? "");
        }
    }
}
