/*
 * Renders the page display view: it takes the session state from ViewData, adds the syntax
 * highlighter, and writes the page from top to bottom into the response. Along the way it may open
 * a sidebar grid, show a banner for an older revision, write the stored page body, add a
 * last-modified footer and add a comments section. Every choice is driven by three things: the
 * PageDisplayViewModel, the injected WikiConfiguration flags, and the session's login and
 * permission state. The sidebar wrapper opened near the top is closed only by a matching check at
 * the very end, so those two checks must stay in step.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc.Razor;
    using global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers;

#line default
#line hidden
#line 2 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#line 3 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"

#line default
#line hidden
#line 4 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
using TightWiki.Plugin;

#line default
#line hidden
#line 3 "D:\Code\tightwiki-2025c\TightWiki\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 1 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
using TightWiki.ViewModels.Page;

#line default
#line hidden
#line 5 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
using TightWiki.Plugin.Models;

#line default
#line hidden
#line 3 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
using TightWiki.ViewModels.Admin;

#line default
#line hidden
#line 4 "D:\Code\tightwiki-2025c\TightWiki\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 1 "D:\Code\tightwiki-2025c\TightWiki\Views\_ViewImports.cshtml"
using TightWiki;

#line default
#line hidden
#line 2 "D:\Code\tightwiki-2025c\TightWiki\Views\_ViewImports.cshtml"
using TightWiki.ViewModels;

#line default
#line hidden
#line 4 "D:\Code\tightwiki-2025c\TightWiki\Views\_ViewImports.cshtml"
using TightWiki.Plugin.Interfaces;

#line default
#line hidden
#line 5 "D:\Code\tightwiki-2025c\TightWiki\Views\_ViewImports.cshtml"
using TightWiki.Repository.Models;

#line default
#line hidden
#line 6 "D:\Code\tightwiki-2025c\TightWiki\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable restore
    /// <summary>
    /// Razor page bound to PageDisplayViewModel. The identifier attribute lets the view engine find
    /// this type by the view path, and CreateNewOnMetadataUpdate makes hot reload create a fresh
    /// type instead of patching this one in place.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Page/Display.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Page_Display : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<TightWiki.ViewModels.Page.PageDisplayViewModel>
    {
        /// <summary>
        /// Writes the markup in document order, so the order of these calls is the order of the
        /// HTML. Literal chunks go out unchanged, and expression values go through Write or
        /// WriteAttributeValue. The method awaits permission checks, so rendering can suspend
        /// partway through.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line hidden
            WriteLiteral("\r\n");
#line 8 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
 
    // Makes this output the body that _Layout renders around.
    Layout = "_Layout";
    // The controller must place a TwSessionState under the "SessionState" key for every request
    // that uses this view. A missing entry, or a value of another type, turns the as-cast into
    // null and throws before any page content is produced.
    var sessionState = ViewData["SessionState"] as TwSessionState ?? throw new Exception("Wiki State Context cannot be null.");

#line default
#line hidden
            WriteLiteral(@"
<!-- Syntax Highlighter:Begin -->
<script");
            // The final argument says src has a single value. If Url.Content returned null, the
            // whole src attribute would be left out instead of being written empty.
            BeginWriteAttribute("src", " src=\"", 480, "\"", 527, 1);
#line 13 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
// "~/" is resolved against the application's path base, so the script still loads when the wiki
// runs under a sub path.
WriteAttributeValue("", 486, Url.Content("~/syntax/highlight.min.js"), 486, 41, false);

#line default
#line hidden
            EndWriteAttribute();
            // highlightAll waits for DOMContentLoaded so that it sees the code blocks in the page
            // body, which are written further down.
            WriteLiteral(@"></script>
<script>
    document.addEventListener(""DOMContentLoaded"", function () {
    hljs.highlightAll();
    });
</script>
<!-- Syntax Highlighter:End -->
");
#line 19 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
 // With a sidebar, this opens a grid row, writes the aside, and opens the main column. The row and
 // the column div are left open and are closed only by the identical check at the end, so changing
 // one condition without the other leaves unbalanced markup. The order classes put the sidebar
 // first on large screens and the content first on small screens.
 if (Model.SidebarHtml != null)
{
    // Html.Raw skips encoding, so SidebarHtml is inserted as finished markup.
    Write(Html.Raw(@"<div class=""row g-4""><aside class=""col-lg-3 order-2 order-lg-1 tw-sidebar"">" + Model.SidebarHtml + @"</aside><div class=""col-lg-9 order-1 order-lg-2"">"));
}

#line default
#line hidden
#line 23 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
 // The banner appears only when an older revision is shown. For example, Revision 3 with
 // MostCurrentRevision 5 shows it, while 5 with 5 does not.
 if (Model.Revision < Model.MostCurrentRevision)
{

#line default
#line hidden
            WriteLiteral(@"    <div class=""card shadow-sm border-info mb-4"">
        <div class=""card-header bg-info-subtle border-info"">
            <div class=""fw-semibold text-dark"">
                <i class=""bi bi-clock-history me-2""></i>");
#line 26 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                                                  // Localizer's indexer looks up the translated text
                                                  // for the given key.
                                                  Write(Localizer["Viewing a historical version"]);

#line default
#line hidden
            WriteLiteral(@"
            </div>
        </div>
        <div class=""card-body"">
            <div class=""mb-3"">
                ");
#line 29 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
           // Fills {0} to {3} with Revision, Name, ModifiedByUserName and ModifiedDate in that
           // order, so every translation must keep all four indexes.
           Write(Localizer.Format("You are viewing revision {0} of \"{1}\" modified by {2} on {3}.", Model.Revision, Model.Name, Model.ModifiedByUserName, Model.ModifiedDate));

#line default
#line hidden
            WriteLiteral(@"
            </div>

            <div class=""d-flex flex-wrap gap-2"">
                <a class=""btn btn-primary btn-sm""");
            // Three parts are joined: BasePath, "/" and Navigation. With BasePath "/wiki" and
            // Navigation "main_page" this gives "/wiki/main_page". The non-literal parts are
            // HTML-encoded as they are written.
            BeginWriteAttribute("href", "\r\n                       href=\"", 1798, "\"", 1874, 3);
#line 32 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 1829, WikiConfiguration.BasePath, 1829, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 1856, "/", 1856, 1, true);
#line 32 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 1857, Model.Navigation, 1857, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">\r\n                    <i class=\"bi bi-arrow-clockwise me-1\"></i>");
#line 33 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                                                       Write(Localizer["View latest revision"]);

#line default
#line hidden
            WriteLiteral("\r\n                </a>\r\n\r\n");
#line 35 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                 // Only sessions with the EditPages permission get the revert button. The check is
                 // awaited on every render of an older revision.
                 if (await sessionState.HoldsPermission(TwPermission.EditPages))
                {

#line default
#line hidden
            WriteLiteral("                    <a class=\"btn btn-warning btn-sm\"");
            // Five parts build the revert target. Revision 3 on "/wiki" and "main_page" yields
            // "/wiki/main_page/revert/3", which is the same revision this banner describes.
            BeginWriteAttribute("href", "\r\n                           href=\"", 2153, "\"", 2256, 5);
#line 37 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 2188, WikiConfiguration.BasePath, 2188, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 2215, "/", 2215, 1, true);
#line 37 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 2216, Model.Navigation, 2216, 17, false);

#line default
#line hidden
            WriteAttributeValue("", 2233, "/revert/", 2233, 8, true);
#line 37 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 2241, Model.Revision, 2241, 15, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">\r\n                        <i class=\"bi bi-arrow-counterclockwise me-1\"></i>");
#line 38 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                                                                   Write(Localizer["Revert to revision"]);

#line default
#line hidden
            WriteLiteral(" ");
#line 38 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                                                                                        Write(Model.Revision);

#line default
#line hidden
            WriteLiteral("\r\n                    </a>\r\n");
#line 39 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                }

#line default
#line hidden
            WriteLiteral("            </div>\r\n        </div>\r\n    </div>\r\n");
#line 43 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
}

#line default
#line hidden
            WriteLiteral("\r\n<div class=\"wiki-page-body\">\r\n    ");
#line 45 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
// Body is written without encoding, so it must already be complete HTML. It sits inside the
// wiki-page-body container.
Write(Html.Raw(Model.Body));

#line default
#line hidden
            WriteLiteral("\r\n</div>\r\n\r\n");
#line 47 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
 // The footer needs all three conditions: the configuration flag, a user name that is not blank,
 // and a page that does not hide it. A null or whitespace-only ModifiedByUserName always
 // suppresses it.
 if(WikiConfiguration.ShowLastModifiedOnPageFooter && string.IsNullOrWhiteSpace(Model.ModifiedByUserName) == false 
    && Model.HideFooterLastModified == false)
{


#line default
#line hidden
            WriteLiteral("    <div class=\"mt-4 text-muted small\">\r\n");
#line 50 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
         // When public profiles are enabled, the editor's name becomes a link to that user's
         // public profile. Otherwise it is plain text.
         if (WikiConfiguration.EnablePublicProfiles)
        {
            

#line default
#line hidden
            WriteLiteral("            <cite title=\"Modified By\">\r\n                ");
#line 52 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
           Write(Localizer["Last modified by"]);

#line default
#line hidden
            WriteLiteral("\r\n                <a class=\"text-decoration-none\"");
            // Uses the user name itself as the profile path segment. For example, "editor1" under
            // "/wiki" becomes "/wiki/Profile/editor1/Public".
            BeginWriteAttribute("href", "\r\n                       href=\"", 2960, "\"", 3059, 4);
#line 53 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 2991, WikiConfiguration.BasePath, 2991, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 3018, "/Profile/", 3018, 9, true);
#line 53 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 3027, Model.ModifiedByUserName, 3027, 25, false);

#line default
#line hidden
            WriteAttributeValue("", 3052, "/Public", 3052, 7, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                    ");
#line 54 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
               Write(Model.ModifiedByUserName);

#line default
#line hidden
            WriteLiteral("\r\n                </a>\r\n                <span class=\"mx-1\">•</span>");
#line 56 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                                  Write(Model.ModifiedDate);

#line default
#line hidden
            WriteLiteral("\r\n            </cite>\r\n");
#line 58 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
        }
        else
        {

#line default
#line hidden
            // Same citation without a link, for wikis where public profiles are turned off.
            WriteLiteral("            <cite title=\"Modified By\">\r\n                ");
#line 61 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
           Write(Localizer["Last modified by"]);

#line default
#line hidden
            WriteLiteral(" ");
#line 61 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                                         Write(Model.ModifiedByUserName);

#line default
#line hidden
            WriteLiteral("\r\n                <span class=\"mx-1\">•</span>");
#line 62 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                                  Write(Model.ModifiedDate);

#line default
#line hidden
            WriteLiteral("\r\n            </cite>\r\n");
#line 64 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
        }

#line default
#line hidden
            WriteLiteral("    </div>\r\n");
#line 66 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
}

#line default
#line hidden
            WriteLiteral("\r\n");
#line 68 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
// The comments section appears only when the page does not hide it and both comment settings in
// the configuration are on.
if (Model.HideFooterComments == false && WikiConfiguration.EnablePageComments && WikiConfiguration.ShowCommentsOnPageFooter)
{
    

#line default
#line hidden
            WriteLiteral("    <hr class=\"mt-5 mb-4\" />\r\n");
            WriteLiteral("    <div class=\"d-flex justify-content-between align-items-start flex-wrap gap-2 mb-3\">\r\n        <div>\r\n            <h2 class=\"h4 mb-1\">");
#line 71 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                           Write(Localizer["Comments"]);

#line default
#line hidden
            WriteLiteral("</h2>\r\n        </div>\r\n    </div>\r\n");
#line 73 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
     // Signed-in users get the posting form, and everyone else gets a login prompt instead.
     if (sessionState.IsAuthenticated)
    {

#line default
#line hidden
            WriteLiteral("        <form method=\"post\"");
            // Posts to BasePath + "/" + sessionState.PageNavigation + "/Comments". The target is
            // taken from the session state, not from Model.Navigation, and the input named
            // "Comment" is the field that gets posted.
            BeginWriteAttribute("action", " action=\"", 3929, "\"", 4003, 4);
#line 74 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 3938, WikiConfiguration.BasePath, 3938, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 3965, "/", 3965, 1, true);
#line 74 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 3966, sessionState.PageNavigation, 3966, 28, false);

#line default
#line hidden
            WriteAttributeValue("", 3994, "/Comments", 3994, 9, true);
            EndWriteAttribute();
            WriteLiteral(@">
            <div class=""row g-2 align-items-center mb-3"">
                <div class=""col-12 col-md"">
                    <input type=""text""
                           name=""Comment""
                           id=""Comment""
                           class=""form-control""");
            // Single-valued placeholder: a null localized value would drop the attribute entirely.
            BeginWriteAttribute("placeholder", "\r\n                           placeholder=\"", 4282, "\"", 4353, 1);
#line 80 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 4324, Localizer["Type comment..."], 4324, 29, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n                </div>\r\n                <div class=\"col-12 col-md-auto\">\r\n                    <button type=\"submit\" value=\"Post\" class=\"btn btn-primary w-100\">\r\n                        <i class=\"bi bi-send me-1\"></i>");
#line 83 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                                                  Write(Localizer["Post"]);

#line default
#line hidden
            WriteLiteral("\r\n                    </button>\r\n                </div>\r\n            </div>\r\n        </form>\r\n");
#line 87 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
    }
    else
{


#line default
#line hidden
            WriteLiteral("        <div class=\"card shadow-sm mb-3\">\r\n            <div class=\"card-body\">\r\n                <a class=\"text-decoration-none\"");
            // Passes Request.Path.Value as returnUrl so that login can come back to this page.
            // Path excludes the query string, so any query parameters are not carried over.
            BeginWriteAttribute("href", "\r\n                       href=\"", 4838, "\"", 4957, 3);
#line 92 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 4869, WikiConfiguration.BasePath, 4869, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 4896, "/Identity/Account/Login?returnUrl=", 4896, 34, true);
#line 92 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 4930, this.Context.Request.Path.Value, 4930, 27, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">\r\n                    ");
#line 93 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
               Write(Localizer["Login to leave a comment"]);

#line default
#line hidden
            WriteLiteral("\r\n                </a>\r\n            </div>\r\n        </div>\r\n");
#line 96 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
    }

#line default
#line hidden
#line 97 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
     // A null or empty Comments collection skips the list. The "View all comments" link below is
     // still written.
     if (Model.Comments != null && Model.Comments.Count > 0)
    {

#line default
#line hidden
            WriteLiteral("        <div class=\"d-flex flex-column gap-3 mb-3\">\r\n");
#line 99 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
 // One card per comment, in the order of Model.Comments.
 foreach (var comment in Model.Comments)
{

#line default
#line hidden
            WriteLiteral(@"                <div class=""card shadow-sm"">
                    <div class=""card-body"">
                        <div class=""mb-3"">
                            ");
#line 103 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                       // Comment bodies are written unencoded, as already-formatted HTML.
                       Write(Html.Raw(comment.Body));

#line default
#line hidden
            WriteLiteral(@"
                        </div>

                        <div class=""d-flex justify-content-between align-items-center flex-wrap gap-2"">
                            <div class=""d-flex align-items-center flex-wrap gap-2 small text-muted"">
                                <img");
            // Requests an avatar with Exact=24, which matches the 24-pixel width and height set on
            // the image.
            BeginWriteAttribute("src", " src=\"", 5732, "\"", 5807, 4);
#line 108 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 5738, WikiConfiguration.BasePath, 5738, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 5765, "/Profile/", 5765, 9, true);
#line 108 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 5774, comment.UserNavigation, 5774, 17, false);

#line default
#line hidden
            WriteAttributeValue("", 5791, "/Avatar?Exact=24", 5791, 16, true);
            EndWriteAttribute();
            WriteLiteral(@"
                                     class=""rounded-circle""
                                     alt=""Avatar""
                                     width=""24""
                                     height=""24"" />

                                <a");
            BeginWriteAttribute("href", " href=\"", 6060, "\"", 6127, 4);
#line 113 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 6067, WikiConfiguration.BasePath, 6067, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 6094, "/Profile/", 6094, 9, true);
#line 113 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 6103, comment.UserNavigation, 6103, 17, false);

#line default
#line hidden
            WriteAttributeValue("", 6120, "/Public", 6120, 7, true);
            EndWriteAttribute();
            WriteLiteral(@"
                                       class=""text-decoration-none"">
                                    ");
#line 115 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                               // The lambda ignores its x parameter and reads the captured loop
                               // variable. DisplayTextFor returns the display text, which Write
                               // then encodes.
                               Write(Html.DisplayTextFor(x => comment.UserName));

#line default
#line hidden
            WriteLiteral(@"
                                </a>

                                <span>•</span>

                                <span>");
#line 119 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                                 Write(Html.DisplayTextFor(x => comment.CreatedDate));

#line default
#line hidden
            WriteLiteral("</span>\r\n                            </div>\r\n\r\n");
#line 121 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                             // Delete is offered to holders of EditPages or to the comment's own
                             // author. The || short-circuits, so the profile comparison runs only
                             // when the permission check fails. A session with no Profile yields
                             // null, which cannot match a non-null comment UserId. The permission
                             // is awaited again for every comment.
                             if (await sessionState.HoldsPermission(TwPermission.EditPages)
                                || sessionState.Profile?.UserId == comment.UserId)
                            {

#line default
#line hidden
            WriteLiteral("                                <a");
            // Delete goes through a query string: an Id of 42 produces ".../Comments?Delete=42".
            // The data-tw-confirm attribute carries the confirmation prompt for that link.
            BeginWriteAttribute("href", " href=\"", 6692, "\"", 6777, 5);
#line 123 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 6699, WikiConfiguration.BasePath, 6699, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 6726, "/", 6726, 1, true);
#line 123 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 6727, sessionState.PageNavigation, 6727, 28, false);

#line default
#line hidden
            WriteAttributeValue("", 6755, "/Comments?Delete=", 6755, 17, true);
#line 123 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 6772, comment.Id, 6772, 5, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@"
                                       class=""small text-danger text-decoration-none""
                                       data-tw-confirm=""");
#line 125 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                                                  // Written through Write, so quotes in a translation
                                                  // are encoded and cannot end the attribute value
                                                  // early.
                                                  Write(Localizer["Are you sure you want to delete this comment?"]);

#line default
#line hidden
            WriteLiteral("\">\r\n                                    ");
#line 126 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                               Write(Localizer["Delete"]);

#line default
#line hidden
            WriteLiteral("\r\n                                </a>\r\n");
#line 128 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
                            }

#line default
#line hidden
            WriteLiteral("                        </div>\r\n                    </div>\r\n                </div>\r\n");
#line 131 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
}

#line default
#line hidden
            WriteLiteral("        </div>\r\n");
#line 133 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
    }

#line default
#line hidden
            WriteLiteral("    <div class=\"mt-2\">\r\n        <a class=\"text-decoration-none\"");
            // Always written inside the comments section, whether or not any comments are listed
            // above.
            BeginWriteAttribute("href", "\r\n               href=\"", 7300, "\"", 7388, 4);
#line 134 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 7323, WikiConfiguration.BasePath, 7323, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 7350, "/", 7350, 1, true);
#line 134 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
WriteAttributeValue("", 7351, sessionState.PageNavigation, 7351, 28, false);

#line default
#line hidden
            WriteAttributeValue("", 7379, "/Comments", 7379, 9, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n            ");
#line 135 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
       Write(Localizer["View all comments"]);

#line default
#line hidden
            WriteLiteral("\r\n        </a>\r\n    </div>\r\n");
#line 137 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
}

#line default
#line hidden
            WriteLiteral("\r\n");
#line 139 "D:\Code\tightwiki-2025c\TightWiki\Views\Page\Display.cshtml"
 // Closes the main column and the grid row opened at the top. It must use exactly the same
 // condition as the opening check.
 if (Model.SidebarHtml != null)
{
    Write(Html.Raw(@"</div></div>"));
}

#line default
#line hidden
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator fills each RazorInject property from dependency injection before
        /// ExecuteAsync runs. WikiConfiguration supplies BasePath and every feature flag tested
        /// above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; }
        /// <summary>
        /// Gives translated text through its indexer and through Format with placeholder arguments.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::TightWiki.Plugin.Interfaces.ITwSharedLocalizationText Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Used to resolve the "~/" path of the highlighter script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to PageDisplayViewModel, so the DisplayTextFor expressions are checked against the
        /// model type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<TightWiki.ViewModels.Page.PageDisplayViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
