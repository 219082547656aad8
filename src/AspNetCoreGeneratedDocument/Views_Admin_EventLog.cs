/*
 * Renders the admin event log page: a heading, a severity filter, a purge button and a paged table
 * of log entries, or a message when there are none. ExecuteAsync writes the page top to bottom,
 * mixing fixed markup with localized text and model values. The framework sets the injected
 * properties before ExecuteAsync runs: WikiConfiguration supplies BasePath for every URL and
 * script, and Html and Localizer build the dropdown and pagers. Session state must be in ViewData
 * before anything past the first newline is written, because the date sort link is built from it.
 * Filtering uses a path segment, while sorting and paging use the query string.
 */
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
    using TightWiki;
    using TightWiki.Plugin;
    using TightWiki.Plugin.Models;
    using TightWiki.Plugin.Interfaces;
    using TightWiki.Plugin.Library;
    using AspNetCoreGeneratedDocument;
    using Microsoft.AspNetCore.Authorization;
    #nullable disable
    #nullable restore
    #line 1 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
    using NTDLS.Localization;
    
    #line default
    #line hidden
    #nullable disable

    /// <summary>
    /// Razor page bound to EventLogViewModel. Its output depends on Severities and
    /// SelectedSeverityName for the filter, LogEntries for the rows, and PaginationPageCount for
    /// the pagers.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Admin/EventLog.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Admin_EventLog : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<TightWiki.ViewModels.Admin.EventLogViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Contains no await, so the whole page is written synchronously before the returned task
        /// completes. The disabled warning covers that.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");

  
    // Wraps this markup in the shared "_Layout" page, so only the content area is produced here.
    Layout = "_Layout";
    // Throws if ViewData has no TwSessionState or holds another type. The state is needed later
    // for the date column's sort link.
    var sessionState = ViewData["SessionState"] as TwSessionState ?? throw new Exception("Wiki State Context cannot be null.");

WriteLiteral("\r\n<div class=\"d-flex justify-content-between align-items-start flex-wrap gap-2 mb-3\">\r\n    <div>\r\n" +
"        <h3 class=\"mb-1\">\r\n            ");
        // Strings passed to Write are HTML-encoded, so localized text cannot inject markup.
        Write(StaticLocalizer.Localize("Event Log"));
        WriteLiteral("\r\n        </h3>\r\n        <div class=\"text-muted\">\r\n            ");
        Write(StaticLocalizer.Localize("Server and page event logs"));
        WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"border rounded-3 bg-body-tertiary p" +
"x-3 py-2 mb-3\">\r\n    <div class=\"d-flex flex-column flex-md-row align-items-m" +
"d-center gap-2\">\r\n        <div class=\"d-flex align-items-center gap-2 flex-gr" +
"ow-1\">\r\n            <label for=\"severityDropdown\" class=\"fw-semibold text-nowra" +
"p mb-0\">\r\n                <i class=\"bi bi-funnel me-1\"></i>");
        Write(StaticLocalizer.Localize("Filter"));
        WriteLiteral("\r\n            </label>\r\n\r\n            ");
        // Binds to SelectedSeverityName and uses each severity's Name as both option value and
        // text, so the current filter shows as selected. The localized placeholder option has an
        // empty value, which the script below treats as no filter. The id must stay
        // "severityDropdown" because the script finds the element by that id.
        Write(
#nullable restore
Html.DropDownListFor(m => m.SelectedSeverityName, new SelectList(Model.Severities, "Name", "Name", Model.SelectedSeverityName), StaticLocalizer.Localize("Select a severity"), new { @class = "form-select", id = "severityDropdown" })

#line default
#line hidden
#nullable disable
        );
        // Changing the filter navigates instead of posting. A chosen severity becomes a
        // URL-encoded path segment, so "Warning" gives BasePath + /Admin/EventLog/Warning, and the
        // placeholder goes back to the unfiltered BasePath + /Admin/EventLog. The current query string,
        // including page and sort order, is not carried over.
        WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n<script>\r\n    document.getElementById(\"severityDro" +
"pdown\")?.addEventListener(\"change\", function () {\r\n        const value = this." +
"value;\r\n        const basePath = \"");
        // Puts the site's base path into the script's string literal, so navigation keeps any path
        // prefix the wiki is hosted under.
        Write(WikiConfiguration.BasePath);
        WriteLiteral("\";\r\n\r\n        if (value) {\r\n            window.location.href = `${basePath}/Admin/" +
"EventLog/${encodeURIComponent(value)}`;\r\n        } else {\r\n            window.l" +
"ocation.href = `${basePath}/Admin/EventLog`;\r\n        }\r\n    });\r\n</script>\r\n\r\n<div class" +
"=\"card shadow-sm\">\r\n    <div class=\"card-header d-flex justify-content-betwee" +
"n align-items-center flex-wrap gap-2\">\r\n        <span class=\"fw-semibold\">\r\n   " +
"         <i class=\"bi bi-journal-text me-2\"></i>");
        Write(StaticLocalizer.Localize("Log Entries"));
        WriteLiteral("\r\n        </span>\r\n\r\n        ");
        // Builds a confirm-before-submit button aimed at the "/Admin/PurgeEventLog" route under
        // BasePath, and passes the current request path as well. The localized confirmation text
        // warns that the purge cannot be undone.
        Write(
#nullable restore
TwConfirmActionHelper.GenerateWarnButton(WikiConfiguration.BasePath, StaticLocalizer.Localize("This will permanently purge all event logs. Continue?"), StaticLocalizer.Localize("Purge Event Log"), "/Admin/PurgeEventLog", Context.Request.Path.Value)

#line default
#line hidden
#nullable disable
        );
        WriteLiteral("\r\n    </div>\r\n\r\n");
#nullable restore
#line 58 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
     // With zero entries, neither pager nor table is written, only the empty message inside the
     // same card.
     if (Model.LogEntries.Count > 0)
    {

#line default
#line hidden
#nullable disable
        WriteLiteral("        <div class=\"card-body pb-0\">\r\n            ");
#nullable restore
#line 61 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
       // Gives the pager the current query string, so existing parameters such as sort order reach
       // the generator. "mb-3" adds spacing under the top pager, and the bottom pager passes null
       // instead.
       Write(TwPageSelectorGenerator.Generate(Context.Request.QueryString, Model.PaginationPageCount, "mb-3", Localizer));

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n        </div>\r\n");
        WriteLiteral("        <div class=\"table-responsive\">\r\n            <table class=\"table table-striped table-hover align-middle mb-0\">\r\n               " +
" <thead class=\"table-light\">\r\n                    <tr>\r\n                        <t" +
"h scope=\"col\" style=\"width: 1%;\">");
#nullable restore
#line 67 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
                                                       Write(StaticLocalizer.Localize("Severity"));

#line default
#line hidden
#nullable disable
        WriteLiteral("</th>\r\n                        <th scope=\"col\">");
#nullable restore
#line 68 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
                                   Write(StaticLocalizer.Localize("Text"));

#line default
#line hidden
#nullable disable
        WriteLiteral("</th>\r\n                        <th scope=\"col\" class=\"text-nowrap\" style=\"widt" +
"h: 1%;\">\r\n                            <a class=\"link-body-emphasis text-decorati" +
"on-none\"");
        // The href is "?" followed by whatever OrderHelper returns for "CreatedDate". A query-only
        // URL resolves against the current path, so a severity segment such as
        // /Admin/EventLog/Error survives a change of sort.
        BeginWriteAttribute("href", "\r\n                                   href=\"", 3114, "\"", 3222, 2);
        WriteAttributeValue("", 3157, "?", 3157, 1, true);
#nullable restore
#line 71 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
WriteAttributeValue("", 3158, TwQueryStringConverter.OrderHelper(sessionState, "CreatedDate"), 3158, 64, false);

#line default
#line hidden
#nullable disable
        EndWriteAttribute();
        WriteLiteral(">\r\n                                ");
#nullable restore
#line 72 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
                             Write(StaticLocalizer.Localize("Date/Time"));

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n                            </a>\r\n                        </th>\r\n       " +
"             </tr>\r\n                </thead>\r\n                <tbody>\r\n");
#nullable restore
#line 78 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
                     // One table row per entry. The severity picks an icon and a color class,
                     // which are used only in the first cell.
                     foreach (var entry in Model.LogEntries)
                    {
                        // A null severity becomes "" so the Equals calls below cannot throw. An
                        // empty value matches no branch and keeps the default circle in
                        // text-secondary.
                        var sev = entry.Severity ?? "";

                        string iconClass = "bi-circle";
                        string colorClass = "text-secondary";

                        // Matching ignores case, so "warning" and "WARNING" both give the triangle
                        // icon in text-warning. Trace, Debug and None share the terminal icon. Any
                        // unlisted value, such as "Notice", keeps the defaults. The entry detail
                        // page has the same mapping, so change both together.
                        if (sev.Equals("Trace", StringComparison.OrdinalIgnoreCase) ||
                            sev.Equals("Debug", StringComparison.OrdinalIgnoreCase) ||
                            sev.Equals("None", StringComparison.OrdinalIgnoreCase))
                        {
                            iconClass = "bi-terminal";
                            colorClass = "text-secondary";
                        }
                        else if (sev.Equals("Information", StringComparison.OrdinalIgnoreCase))
                        {
                            iconClass = "bi-info-circle-fill";
                            colorClass = "text-info";
                        }
                        else if (sev.Equals("Warning", StringComparison.OrdinalIgnoreCase))
                        {
                            iconClass = "bi-exclamation-triangle-fill";
                            colorClass = "text-warning";
                        }
                        else if (sev.Equals("Error", StringComparison.OrdinalIgnoreCase))
                        {
                            iconClass = "bi-x-circle-fill";
                            colorClass = "text-danger";
                        }
                        else if (sev.Equals("Critical", StringComparison.OrdinalIgnoreCase))
                        {
                            iconClass = "bi-fire";
                            colorClass = "text-dark";
                        }

#line default
#line hidden
#nullable disable
        WriteLiteral("                        <tr>\r\n                            <td class" +
"=\"text-nowrap text-center\">\r\n                                <i");
        // The class attribute is made of four space-separated parts. For Error it renders as "bi
        // bi-x-circle-fill text-danger me-1".
        BeginWriteAttribute("class", " class=\"", 5295, "\"", 5323, 4);
        WriteAttributeValue("", 5303, "bi", 5303, 2, true);
        WriteAttributeValue(" ", 5305, 
#nullable restore
#line 110 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
        iconClass

#line default
#line hidden
#nullable disable
        , 5306, 5, false);
        WriteAttributeValue(" ", 5311, 
#nullable restore
#line 110 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
                    colorClass

#line default
#line hidden
#nullable disable
        , 5312, 6, false);
        WriteAttributeValue(" ", 5318, "me-1", 5319, 5, true);
        EndWriteAttribute();
        WriteLiteral("></i>\r\n                            </td>\r\n\r\n                       " +
"     <td>\r\n                                <a class=\"text-decoration-none\"");
        // Links each row to BasePath + "/Admin/EventLogEntry/" + Id. An entry with Id 42 links to
        // BasePath/Admin/EventLogEntry/42.
        BeginWriteAttribute("href", "\r\n                                       href=\"", 5465, "\"", 5566, 3);
#nullable restore
#line 116 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
WriteAttributeValue("", 5512, WikiConfiguration.BasePath, 5512, 27, false);

#line default
#line hidden
#nullable disable
        WriteAttributeValue("", 5539, "/Admin/EventLogEntry/", 5539, 21, true);
#nullable restore
#line 116 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
WriteAttributeValue("", 5560, entry.Id, 5560, 6, false);

#line default
#line hidden
#nullable disable
        EndWriteAttribute();
        WriteLiteral(">\r\n                                    ");
#nullable restore
#line 117 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
                               // Text that is null, empty or only whitespace is replaced by a
                               // localized "(No text)", so the link always has visible, clickable
                               // content.
                               Write(string.IsNullOrWhiteSpace(entry.Text) ? StaticLocalizer.Localize("(No text)") : entry.Text);

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n                                </a>\r\n                            " +
"</td>\r\n\r\n                            <td class=\"text-nowrap text-muted\">\r\n      " +
"                          ");
#nullable restore
#line 123 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
                           // CreatedDate is written through its default string conversion, so its
                           // format follows the server's culture settings.
                           Write(entry.CreatedDate);

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n                            </td>\r\n                        </tr>\r\n");
#nullable restore
#line 126 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
                    }

#line default
#line hidden
#nullable disable
        WriteLiteral("                </tbody>\r\n            </table>\r\n        </div>\r\n");
        WriteLiteral("        <div class=\"card-body pt-3\">\r\n            ");
#nullable restore
#line 131 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
       // Bottom pager, built from the same query string and page count as the top one, so both
       // stay in step.
       Write(TwPageSelectorGenerator.Generate(Context.Request.QueryString, Model.PaginationPageCount, null, Localizer));

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n        </div>\r\n");
#nullable restore
#line 133 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
    }
    else
    {

#line default
#line hidden
#nullable disable
        // Empty-log branch, shown in place of both pagers and the table.
        WriteLiteral("        <div class=\"card-body\">\r\n            <div class=\"text-muted\">\r\n   " +
"             <i class=\"bi bi-inbox me-2\"></i>");
#nullable restore
#line 137 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
                                           Write(StaticLocalizer.Localize("The event log is empty."));

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n            </div>\r\n        </div>\r\n");
#nullable restore
#line 140 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLog.cshtml"
    }

#line default
#line hidden
#nullable disable
// Closes the card div opened before the branch, which both branches share.
WriteLiteral("</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected by the framework before ExecuteAsync runs. The default! initializer only
        /// silences nullable warnings and is replaced at activation.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; } = default!;
        /// <summary>
        /// Shared localization text handed to both page selector calls. Fixed labels go through
        /// StaticLocalizer instead.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.Interfaces.ITwSharedLocalizationText Localizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Typed HTML helper for EventLogViewModel, used here to build the severity dropdown from a
        /// lambda over the model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<TightWiki.ViewModels.Admin.EventLogViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
