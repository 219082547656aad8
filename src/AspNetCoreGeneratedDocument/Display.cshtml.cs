/*
 * Renders the wiki page display view, producing its HTML in one pass of ExecuteAsync from the view
 * model, injected WikiConfiguration, and session state read from ViewData. Around the page body it
 * can add a grid with a sidebar, a banner and revert action for older revisions, a last-modified
 * citation, and a comments section with a posting form, a list of comments and delete links.
 * Labels come from StaticLocalizer.Localize, and permission checks are awaited from TwSessionState
 * while writing. The sidebar wrapper is opened before the content and closed after it by two
 * conditions that must agree.
 */
#pragma warning disable 1591
using System;
using TightWiki;
#nullable restore
#line 1 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
using Microsoft.AspNetCore.Authorization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
using TightWiki.ViewModels.Page;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
using TightWiki.Plugin;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
using TightWiki.Plugin.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
using Microsoft.AspNetCore.Http.Features;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
using NTDLS.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
using TightWiki.Library.Security;

#line default
#line hidden
#nullable disable
namespace AspNetCoreGeneratedDocument
{
    /// <summary>
    /// Razor page bound to PageDisplayViewModel and registered under the view path in the
    /// identifier attribute. On a hot reload a new type is created rather than this one being
    /// edited in place.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Page/Display.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Page_Display : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<TightWiki.ViewModels.Page.PageDisplayViewModel>
    {
        /// <summary>
        /// Every statement adds output in sequence, so moving a block moves it in the final HTML.
        /// Awaited permission checks can pause rendering between writes.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 12 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
// This output becomes the body that _Layout renders.
Layout = "_Layout";

#line default
#line hidden
#nullable disable

#nullable restore
#line 13 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
// Throws before any content is produced unless ViewData["SessionState"] holds a TwSessionState.
// Every action that returns this view must therefore provide one.
TwSessionState sessionState = ViewData["SessionState"] as TwSessionState ?? throw new Exception("Wiki State Context cannot be null.");

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
<!-- Syntax Highlighter:Begin -->
<script");
            // With a single attribute value, a null from Url.Content would suppress src rather
            // than write an empty one.
            BeginWriteAttribute("src", " src=\"", 480, "\"", 527, 1);
#nullable restore
#line 16 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
// The "~/" prefix is resolved against the application's path base, so the script path still works
// under a virtual directory.
WriteAttributeValue("", 486, Url.Content("~/syntax/highlight.min.js"), 486, 41, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // Highlighting is deferred until DOMContentLoaded so that code blocks in the body,
            // written further down, are present when highlightAll scans the page.
            WriteLiteral("></script>\r\n<script>\r\n    document.addEventListener(\"DOMContentLoaded\", function () {\r\n    hljs.highlightAll();\r\n    });\r\n</script>\r\n<!-- Syntax Highlighter:End -->\r\n");
#nullable restore
#line 24 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
// Without a sidebar the conditional yields null, and Write(null) outputs nothing. With one, it
// opens the grid row and the main column and leaves both divs open until the matching ternary at
// the end. Html.Raw keeps SidebarHtml and the wrapper tags unencoded.
Write(Model.SidebarHtml != null ? Html.Raw($"<div class=\"row g-4\"><aside class=\"col-lg-3 order-2 order-lg-1 tw-sidebar\">{Model.SidebarHtml}</aside><div class=\"col-lg-9 order-1 order-lg-2\">") : null);

#line default
#line hidden
#nullable disable

#nullable restore
#line 25 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
// Only a revision older than the newest gets the banner. Revision 2 against MostCurrentRevision 4
// shows it, while 4 against 4 does not.
if (Model.Revision < Model.MostCurrentRevision)
{

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div class=\"card shadow-sm border-info mb-4\">\r\n        <div class=\"card-header bg-info-subtle border-info\">\r\n            <div class=\"fw-semibold\">\r\n                <i class=\"bi bi-clock-history me-2\"></i>");
#nullable restore
#line 29 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                                   // StaticLocalizer.Localize is called with the
                                                   // display text as its key.
                                                   Write(StaticLocalizer.Localize("Viewing a historical version"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div class=\"card-body\">\r\n            <div class=\"mb-3\">\r\n                ");
#nullable restore
#line 34 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
           // The extra arguments fill {0} Revision, {1} Name, {2} ModifiedByUserName and {3}
           // ModifiedDate. Translations must keep these placeholder indexes.
           Write(StaticLocalizer.Localize("You are viewing revision {0} of \"{1}\" modified by {2} on {3}.", Model.Revision, Model.Name, Model.ModifiedByUserName, Model.ModifiedDate));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n\r\n            <div class=\"d-flex flex-wrap gap-2\">\r\n                <a class=\"btn btn-primary btn-sm\"");
            // The "latest" link joins BasePath, "/" and Navigation. For example, "/wiki" with
            // "main_page" points to "/wiki/main_page", with no revision segment.
            BeginWriteAttribute("href", "\r\n                       href=\"", 1779, "\"", 1855, 3);
#nullable restore
#line 39 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 1810, WikiConfiguration.BasePath, 1810, 27, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 1837, "/", 1837, 1, true);
#nullable restore
#line 39 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 1838, Model.Navigation, 1838, 17, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                    <i class=\"bi bi-arrow-clockwise me-1\"></i>");
#nullable restore
#line 40 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                                         Write(StaticLocalizer.Localize("View latest revision"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </a>\r\n\r\n");
#nullable restore
#line 43 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                // The revert button needs the EditPage permission on the current session. Everyone
                // else sees only the link to the latest revision.
                if (await sessionState.HoldsPermission(TwPermission.EditPage))
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <a class=\"btn btn-warning btn-sm\"");
            // Five parts build the revert address. Revision 2 of "main_page" under "/wiki" gives
            // "/wiki/main_page/revert/2", and the button label shows the same number.
            BeginWriteAttribute("href", "\r\n                           href=\"", 2133, "\"", 2236, 5);
#nullable restore
#line 45 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 2168, WikiConfiguration.BasePath, 2168, 27, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2195, "/", 2195, 1, true);
#nullable restore
#line 45 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 2196, Model.Navigation, 2196, 17, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2213, "/revert/", 2213, 8, true);
#nullable restore
#line 45 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 2221, Model.Revision, 2221, 15, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                        <i class=\"bi bi-arrow-counterclockwise me-1\"></i>");
#nullable restore
#line 46 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                                                      Write(StaticLocalizer.Localize("Revert to revision"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");
#nullable restore
#line 46 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                                                                                  Write(Model.Revision);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </a>\r\n");
#nullable restore
#line 48 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                }

#line default
#line hidden
#nullable disable
            WriteLiteral("            </div>\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 52 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
}

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n<div class=\"wiki-page-body\">\r\n    ");
#nullable restore
#line 55 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
// The page body is HTML prepared before it reaches the view, so Html.Raw stops it from being
// encoded a second time.
Write(Html.Raw(Model.Body));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n</div>\r\n\r\n");
#nullable restore
#line 58 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
 // All three conditions are required: the configuration shows footers, ModifiedByUserName has
 // visible characters, and the model has not hidden the footer. A blank or null editor name always
 // skips it.
 if (WikiConfiguration.ShowLastModifiedOnPageFooter && !string.IsNullOrWhiteSpace(Model.ModifiedByUserName) && Model.HideFooterLastModified == false)
{

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div class=\"mt-4 text-muted small\">\r\n");
#nullable restore
#line 60 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
         // Picks between a linked editor name, pointing at the public profile, and plain text when
         // public profiles are off.
         if (WikiConfiguration.EnablePublicProfiles)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <cite title=\"Modified By\">\r\n                ");
#nullable restore
#line 62 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
           Write(StaticLocalizer.Localize("Last modified by"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                <a class=\"text-decoration-none\"");
            // Builds the public profile address from the editor's user name. For example,
            // "editor1" with BasePath "/wiki" gives "/wiki/Profile/editor1/Public". Non-literal
            // parts are HTML-encoded in the attribute.
            BeginWriteAttribute("href", "\r\n                       href=\"", 2938, "\"", 3037, 4);
#nullable restore
#line 63 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 2969, WikiConfiguration.BasePath, 2969, 27, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2996, "/Profile/", 2996, 9, true);
#nullable restore
#line 63 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 3005, Model.ModifiedByUserName, 3005, 25, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3030, "/Public", 3030, 7, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                    ");
#nullable restore
#line 64 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
               Write(Model.ModifiedByUserName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </a>\r\n                <span class=\"mx-1\">•</span>");
#nullable restore
#line 66 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                                                // ModifiedDate is written in its default string
                                                                // form, HTML-encoded.
                                                                Write(Model.ModifiedDate);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </cite>\r\n");
#nullable restore
#line 68 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
        }

#line default
#line hidden
#nullable disable
#nullable restore
#line 69 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
         else
        {

#line default
#line hidden
#nullable disable
            // Plain variant: the same label, name and date, but no profile link.
            WriteLiteral("            <cite title=\"Modified By\">\r\n                ");
#nullable restore
#line 71 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
           Write(StaticLocalizer.Localize("Last modified by"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");
#nullable restore
#line 71 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                                              Write(Model.ModifiedByUserName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                <span class=\"mx-1\">•</span>");
#nullable restore
#line 72 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                                                Write(Model.ModifiedDate);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </cite>\r\n");
#nullable restore
#line 74 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("    </div>\r\n");
#nullable restore
#line 76 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
}

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 78 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
// Comments render only when the model does not hide them and the configuration enables both page
// comments and their display in the footer.
if (Model.HideFooterComments == false && WikiConfiguration.EnablePageComments && WikiConfiguration.ShowCommentsOnPageFooter)
{

#line default
#line hidden
#nullable disable
            WriteLiteral("    <hr class=\"mt-5 mb-4\" />\r\n");
            WriteLiteral("    <div class=\"d-flex justify-content-between align-items-start flex-wrap gap-2 mb-3\">\r\n        <div>\r\n            <h2 class=\"h4 mb-1\">");
#nullable restore
#line 82 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                           Write(StaticLocalizer.Localize("Comments"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</h2>\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 85 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
    // Authenticated sessions get the form, and anonymous ones get a link to sign in.
    if (sessionState.IsAuthenticated)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("        <form method=\"post\"");
            // The form target comes from sessionState.PageNavigation, not from Model.Navigation,
            // and ends in "/Comments". The text input named "Comment" carries the posted value.
            BeginWriteAttribute("action", " action=\"", 3905, "\"", 3979, 4);
#nullable restore
#line 86 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 3914, WikiConfiguration.BasePath, 3914, 27, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3941, "/", 3941, 1, true);
#nullable restore
#line 86 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 3942, sessionState.PageNavigation, 3942, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3970, "/Comments", 3970, 9, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n            <div class=\"row g-2 align-items-center mb-3\">\r\n                <div class=\"col-12 col-md\">\r\n                    <input type=\"text\"\r\n                           name=\"Comment\"\r\n                           id=\"Comment\"\r\n                           class=\"form-control\"");
            // Single-valued placeholder: a null result from Localize would remove the attribute.
            BeginWriteAttribute("placeholder", "\r\n                           placeholder=\"", 4258, "\"", 4328, 1);
#nullable restore
#line 91 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 4300, StaticLocalizer.Localize("Type comment..."), 4300, 28, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n                </div>\r\n                <div class=\"col-12 col-md-auto\">\r\n                    <button type=\"submit\" value=\"Post\" class=\"btn btn-primary w-100\">\r\n                        <i class=\"bi bi-send me-1\"></i>");
#nullable restore
#line 94 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                                    Write(StaticLocalizer.Localize("Post"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </button>\r\n                </div>\r\n            </div>\r\n        </form>\r\n");
#nullable restore
#line 99 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
    }
    else
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("        <div class=\"card shadow-sm mb-3\">\r\n            <div class=\"card-body\">\r\n                <a class=\"text-decoration-none\"");
            // Sends the visitor to login with returnUrl set to Request.Path.Value. Only the path
            // is passed, so query parameters of the current request are not preserved.
            BeginWriteAttribute("href", "\r\n                       href=\"", 4812, "\"", 4931, 3);
#nullable restore
#line 102 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 4843, WikiConfiguration.BasePath, 4843, 27, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 4870, "/Identity/Account/Login?returnUrl=", 4870, 34, true);
#nullable restore
#line 102 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 4904, this.Context.Request.Path.Value, 4904, 27, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                    ");
#nullable restore
#line 103 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
               Write(StaticLocalizer.Localize("Login to leave a comment"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </a>\r\n            </div>\r\n        </div>\r\n");
#nullable restore
#line 107 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
    }

#line default
#line hidden
#nullable disable

#nullable restore
#line 108 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
     // The null-conditional makes a null collection compare as null > 0, which is false. So null
     // and 0 both skip the list, while 2 shows it. The foreach is reached only after this check,
     // so Comments is non-null there.
     if (Model.Comments?.Count > 0)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("        <div class=\"d-flex flex-column gap-3 mb-3\">\r\n");
#nullable restore
#line 110 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
             foreach (var comment in Model.Comments)
            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                <div class=\"card shadow-sm\">\r\n                    <div class=\"card-body\">\r\n                        <div class=\"mb-3\">\r\n                            ");
#nullable restore
#line 114 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                       // The comment body is emitted as raw markup, without encoding.
                       Write(Html.Raw(comment.Body));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </div>\r\n\r\n                        <div class=\"d-flex justify-content-between align-items-center flex-wrap gap-2\">\r\n                            <div class=\"d-flex align-items-center flex-wrap gap-2 small text-muted\">\r\n                                <img");
            // The avatar request asks for Exact=24 to match the 24×24 size declared on the image.
            // It is keyed by the comment's UserNavigation.
            BeginWriteAttribute("src", " src=\"", 5705, "\"", 5780, 4);
#nullable restore
#line 119 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 5711, WikiConfiguration.BasePath, 5711, 27, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 5738, "/Profile/", 5738, 9, true);
#nullable restore
#line 119 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 5747, comment.UserNavigation, 5747, 17, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 5764, "/Avatar?Exact=24", 5764, 16, true);
            EndWriteAttribute();
            WriteLiteral("\r\n                                     class=\"rounded-circle\"\r\n                                     alt=\"Avatar\"\r\n                                     width=\"24\"\r\n                                     height=\"24\" />\r\n\r\n                                <a");
            // The name links to the author's public profile at
            // BasePath/Profile/UserNavigation/Public.
            BeginWriteAttribute("href", " href=\"", 6033, "\"", 6100, 4);
#nullable restore
#line 125 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 6040, WikiConfiguration.BasePath, 6040, 27, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 6067, "/Profile/", 6067, 9, true);
#nullable restore
#line 125 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 6076, comment.UserNavigation, 6076, 17, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 6093, "/Public", 6093, 7, true);
            EndWriteAttribute();
            WriteLiteral("\r\n                                       class=\"text-decoration-none\">\r\n                                    ");
#nullable restore
#line 127 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                               // The expression reads the captured comment and ignores x. The
                               // display text it returns is encoded when written.
                               Write(Html.DisplayTextFor(x => comment.UserName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </a>\r\n\r\n                                <span>•</span>\r\n\r\n                                <span>");
#nullable restore
#line 132 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                 Write(Html.DisplayTextFor(x => comment.CreatedDate));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n\r\n");
#nullable restore
#line 135 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
  
                                // Shows Delete to users with EditPage or to the comment's author.
                                // Permission is checked first and awaited for each comment. If it
                                // fails and the session has no Profile, the comparison is against
                                // null and fails for any non-null UserId.
                                if (await sessionState.HoldsPermission(TwPermission.EditPage)
                                || comment.UserId == sessionState.Profile?.UserId)
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <a");
            // Delete is requested through a query string. A comment Id of 17 produces
            // "/wiki/main_page/Comments?Delete=17" when PageNavigation is "main_page" and BasePath
            // is "/wiki".
            BeginWriteAttribute("href", " href=\"", 6665, "\"", 6750, 5);
#nullable restore
#line 138 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 6672, WikiConfiguration.BasePath, 6672, 27, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 6699, "/", 6699, 1, true);
#nullable restore
#line 138 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 6700, sessionState.PageNavigation, 6700, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 6728, "/Comments?Delete=", 6728, 17, true);
#nullable restore
#line 138 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 6745, comment.Id, 6745, 5, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral("\r\n                                       class=\"small text-danger text-decoration-none\"\r\n                                       data-tw-confirm=\"");
#nullable restore
#line 140 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                                   // The confirmation prompt goes into data-tw-confirm
                                                   // through Write, so characters such as quotes in a
                                                   // translation are encoded and stay inside the
                                                   // attribute.
                                                   Write(StaticLocalizer.Localize("Are you sure you want to delete this comment?"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                    ");
#nullable restore
#line 141 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                               Write(StaticLocalizer.Localize("Delete"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </a>\r\n");
#nullable restore
#line 143 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
                                }

#line default
#line hidden
#nullable disable
            WriteLiteral("                        </div>\r\n                    </div>\r\n                </div>\r\n");
#nullable restore
#line 147 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("        </div>\r\n");
#nullable restore
#line 149 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
    }

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div class=\"mt-2\">\r\n        <a class=\"text-decoration-none\"");
            // The "View all comments" link is written for every rendered comments section, even
            // when there are no comments to list.
            BeginWriteAttribute("href", "\r\n               href=\"", 7271, "\"", 7359, 4);
#nullable restore
#line 151 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 7294, WikiConfiguration.BasePath, 7294, 27, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7321, "/", 7321, 1, true);
#nullable restore
#line 151 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 7322, sessionState.PageNavigation, 7322, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7350, "/Comments", 7350, 9, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n            ");
#nullable restore
#line 152 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
       Write(StaticLocalizer.Localize("View all comments"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </a>\r\n    </div>\r\n");
#nullable restore
#line 154 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
}

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n");
#nullable restore
#line 155 "D:\Public\Repositories\TightWiki\TightWiki\Views\Page\Display.cshtml"
// Closes the column and row opened by the sidebar ternary near the top. Both must test SidebarHtml
// the same way, or the closing divs will be missing or left over.
Write(Model.SidebarHtml != null ? Html.Raw("</div></div>") : null);

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject properties are assigned from dependency injection when the page is
        /// activated, before ExecuteAsync. The default! initializers only satisfy nullable analysis
        /// until then. WikiConfiguration provides BasePath and all the feature flags read above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.Interfaces.ITwSharedLocalizationText Localizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Resolves the application-relative "~/" script path.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// The HTML helper is typed to the page model and supplies Raw and DisplayTextFor.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<TightWiki.ViewModels.Page.PageDisplayViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
