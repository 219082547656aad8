/*
 * Renders the details of one event log entry as a two-column table: id, severity with icon, date,
 * and then text, exception and stack trace rows that appear only when the values are non-empty.
 * ExecuteAsync first checks that session state is present in ViewData and throws if not, although
 * it does not use that state afterwards. Everything it shows comes from Model.LogEntry, which is
 * read without a null check, so the caller must supply it. The severity icon and color come from
 * the same case-insensitive mapping the list page uses. All values go through Write, so text,
 * exception messages and stack traces are HTML-encoded, not treated as markup.
 */
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Collections.Generic;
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
    #line 1 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
    using NTDLS.Localization;
    
    #line default
    #line hidden
    #nullable disable

    /// <summary>
    /// Razor page bound to EventLogEntryViewModel. It reads only the model's LogEntry member.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Admin/EventLogEntry.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Admin_EventLogEntry : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<TightWiki.ViewModels.Admin.EventLogEntryViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Has no await, so the page is written synchronously and in order, and the returned task
        /// is already complete.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");

  
    // Places the details card inside the shared "_Layout" page.
    Layout = "_Layout";
    // Only checks the type. The state is not kept, and a missing or wrong-typed value throws
    // before any table output.
    if (ViewData["SessionState"] is not TwSessionState)
    {
        throw new Exception("Wiki State Context cannot be null.");
    }

WriteLiteral("\r\n<h3>\r\n    ");
        Write(StaticLocalizer.Localize("Event Log Entry"));
        WriteLiteral("\r\n</h3>\r\n\r\n<div class=\"card shadow-sm\">\r\n    <div class=\"card-header fw-se" +
"mibold\">\r\n        ");
        Write(StaticLocalizer.Localize("Log Entry Details"));
        WriteLiteral("\r\n    </div>\r\n\r\n    <div class=\"table-responsive\">\r\n        <table class" +
"=\"table table-bordered table-striped mb-0 align-middle\">\r\n            <tbody>" +
"\r\n\r\n                <tr>\r\n                    <th class=\"w-25\">");
        Write(StaticLocalizer.Localize("Id"));
        WriteLiteral("</th>\r\n                    <td>");
#nullable restore
#line 25 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                   // First use of Model.LogEntry. A null LogEntry fails here with a
                   // NullReferenceException, after the heading has been written.
                   Write(Model.LogEntry.Id);

#line default
#line hidden
#nullable disable
        WriteLiteral("</td>\r\n                </tr>\r\n\r\n                <tr>\r\n                    <" +
"th>");
#nullable restore
#line 30 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                    Write(StaticLocalizer.Localize("Severity"));

#line default
#line hidden
#nullable disable
        WriteLiteral("</th>\r\n                    <td>\r\n");
#nullable restore
#line 32 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                         // A null severity becomes "" so the comparisons are safe. The label cell
                         // then shows nothing beside the default circle icon.
                         var sev = Model.LogEntry.Severity ?? "";

                        string iconClass = "bi-circle";
                        string colorClass = "text-secondary";

                        // Same mapping as the list page, so the icon matches the one in the list.
                        // "CRITICAL" gives bi-fire with text-dark, and an unknown value keeps
                        // bi-circle with text-secondary.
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
        WriteLiteral("\r\n                        <span>\r\n                            <i");
        // Gives the icon the classes "bi", the icon class, the color class and "me-1". For
        // Information that is "bi bi-info-circle-fill text-info me-1".
        BeginWriteAttribute("class", " class=\"", 2883, "\"", 2911, 4);
        WriteAttributeValue("", 2891, "bi", 2891, 2, true);
        WriteAttributeValue(" ", 2893, 
#nullable restore
#line 64 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
  iconClass

#line default
#line hidden
#nullable disable
        , 2894, 5, false);
        WriteAttributeValue(" ", 2899, 
#nullable restore
#line 64 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
             colorClass

#line default
#line hidden
#nullable disable
        , 2900, 6, false);
        WriteAttributeValue(" ", 2906, "me-1", 2907, 5, true);
        EndWriteAttribute();
        WriteLiteral("></i>\r\n                            ");
#nullable restore
#line 65 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                       // Shows the stored severity string as it is, neither localized nor
                       // case-normalized. "warning" is displayed in lower case even though it is
                       // styled as Warning.
                       Write(sev);

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n                        </span>\r\n                    </td>\r\n       " +
"         </tr>\r\n\r\n                <tr>\r\n                    <th>");
#nullable restore
#line 71 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                    Write(StaticLocalizer.Localize("Date/Time"));

#line default
#line hidden
#nullable disable
        WriteLiteral("</th>\r\n                    <td>");
#nullable restore
#line 72 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                   // Uses default string conversion, matching how the list page shows the same
                   // date.
                   Write(Model.LogEntry.CreatedDate);

#line default
#line hidden
#nullable disable
        WriteLiteral("</td>\r\n                </tr>\r\n\r\n");
#nullable restore
#line 75 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                // IsNullOrEmpty lets whitespace-only text still produce a row. The list page shows
                // "(No text)" for such entries.
                if (!string.IsNullOrEmpty(Model.LogEntry.Text))
                {

#line default
#line hidden
#nullable disable
        WriteLiteral("                    <tr>\r\n                        <th>");
#nullable restore
#line 77 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                        Write(StaticLocalizer.Localize("Text"));

#line default
#line hidden
#nullable disable
        WriteLiteral("</th>\r\n                        <td class=\"text-break\">");
#nullable restore
#line 78 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                                         Write(Model.LogEntry.Text);

#line default
#line hidden
#nullable disable
        WriteLiteral("</td>\r\n                    </tr>\r\n");
#nullable restore
#line 80 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                }

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n");
#nullable restore
#line 82 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                // The exception row is written only when there is exception text. text-danger
                // colors it, and text-break wraps long unbroken tokens so the table does not
                // overflow.
                if (!string.IsNullOrEmpty(Model.LogEntry.ExceptionText))
                {

#line default
#line hidden
#nullable disable
        WriteLiteral("                    <tr>\r\n                        <th>");
#nullable restore
#line 84 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                        Write(StaticLocalizer.Localize("Exception"));

#line default
#line hidden
#nullable disable
        WriteLiteral("</th>\r\n                        <td class=\"text-danger text-break\">\r\n         " +
"                   ");
#nullable restore
#line 86 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                       Write(Model.LogEntry.ExceptionText);

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n");
#nullable restore
#line 89 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                }

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n");
#nullable restore
#line 91 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                // The stack trace goes in a pre block with pre-wrap, so its line breaks are kept
                // while long lines wrap. The 300px max height with vertical scrolling keeps deep
                // traces from stretching the page.
                if (!string.IsNullOrEmpty(Model.LogEntry.StackTrace))
                {

#line default
#line hidden
#nullable disable
        WriteLiteral("                    <tr>\r\n                        <th>");
#nullable restore
#line 93 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                        Write(StaticLocalizer.Localize("Stack Trace"));

#line default
#line hidden
#nullable disable
        WriteLiteral("</th>\r\n                        <td>\r\n                           " +
" <pre class=\"mb-0 small bg-body-secondary p-2 rounded border\"\r\n                " +
"                 style=\"white-space: pre-wrap; max-height: 300px; overflow-y: " +
"auto;\">\r\n                                ");
#nullable restore
#line 96 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                           Write(Model.LogEntry.StackTrace);

#line default
#line hidden
#nullable disable
        WriteLiteral("\r\n                            </pre>\r\n                        </td>\r\n  " +
"                  </tr>\r\n");
#nullable restore
#line 100 "C:\ProgramData\TightWikiData\ThemePacks\Gemini-Edge\Views\Admin\EventLogEntry.cshtml"
                }

#line default
#line hidden
#nullable disable
        // Closes tbody, table, the responsive wrapper and the card, whichever optional rows were
        // written.
        WriteLiteral("\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n</div>\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the framework through property injection before ExecuteAsync runs. The default!
        /// initializer only silences nullable warnings.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; } = default!;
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
        /// Typed HTML helper for EventLogEntryViewModel, provided by the framework like the other
        /// injected properties.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<TightWiki.ViewModels.Admin.EventLogEntryViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
