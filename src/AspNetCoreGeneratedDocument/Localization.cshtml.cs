/*
 * Renders the language picker. It first requires a session-state object in ViewData, then writes a
 * small stylesheet, a localized heading and one link per entry in Model.Languages. Each link
 * points to the SetLocalization route under the configured base path and carries the entry's
 * culture name and the return URL from ViewBag. The entry that matches the current culture gets
 * the active style and aria-current set to true. Headings use the statically imported Localize,
 * while each language's English name goes through the injected Localizer, so these are two
 * separate lookups. ExecuteAsync reads the injected WikiConfiguration and Localizer, so they must
 * be set before it runs.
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
    #line 1 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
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
    #line 1 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
    using static NTDLS.Localization.StaticLocalizer;

    #line default
    #line hidden
    #nullable disable

    #nullable restore
    #line 1 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
    using TightWiki.Plugin.Interfaces;

    #line default
    #line hidden
    #nullable disable

    #nullable restore
    #line 2 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
    using System.Globalization;

    #line default
    #line hidden
    #nullable disable

    #nullable restore
    #line 3 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
    using System.Linq;

    #line default
    #line hidden
    #nullable disable

    #nullable restore
    #line 4 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
    using System.Web;

    #line default
    #line hidden
    #nullable disable

    // View class bound to PageLocalizationViewModel, so Model is already typed and Model.Languages
    // is read without a cast.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Page/Localization.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Page_Localization : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<TightWiki.ViewModels.Page.PageLocalizationViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page, in document order, to the page output. The body has no awaits, so
        /// all the work, including the session check, runs before the returned task completes.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            
            #nullable restore
WriteLiteral("\r\n");
            
            #line 8 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
  
    // The output written below is placed inside _Layout, which is applied after this body has run.
    Layout = "_Layout";

    // Throws when ViewData holds no TwSessionState under "SessionState", whether the key is
    // missing, set to null or holds another type. The pattern match also gives the value the name
    // sessionState.
    if (ViewData["SessionState"] is not TwSessionState sessionState)
    {
        throw new Exception("Wiki State Context cannot be null.");
    }

#line default
#line hidden
#nullable disable

// Static styles for the language chips: .language-option is the link box, .active switches it to
// the primary colour with white text, and the three span classes set the sizes for the native
// name, the English name and the culture code.
WriteLiteral("\r\n<style>\r\n    .language-option {\r\n        display: inline-flex;\r\n        align-items: center;\r\n        gap: 0.5rem;\r\n        padding: 0.45rem 0.8rem;\r\n        border: 1px solid var(--bs-border-color);\r\n        border-radius: 0.5rem;\r\n        background-color: var(--bs-body-bg);\r\n        color: var(--bs-body-color);\r\n        text-decoration: none;\r\n        transition: background-color 0.15s ease, border-color 0.15s ease, color 0.15s ease;\r\n    }\r\n\r\n        .language-option:hover {\r\n            background-color: var(--bs-tertiary-bg);\r\n            text-decoration: none;\r\n            color: var(--bs-body-color);\r\n        }\r\n\r\n        .language-option.active {\r\n            background-color: var(--bs-primary);\r\n            border-color: var(--bs-primary);\r\n            color: #fff;\r\n        }\r\n\r\n    .language-native {\r\n        font-weight: 500;\r\n        line-height: 1;\r\n    }\r\n\r\n    .language-english {\r\n        font-size: 0.9rem;\r\n        opacity: 0.75;\r\n        line-height: 1;\r\n    }\r\n\r\n    .language-code {\r\n        font-size: 0.8rem;\r\n        opacity: 0.6;\r\n        line-height: 1;\r\n        text-transform: uppercase;\r\n    }\r\n</style>\r\n\r\n<div class=\"d-flex justify-content-between align-items-start flex-wrap gap-2 mb-3\">\r\n    <div>\r\n        <h3 class=\"mb-1\">\r\n            ");
            
            #line 80 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
       // Localize comes from the static import, so this heading is looked up without the injected
       // Localizer.
       Write(Localize("Languages"));

            
            #line default
            #line hidden
#nullable disable

WriteLiteral("\r\n        </h3>\r\n        <div class=\"text-muted\">\r\n            ");
            
            #line 83 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
       Write(Localize("Choose your preferred language for the interface."));

            
            #line default
            #line hidden
#nullable disable

WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"card shadow-sm\">\r\n    <div class=\"card-header\">\r\n        <span class=\"fw-semibold\">\r\n            <i class=\"bi bi-translate me-2\"></i>");
            
            #line 90 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
                                         Write(Localize("Available Languages"));

            
            #line default
            #line hidden
#nullable disable

WriteLiteral("\r\n        </span>\r\n    </div>\r\n\r\n    <div class=\"card-body\">\r\n        <div class=\"d-flex flex-wrap gap-2\">\r\n");
            
            #line 95 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
            
            #line hidden
#nullable disable

            
            #line 95 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
             // Walks Model.Languages by index. Count() is evaluated on every pass, and the indexer
             // must accept i, so Languages needs both a count and positional access. An empty list
             // leaves the card body with no links.
             for (var i = 0; i < Model.Languages.Count(); i++)
            {
                var language = Model.Languages[i];
                // Exact, case-sensitive comparison of the current culture name with the entry's
                // name. With a current culture of "de-DE", only an entry named "de-DE" becomes
                // active; "de" or "de-de" do not.
                var isActive = CultureInfo.CurrentCulture.Name == language.Name;

#line default
#line hidden
#nullable disable

WriteLiteral("                <a rel=\"nofollow\"");
            // The last argument (2) is the number of WriteAttributeValue calls that follow before
            // EndWriteAttribute. Adding or removing a value part means changing this count.
            BeginWriteAttribute("class", "\r\n                       class=\"", 2477, "\"", 2553, 2);
            WriteAttributeValue("", 2509, "language-option", 2509, 15, true);
#nullable restore
#line 99 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
// Second class part, written with a leading space. The result is class="language-option active"
// for the current language and "language-option " for the others.
WriteAttributeValue(" ", 2524, isActive ? "active" : "", 2525, 28, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The link is built from five parts: base path, fixed route text, culture name, the
            // returnUrl separator and the return URL. For example, base path "/wiki", culture
            // "fr-FR" and return URL "/Home" give
            // /wiki/Page/SetLocalization?culture=fr-FR&returnUrl=/Home.
            BeginWriteAttribute("href", "\r\n                       href=\"", 2554, "\"", 2685, 5);
            WriteAttributeValue("", 2585, WikiConfiguration.BasePath, 2585, 27, false);
            WriteAttributeValue("", 2612, "/Page/SetLocalization?culture=", 2612, 30, true);
#nullable restore
#line 100 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
// Non-literal parts are HTML-encoded by the page writer but not URL-encoded, so the culture name
// goes into the query string as it is.
WriteAttributeValue("", 2642, language.Name, 2642, 14, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2656, "&returnUrl=", 2656, 11, true);
#nullable restore
#line 100 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
// ViewBag.ReturnUrl is read dynamically. A null value writes nothing after returnUrl=.
WriteAttributeValue("", 2667, ViewBag.ReturnUrl, 2667, 18, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // Single-part attribute that is always written: true for the active language and false
            // for the others, so assistive tools can tell which entry is current.
            BeginWriteAttribute("aria-current", "\r\n                       aria-current=\"", 2686, "\"", 2756, 1);
#nullable restore
#line 101 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
WriteAttributeValue("", 2725, isActive ? "true" : "false", 2725, 31, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n\r\n                    <span class=\"language-native\">");
            
            #line 103 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
                                             // The native name is HTML-encoded by Write, so it is
                                             // shown as text.
                                             Write(language.NativeName);

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("</span>\r\n                    <span class=\"language-english\">");
            
            #line 104 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
                                              // The English name is the lookup key into the
                                              // injected Localizer, so the translated name appears
                                              // beside the native one.
                                              Write(Localizer[language.EnglishName]);

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("</span>\r\n                    <span class=\"language-code\">");
            
            #line 105 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
                                           // The code is written as it is; the .language-code
                                           // style only upper-cases it on screen, so "fr-fr"
                                           // displays as FR-FR.
                                           Write(language.Name);

            
            #line default
            #line hidden
#nullable disable
            WriteLiteral("</span>\r\n                </a>\r\n");
            
            #line 107 "C:\TightWiki\TightWiki\Views\Page\Localization.cshtml"
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("        </div>\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected after the page object is created and before ExecuteAsync runs. The default!
        /// initializer only satisfies nullability, so in a constructor these still read as null.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; } = default!;
        /// <summary>
        /// Supplies the indexer used above to translate each language's English name.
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
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<TightWiki.ViewModels.Page.PageLocalizationViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
