/*
 * Renders the revision history of the page held in the session state. It shows a heading that
 * links back to the page, then either a paginated, sortable table of the model's revisions or a
 * short notice when the list is empty. Every page, profile and compare link starts with the
 * configured base path, and page links add the session's page navigation string. Sort links get
 * their query string from TwQueryStringConverter.OrderHelper, and TwPageSelectorGenerator builds
 * the pager from the current request's query string. An optional Summary column appears only when
 * ShowChangeSummaryWhenEditing is on; the header and each row test that flag separately, which
 * keeps their cell counts equal.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::TightWiki;
    using global::TightWiki.Plugin;
    using global::TightWiki.Plugin.Interfaces;
    using global::TightWiki.Plugin.Library;
    using global::TightWiki.Plugin.Models;
    using global::TightWiki.ViewModels.Page;
    
    #line default
    #line hidden
    /// <summary>
    /// The Identifier metadata is the application-relative view path this class answers to.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Page/Revisions.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Page_Revisions : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<TightWiki.ViewModels.Page.RevisionsViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page top to bottom into the page output without awaiting anything. The
        /// session state read at the start feeds the heading link, every sort link and every row
        /// link.
        /// </summary>
        public override async Task ExecuteAsync()
        {
WriteLiteral("\r\n");
WriteLiteral("\r\n");

#line 3 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
  
    Layout = "_Layout";



    // The as cast turns both a missing entry and a value of another type into null, and the ??
    // throw stops rendering. Later lines dereference sessionState.Page and
    // sessionState.PageNavigation without further checks.
    var sessionState = ViewData["SessionState"] as TwSessionState ?? throw new Exception("Wiki State Context cannot be null.");

#line default
#line hidden
WriteLiteral(@"
<div class=""d-flex justify-content-between align-items-start flex-wrap gap-2 mb-3"">
    <div>
        <h3 class=""mb-1"">
            ");

#line 13 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
       Write(Localizer["Page Revisions"]);

#line default
#line hidden
WriteLiteral(@"
        </h3>
        <div class=""text-muted"">
            ");

#line 16 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
       Write(Localizer["All changes that have been made to the page."]);

#line default
#line hidden
WriteLiteral(@"
        </div>
        <div class=""mt-1"">
            <span class=""text-muted"">");

#line 19 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                               Write(Localizer["Page"]);

#line default
#line hidden
WriteLiteral(":</span>\r\n            <a class=\"text-decoration-none fw-semibold\"");
// Three pieces are joined: base path, "/" and page navigation. With base path "/wiki" and
// navigation "home" the link is /wiki/home, and its text is the page's name.
BeginWriteAttribute("href", "\r\n                   href=\"", 888, "\"", 971, 3);
WriteAttributeValue("", 915, 
#nullable restore
#line 20 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                            WikiConfiguration.BasePath

#line default
#line hidden
#nullable disable
, 915, 27, false);
WriteAttributeValue("", 942, "/", 942, 1, true);
WriteAttributeValue("", 943, 
#nullable restore
#line 20 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                                            sessionState.PageNavigation

#line default
#line hidden
#nullable disable
, 943, 28, false);
EndWriteAttribute();
WriteLiteral(">\r\n                ");

#line 21 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
           // Write HTML-encodes the page name, so markup characters in it show as text.
           Write(sessionState.Page.Name);

#line default
#line hidden
WriteLiteral("\r\n            </a>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

#line 27 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
 // A positive count selects the table branch. Zero revisions fall to the else branch, which shows
 // a notice and no pager. Count is read directly, so Revisions has to be non-null here.
 if (Model.Revisions.Count > 0)
{

#line default
#line hidden
WriteLiteral("    <div class=\"card shadow-sm\">\r\n        <div class=\"card-body pb-0\">\r\n            " +
"");

#line 29 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
       // The pager gets the current request's query string and the model's PaginationPageCount.
       // The same call is repeated after the table, with null in place of "mb-3".
       Write(TwPageSelectorGenerator.Generate(this.Context.Request.QueryString, Model.PaginationPageCount, "mb-3", Localizer));

#line default
#line hidden
WriteLiteral(@"
        </div>

        <div class=""table-responsive"">
            <table class=""table table-striped table-hover align-middle mb-0"">
                <thead class=""table-light"">
                    <tr>
                        <th scope=""col"" class=""text-nowrap"">
                            <a class=""link-dark text-decoration-none""");
// The href is "?" followed by OrderHelper's result for the column key "Revision". Since a link
// made only of a query string resolves against the current path, clicking re-requests this same
// page with new query parameters.
BeginWriteAttribute("href", "\r\n                                   href=\"", 1660, "\"", 1765, 2);
WriteAttributeValue("", 1703, "?", 1703, 1, true);
WriteAttributeValue("", 1704, 
#nullable restore
#line 37 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                            TwQueryStringConverter.OrderHelper(sessionState, "Revision")

#line default
#line hidden
#nullable disable
, 1704, 61, false);
EndWriteAttribute();
WriteLiteral(">\r\n                                ");

#line 38 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                           Write(Localizer["Revision"]);

#line default
#line hidden
WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"">
                            <a class=""link-dark text-decoration-none""");
// Same pattern as the Revision header, with the column key "ModifiedBy". The keys are plain
// strings, so a misspelling still builds.
BeginWriteAttribute("href", "\r\n                                   href=\"", 2001, "\"", 2108, 2);
WriteAttributeValue("", 2044, "?", 2044, 1, true);
WriteAttributeValue("", 2045, 
#nullable restore
#line 42 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                            TwQueryStringConverter.OrderHelper(sessionState, "ModifiedBy")

#line default
#line hidden
#nullable disable
, 2045, 63, false);
EndWriteAttribute();
WriteLiteral(">\r\n                                ");

#line 43 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                           Write(Localizer["Modified By"]);

#line default
#line hidden
WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"" class=""text-nowrap"">
                            <a class=""link-dark text-decoration-none""");
// Same pattern again, with the column key "ModifiedDate".
BeginWriteAttribute("href", "\r\n                                   href=\"", 2367, "\"", 2476, 2);
WriteAttributeValue("", 2410, "?", 2410, 1, true);
WriteAttributeValue("", 2411, 
#nullable restore
#line 47 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                            TwQueryStringConverter.OrderHelper(sessionState, "ModifiedDate")

#line default
#line hidden
#nullable disable
, 2411, 65, false);
EndWriteAttribute();
WriteLiteral(">\r\n                                ");

#line 48 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                           Write(Localizer["Modified Date"]);

#line default
#line hidden
WriteLiteral("\r\n                            </a>\r\n                        </th>\r\n\r\n");

#line 52 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                         // The summary header cell is written only when the flag is on. The row
                         // loop below checks the same flag, so headers and cells stay aligned.
                         if (WikiConfiguration.ShowChangeSummaryWhenEditing)
                        {

#line default
#line hidden
WriteLiteral("                            <th scope=\"col\">\r\n                                ");

#line 54 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                           Write(Localizer["Summary"]);

#line default
#line hidden
WriteLiteral("\r\n                            </th>\r\n");

#line 56 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                        }

#line default
#line hidden
WriteLiteral("\r\n                        <th scope=\"col\">\r\n                            ");

#line 59 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                       // The Analysis header is plain text. Only the first three columns get sort
                       // links.
                       Write(Localizer["Analysis"]);

#line default
#line hidden
WriteLiteral(@"
                        </th>
                    </tr>
                </thead>

                <tbody>
");

#line 65 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                     // Rows are written in the order Model.Revisions yields them. The sort links
                     // only change the query string of the next request.
                     foreach (var revision in Model.Revisions)
                    {

#line default
#line hidden
WriteLiteral("                        <tr>\r\n                            <td class=\"text-nowrap\">\r\n    " +
"                            <a class=\"text-decoration-none fw-semibold\"");
// Five pieces are joined: base path, "/", page navigation, "/" and revision number. With base path
// "/wiki", navigation "home" and revision 3, this gives /wiki/home/3. The link opens in a new tab,
// and rel="noopener" stops that tab from reaching this window through window.opener.
BeginWriteAttribute("href", "\r\n                                       href=\"", 3322, "\"", 3437, 5);
WriteAttributeValue("", 3369, 
#nullable restore
#line 71 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                WikiConfiguration.BasePath

#line default
#line hidden
#nullable disable
, 3369, 27, false);
WriteAttributeValue("", 3396, "/", 3396, 1, true);
WriteAttributeValue("", 3397, 
#nullable restore
#line 71 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                                              sessionState.PageNavigation

#line default
#line hidden
#nullable disable
, 3397, 28, false);
WriteAttributeValue("", 3425, "/", 3425, 1, true);
WriteAttributeValue("", 3426, 
#nullable restore
#line 71 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                                                                              revision.Revision

#line default
#line hidden
#nullable disable
, 3426, 11, false);
EndWriteAttribute();
WriteLiteral("\r\n                                       target=\"_blank\"\r\n                                " +
"       rel=\"noopener\">\r\n                                    ");

#line 73 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                               // DisplayTextFor is given a lambda over the loop variable, not over
                               // Model. It therefore produces this revision's value using the
                               // property's display metadata, and Write then HTML-encodes the
                               // result.
                               Write(Html.DisplayTextFor(x => revision.Revision));

#line default
#line hidden
WriteLiteral("\r\n                                </a>\r\n                            </td>\r\n\r\n  " +
"                          <td>\r\n                                <a class=\"text-decoration-none" +
"\"");
// Four pieces are joined: base path, "/Profile/", the modifying user's name and "/Public". For
// example, /wiki/Profile/admin/Public.
BeginWriteAttribute("href", "\r\n                                       href=\"", 3799, "\"", 3910, 4);
WriteAttributeValue("", 3846, 
#nullable restore
#line 79 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                WikiConfiguration.BasePath

#line default
#line hidden
#nullable disable
, 3846, 27, false);
WriteAttributeValue("", 3873, "/Profile/", 3873, 9, true);
WriteAttributeValue("", 3882, 
#nullable restore
#line 79 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                                               revision.ModifiedByUserName

#line default
#line hidden
#nullable disable
, 3882, 21, false);
WriteAttributeValue("", 3903, "/Public", 3903, 7, true);
EndWriteAttribute();
WriteLiteral(">\r\n                                    ");

#line 80 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                               Write(Html.DisplayTextFor(x => revision.ModifiedByUserName));

#line default
#line hidden
WriteLiteral(@"
                                </a>
                            </td>

                            <td class=""text-nowrap text-muted"">
                                ");

#line 85 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                           // The date text comes from DisplayTextFor, so its format follows the
                           // ModifiedDate property's display metadata.
                           Write(Html.DisplayTextFor(x => revision.ModifiedDate));

#line default
#line hidden
WriteLiteral("\r\n                            </td>\r\n\r\n");

#line 88 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                             // Must stay in step with the header check above. Otherwise rows would
                             // have one cell more or fewer than the header.
                             if (WikiConfiguration.ShowChangeSummaryWhenEditing)
                            {

#line default
#line hidden
WriteLiteral("                                <td>\r\n                                    <a class=" +
"\"text-decoration-none\"");
// Five pieces are joined: base path, "/", page navigation, "/Compare/" and revision number. For
// example, /wiki/home/Compare/3.
BeginWriteAttribute("href", "\r\n                                           href=\"", 4469, "\"", 4596, 5);
WriteAttributeValue("", 4520, 
#nullable restore
#line 91 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                    WikiConfiguration.BasePath

#line default
#line hidden
#nullable disable
, 4520, 27, false);
WriteAttributeValue("", 4547, "/", 4547, 1, true);
WriteAttributeValue("", 4548, 
#nullable restore
#line 91 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                                                  sessionState.PageNavigation

#line default
#line hidden
#nullable disable
, 4548, 28, false);
WriteAttributeValue("", 4576, "/Compare/", 4576, 9, true);
WriteAttributeValue("", 4585, 
#nullable restore
#line 91 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                                                                           revision.Revision

#line default
#line hidden
#nullable disable
, 4585, 11, false);
EndWriteAttribute();
WriteLiteral(">\r\n                                        <div class=\"ellipsis200\">\r\n                " +
"                            ");

#line 93 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                       Write(Html.DisplayTextFor(x => revision.ChangeSummary));

#line default
#line hidden
WriteLiteral("\r\n                                        </div>\r\n                                    </" +
"a>\r\n                                </td>\r\n");

#line 97 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                            }

#line default
#line hidden
WriteLiteral("\r\n                            <td>\r\n                                <a class=\"text-d" +
"ecoration-none\"");
// Builds the same compare address as the summary cell, so the comparison stays reachable even when
// the summary column is hidden.
BeginWriteAttribute("href", "\r\n                                       href=\"", 5014, "\"", 5137, 5);
WriteAttributeValue("", 5061, 
#nullable restore
#line 101 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                            WikiConfiguration.BasePath

#line default
#line hidden
#nullable disable
, 5061, 27, false);
WriteAttributeValue("", 5088, "/", 5088, 1, true);
WriteAttributeValue("", 5089, 
#nullable restore
#line 101 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                                              sessionState.PageNavigation

#line default
#line hidden
#nullable disable
, 5089, 28, false);
WriteAttributeValue("", 5117, "/Compare/", 5117, 9, true);
WriteAttributeValue("", 5126, 
#nullable restore
#line 101 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                                                                                                                       revision.Revision

#line default
#line hidden
#nullable disable
, 5126, 11, false);
EndWriteAttribute();
WriteLiteral(">\r\n                                    ");

#line 102 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                               // Written through DisplayTextFor like the other cells, so it is
                               // HTML-encoded.
                               Write(Html.DisplayTextFor(x => revision.ChangeAnalysis));

#line default
#line hidden
WriteLiteral(@"
                                </a>
                            </td>
                        </tr>
");

#line 106 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
                    }

#line default
#line hidden
WriteLiteral(@"                </tbody>
            </table>
        </div>

        <div class=""card-body pt-3"">
            ");

#line 112 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
       // The second pager, below the table, differs from the top one only in passing null instead
       // of "mb-3".
       Write(TwPageSelectorGenerator.Generate(this.Context.Request.QueryString, Model.PaginationPageCount, null, Localizer));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n");

#line 114 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
}
else
{

#line default
#line hidden
// Shown only when the model holds no revisions. Neither the table nor a pager is written in that
// case.
WriteLiteral("    <div class=\"card shadow-sm\">\r\n        <div class=\"card-body text-muted\">\r\n      " +
"      <i class=\"bi bi-clock-history me-2\"></i>\r\n            ");

#line 119 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
       Write(Localizer["The selected page does not have any revisions."]);

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n");

#line 121 "Q:\Git\TightWiki\Views\Page\Revisions.cshtml"
}

#line default
#line hidden
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected on activation. Its BasePath begins every link on this page, and
        /// ShowChangeSummaryWhenEditing controls the summary column.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; } = default!;
        /// <summary>
        /// Shared text lookup used for the headings, the column titles, the empty notice and both
        /// pagers.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::TightWiki.Plugin.Interfaces.ITwSharedLocalizationText Localizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Typed to RevisionsViewModel; the row cells use it through DisplayTextFor.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<TightWiki.ViewModels.Page.RevisionsViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
