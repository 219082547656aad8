/*
 * Renders the revision history of the page held in session state. It writes a header that links
 * back to the page, then either a paged, sortable table of Model.Revisions or a notice when the
 * list is empty. The session state, which must be present in ViewData, supplies the page name, the
 * navigation path used in every row link, and the state passed to
 * TwQueryStringConverter.OrderHelper for the sortable headers. TwPageSelectorGenerator draws a
 * pager above and below the table from the request query string and Model.PaginationPageCount.
 * WikiConfiguration.ShowChangeSummaryWhenEditing decides whether a summary column appears; it is
 * checked once for the header and again in every row.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text.Encodings.Web;
    using System.Text.Json;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Antiforgery;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Http.Features;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Logging;
    #nullable restore
    #line 1 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
    using Microsoft.Extensions.Primitives;

    using NTDLS.Helpers;


    using TightWiki;

    using TightWiki.ViewModels.Page;

    using TightWiki.Plugin;

    using TightWiki.Plugin.Library;




    #line default
    #line hidden
    #nullable disable

    #nullable restore
    #line 1 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
    using static NTDLS.Localization.StaticLocalizer;

    #line default
    #line hidden
    #nullable disable

    #nullable restore
    #line 1 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
    using TightWiki.Plugin.Interfaces;

    #line default
    #line hidden
    #nullable disable

    #nullable restore
    #line 1 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
    using TightWiki.Plugin.Library;

    #line default
    #line hidden
    #nullable disable

    // View class typed to RevisionsViewModel. Model.Revisions must expose Count and be enumerable,
    // and Model.PaginationPageCount is passed to both pagers.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Page/Revisions.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Page_Revisions : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<TightWiki.ViewModels.Page.RevisionsViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page from top to bottom with no awaits. The session-state check runs before
        /// any header markup, so a missing state fails the request before the title is written.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            
            #nullable restore
WriteLiteral("\r\n");
WriteLiteral("\r\n");
            
            #line 8 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
 
    // Everything written below is wrapped by _Layout.
    Layout = "_Layout";

    // The as-cast yields null for a missing key, a null value or a different type, and ?? then
    // throws. This lets the rest of the body use sessionState.Page and PageNavigation without
    // checking sessionState for null again.
    var sessionState = ViewData["SessionState"] as TwSessionState
    ?? throw new Exception("Wiki State Context cannot be null.");

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n<div class=\"d-flex justify-content-between align-items-start flex-wrap gap-2 mb-3\">\r\n    <div>\r\n        <h3 class=\"mb-1\">\r\n            ");
            
            #line 14 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
       // Headings and labels go through the statically imported Localize, while the pagers receive
       // the injected Localizer.
       Write(Localize("Page Revisions"));

            
            #line default
            #line hidden
#nullable disable

WriteLiteral("\r\n        </h3>\r\n        <div class=\"text-muted\">\r\n            ");
            
            #line 17 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
       Write(Localize("All changes that have been made to the page."));

            
            #line default
            #line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n        <div class=\"mt-1\">\r\n            <span class=\"text-muted\">");
            
            #line 19 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                               Write(Localize("Page"));

            
            #line default
            #line hidden
#nullable disable

WriteLiteral(":</span>\r\n            <a class=\"text-decoration-none fw-semibold\"");
            // Link back to the page itself, built from three parts: base path, a slash and the
            // navigation path. For example, an empty base path and navigation "home" give /home.
            BeginWriteAttribute("href", "\r\n                   href=\"", 885, "\"", 968, 3);
            WriteAttributeValue("", 912, WikiConfiguration.BasePath, 912, 27, false);
            WriteAttributeValue("", 939, "/", 939, 1, true);
#nullable restore
#line 21 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
// PageNavigation is the path segment for the page; the same value starts every revision and
// compare link in the rows below.
WriteAttributeValue("", 940, sessionState.PageNavigation, 940, 28, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                ");
            
            #line 22 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
           // Page.Name is HTML-encoded by Write, so any markup in a page name is shown as text.
           Write(sessionState.Page.Name);

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n            </a>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");
            
            #line 28 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
 // Only a non-empty list draws the table and both pagers. With zero revisions, the else branch
 // shows a notice instead and no pager is drawn.
 if (Model.Revisions.Count > 0)
{

#line default
#line hidden
#nullable disable

WriteLiteral("    <div class=\"card shadow-sm\">\r\n        <div class=\"card-body pb-0\">\r\n            ");
            
            #line 31 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
       // Top pager, built from the current request query string and the page count, with mb-3 as
       // its spacing class. The bottom pager repeats this call with a null class.
       Write(TwPageSelectorGenerator.Generate(Context.Request.QueryString, Model.PaginationPageCount, "mb-3", Localizer));

            
            #line default
            #line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n\r\n        <div class=\"table-responsive\">\r\n            <table class=\"table table-striped table-hover align-middle mb-0\">\r\n                <thead class=\"table-light\">\r\n                    <tr>\r\n                        <th scope=\"col\" class=\"text-nowrap\">\r\n                            <a class=\"link-body-emphasis text-decoration-none\"");
            // Each sortable header links to "?" followed by the text OrderHelper returns for that
            // column and the session state. Because the href starts with "?", clicking requests
            // this same path with new query text.
            BeginWriteAttribute("href", "\r\n                                   href=\"", 1666, "\"", 1771, 2);
            WriteAttributeValue("", 1709, "?", 1709, 1, true);
#nullable restore
#line 38 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
// Only the column name passed to OrderHelper differs between the three sortable headers; keep it
// matched to the column the header labels.
WriteAttributeValue("", 1710, TwQueryStringConverter.OrderHelper(sessionState, "Revision", ""), 1710, 61, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
            
            #line 39 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                           Write(Localize("Revision"));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n                            </a>\r\n                        </th>\r\n                        <th scope=\"col\">\r\n                            <a class=\"link-body-emphasis text-decoration-none\"");
            BeginWriteAttribute("href", "\r\n                                   href=\"", 2015, "\"", 2122, 2);
            WriteAttributeValue("", 2058, "?", 2058, 1, true);
#nullable restore
#line 44 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
WriteAttributeValue("", 2059, TwQueryStringConverter.OrderHelper(sessionState, "ModifiedBy", ""), 2059, 63, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
            
            #line 45 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                           Write(Localize("Modified By"));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n                            </a>\r\n                        </th>\r\n                        <th scope=\"col\" class=\"text-nowrap\">\r\n                            <a class=\"link-body-emphasis text-decoration-none\"");
            BeginWriteAttribute("href", "\r\n                                   href=\"", 2389, "\"", 2498, 2);
            WriteAttributeValue("", 2432, "?", 2432, 1, true);
#nullable restore
#line 50 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
WriteAttributeValue("", 2433, TwQueryStringConverter.OrderHelper(sessionState, "ModifiedDate", ""), 2433, 65, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
            
            #line 51 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                           Write(Localize("Modified Date"));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n                            </a>\r\n                        </th>\r\n\r\n");
            
            #line 55 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                         // The summary header uses the same flag as the summary cell in each row.
                         // Both checks must agree, or the row cells shift under the wrong headers.
                         if (WikiConfiguration.ShowChangeSummaryWhenEditing)
                        {

#line default
#line hidden
#nullable disable

WriteLiteral("                            <th scope=\"col\">\r\n                                ");
            
            #line 58 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                           Write(Localize("Summary"));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n                            </th>\r\n");
            
            #line 60 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                        }

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                        <th scope=\"col\">\r\n                            ");
            
            #line 63 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                       // The Analysis column has no sort link and is always present, whatever the
                       // summary flag.
                       Write(Localize("Analysis"));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n                        </th>\r\n                    </tr>\r\n                </thead>\r\n\r\n                <tbody>\r\n");
            
            #line 69 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                     // One table row for each revision, in the order Model.Revisions yields them.
                     // This view neither sorts nor filters the list itself.
                     foreach (var revision in Model.Revisions)
                    {

#line default
#line hidden
#nullable disable

WriteLiteral("                        <tr>\r\n                            <td class=\"text-nowrap\">\r\n                                <a class=\"text-decoration-none fw-semibold\"");
            // Revision link built from five parts: base path, slash, navigation path, slash and
            // revision number. For example, navigation "home" and revision 4 under an empty base
            // path give /home/4.
            BeginWriteAttribute("href", "\r\n                                       href=\"", 3341, "\"", 3456, 5);
            WriteAttributeValue("", 3388, WikiConfiguration.BasePath, 3388, 27, false);
            WriteAttributeValue("", 3415, "/", 3415, 1, true);
#nullable restore
#line 74 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
WriteAttributeValue("", 3416, sessionState.PageNavigation, 3416, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3444, "/", 3444, 1, true);
#nullable restore
#line 74 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
WriteAttributeValue("", 3445, revision.Revision, 3445, 11, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The revision opens in a new tab, and rel="noopener" stops that tab from reaching
            // this window through window.opener.
            WriteLiteral("\r\n                                       target=\"_blank\"\r\n                                       rel=\"noopener\">\r\n                                    ");
            
            #line 77 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                               // The lambda captures the loop variable, so DisplayTextFor shows
                               // that revision's value as text; its parameter x is not used.
                               Write(Html.DisplayTextFor(x => revision.Revision));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n                                </a>\r\n                            </td>\r\n\r\n                            <td>\r\n                                <a class=\"text-decoration-none\"");
            // Profile link built from four parts: base path, /Profile/, the user name and /Public.
            // For example, user "editor1" under an empty base path gives /Profile/editor1/Public.
            BeginWriteAttribute("href", "\r\n                                       href=\"", 3818, "\"", 3929, 4);
            WriteAttributeValue("", 3865, WikiConfiguration.BasePath, 3865, 27, false);
            WriteAttributeValue("", 3892, "/Profile/", 3892, 9, true);
#nullable restore
#line 82 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
// The user name is HTML-encoded but not URL-encoded, so a name containing a slash or space goes
// into the path as it is.
WriteAttributeValue("", 3901, revision.ModifiedByUserName, 3901, 21, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3922, "/Public", 3922, 7, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                    ");
            
            #line 83 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                               Write(Html.DisplayTextFor(x => revision.ModifiedByUserName));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n                                </a>\r\n                            </td>\r\n\r\n                            <td class=\"text-nowrap text-muted\">\r\n                                ");
            
            #line 88 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                           // DisplayTextFor writes the date as text in the current culture.
                           Write(Html.DisplayTextFor(x => revision.ModifiedDate));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n                            </td>\r\n\r\n");
            
            #line 91 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                             // Per-row counterpart of the header check above, so a hidden summary
                             // column drops both the header and every summary cell.
                             if (WikiConfiguration.ShowChangeSummaryWhenEditing)
                            {

#line default
#line hidden
#nullable disable

WriteLiteral("                                <td>\r\n                                    <a class=\"text-decoration-none\"");
            // Summary cell links to the compare view for this revision: base path, slash,
            // navigation path, /Compare/ and the revision number, for example /home/Compare/4.
            BeginWriteAttribute("href", "\r\n                                           href=\"", 4488, "\"", 4615, 5);
            WriteAttributeValue("", 4539, WikiConfiguration.BasePath, 4539, 27, false);
            WriteAttributeValue("", 4566, "/", 4566, 1, true);
#nullable restore
#line 94 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
WriteAttributeValue("", 4567, sessionState.PageNavigation, 4567, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 4595, "/Compare/", 4595, 9, true);
#nullable restore
#line 94 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
WriteAttributeValue("", 4604, revision.Revision, 4604, 11, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                        <div class=\"ellipsis200\">\r\n                                            ");
            
            #line 96 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                                       // The change summary is written through DisplayTextFor,
                                       // which gives text rather than markup.
                                       Write(Html.DisplayTextFor(x => revision.ChangeSummary));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n                                        </div>\r\n                                    </a>\r\n                                </td>\r\n");
            
            #line 100 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                            }

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n                            <td>\r\n                                <a class=\"text-decoration-none\"");
            // Same compare target as the summary cell, so the comparison is still reachable from
            // the Analysis column when the summary column is hidden.
            BeginWriteAttribute("href", "\r\n                                       href=\"", 5033, "\"", 5156, 5);
            WriteAttributeValue("", 5080, WikiConfiguration.BasePath, 5080, 27, false);
            WriteAttributeValue("", 5107, "/", 5107, 1, true);
#nullable restore
#line 104 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
WriteAttributeValue("", 5108, sessionState.PageNavigation, 5108, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 5136, "/Compare/", 5136, 9, true);
#nullable restore
#line 104 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
WriteAttributeValue("", 5145, revision.Revision, 5145, 11, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                    ");
            
            #line 105 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                               // Analysis text is written in every row, independent of
                               // ShowChangeSummaryWhenEditing.
                               Write(Html.DisplayTextFor(x => revision.ChangeAnalysis));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n                                </a>\r\n                            </td>\r\n                        </tr>\r\n");
            
            #line 108 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
                    }

#line default
#line hidden
#nullable disable

WriteLiteral("                </tbody>\r\n            </table>\r\n        </div>\r\n\r\n        <div class=\"card-body pt-3\">\r\n            ");
            
            #line 116 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
       // Bottom pager with the same query string and page count as the top one but no extra CSS
       // class, so the two stay in step.
       Write(TwPageSelectorGenerator.Generate(Context.Request.QueryString, Model.PaginationPageCount, null, Localizer));

            
            #line default
            #line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
            
            #line 119 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
}
else
{

#line default
#line hidden
#nullable disable

// Notice for an empty revision list. The header above has already been written, so the link back
// to the page stays visible.
WriteLiteral("    <div class=\"card shadow-sm\">\r\n        <div class=\"card-body text-muted\">\r\n            <i class=\"bi bi-clock-history me-2\"></i>\r\n            ");
            
            #line 123 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
       Write(Localize("The selected page does not have any revisions."));

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
            
            #line 126 "C:\TightWiki\TightWiki\Views\Page\Revisions.cshtml"
}

#line default
#line hidden
#nullable disable

        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected after the page object is created and before ExecuteAsync runs.
        /// WikiConfiguration supplies the base path for every link and the summary-column flag, and
        /// default! only satisfies nullability until injection.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; } = default!;
        /// <summary>
        /// Passed to TwPageSelectorGenerator for both pagers; the page's own labels use the static
        /// Localize instead.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.Interfaces.ITwSharedLocalizationText Localizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Typed to RevisionsViewModel, which is what lets the rows call DisplayTextFor with
        /// lambdas.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<TightWiki.ViewModels.Page.RevisionsViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
