/*
 * Renders a language picker. It first requires a session state object in ViewData, then writes a
 * small stylesheet, a localized heading and a card with one link for each entry in the model's
 * language list. Each link points at the SetLocalization endpoint under the configured base path,
 * carrying the language's culture name and the return URL from ViewBag. A link is marked active
 * when that culture name equals the current culture's name. The view engine fills the injected
 * Localizer and configuration properties before ExecuteAsync runs, and the page reads both
 * throughout.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Globalization;
    using System.Linq;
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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Page/Localization.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Page_Localization : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<TightWiki.ViewModels.Page.PageLocalizationViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in one pass into the page output. Nothing is awaited, which is why
        /// warning 1998 is suppressed around it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
WriteLiteral("\r\n");

#line 15 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
  
    Layout = "_Layout";

    // The pattern match fails both when the entry is missing and when it holds some other type.
    // Either way rendering stops with an exception before the stylesheet or any link is written.
    if (ViewData["SessionState"] is not TwSessionState sessionState)
    {
        throw new Exception("Wiki State Context cannot be null.");
    }

#line default
#line hidden
// The .language-option.active rule gives the current language its filled look. The loop below adds
// the active class link by link.
WriteLiteral(@"
<style>
    .language-option {
        display: inline-flex;
        align-items: center;
        gap: 0.5rem;
        padding: 0.45rem 0.8rem;
        border: 1px solid var(--bs-border-color);
        border-radius: 0.5rem;
        background-color: var(--bs-body-bg);
        color: var(--bs-body-color);
        text-decoration: none;
        transition: background-color 0.15s ease, border-color 0.15s ease, color 0.15s ease;
    }

        .language-option:hover {
            background-color: var(--bs-tertiary-bg);
            text-decoration: none;
            color: var(--bs-body-color);
        }

        .language-option.active {
            background-color: var(--bs-primary);
            border-color: var(--bs-primary);
            color: #fff;
        }

    .language-native {
        font-weight: 500;
        line-height: 1;
    }

    .language-english {
        font-size: 0.9rem;
        opacity: 0.75;
        line-height: 1;
    }

    .language-code {
        font-size: 0.8rem;
        opacity: 0.6;
        line-height: 1;
        text-transform: uppercase;
    }
</style>

<div class=""d-flex justify-content-between align-items-start flex-wrap gap-2 mb-3"">
    <div>
        <h3 class=""mb-1"">
            ");

#line 72 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
       // Write HTML-encodes the localized text before it reaches the output.
       Write(Localizer["Languages"]);

#line default
#line hidden
WriteLiteral(@"
        </h3>
        <div class=""text-muted"">
            ");

#line 75 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
       Write(Localizer["Choose your preferred language for the interface."]);

#line default
#line hidden
WriteLiteral(@"
        </div>
    </div>
</div>

<div class=""card shadow-sm"">
    <div class=""card-header"">
        <span class=""fw-semibold"">
            <i class=""bi bi-translate me-2""></i>");

#line 82 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
                                           Write(Localizer["Available Languages"]);

#line default
#line hidden
WriteLiteral("\r\n        </span>\r\n    </div>\r\n\r\n    <div class=\"card-body\">\r\n        <div class=\"d-flex flex-wrap gap-2\">\r\n");

#line 87 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
             // Count() is evaluated on every loop check, and Model.Languages is read by index, so
             // the list must support an indexer. With an empty list no link is written and the
             // card body stays empty.
             for (var i = 0; i < Model.Languages.Count(); i++)
            {
                var language = Model.Languages[i];
                // Plain string equality, so it is exact and case-sensitive. For example, with the
                // current culture "fr-FR", a language named "fr-FR" is active but one named "fr"
                // is not.
                var isActive = CultureInfo.CurrentCulture.Name == language.Name;

#line default
#line hidden
WriteLiteral("                <a rel=\"nofollow\"");
// The last argument, 2, is the number of WriteAttributeValue calls that follow before
// EndWriteAttribute: the literal class and the conditional one.
BeginWriteAttribute("class", "\r\n                       class=\"", 2480, "\"", 2556, 2);
WriteAttributeValue("", 2512, "language-option", 2512, 15, true);
// The space prefix separates the two classes, giving class="language-option active" for the
// current culture.
WriteAttributeValue(" ", 2527, 
#nullable restore
#line 91 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
                                                              (isActive ? "active" : "")

#line default
#line hidden
#nullable disable
, 2528, 28, false);
EndWriteAttribute();
// Five pieces are joined: base path, route and query name, culture name, "&returnUrl=", then the
// return URL. With base path "/wiki", culture "de-DE" and return URL "/Home", the href becomes
// /wiki/Page/SetLocalization?culture=de-DE&returnUrl=/Home.
BeginWriteAttribute("href", "\r\n                       href=\"", 2557, "\"", 2688, 5);
WriteAttributeValue("", 2588, 
#nullable restore
#line 92 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
                                                    WikiConfiguration.BasePath

#line default
#line hidden
#nullable disable
, 2588, 27, false);
WriteAttributeValue("", 2615, "/Page/SetLocalization?culture=", 2615, 30, true);
WriteAttributeValue("", 2645, 
#nullable restore
#line 92 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
                                                                                              language.Name

#line default
#line hidden
#nullable disable
, 2645, 14, false);
WriteAttributeValue("", 2659, "&returnUrl=", 2659, 11, true);
// ViewBag is dynamic, so a missing ReturnUrl entry evaluates to null at run time rather than
// failing to build.
WriteAttributeValue("", 2670, 
#nullable restore
#line 92 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
                                                                                                                      ViewBag.ReturnUrl

#line default
#line hidden
#nullable disable
, 2670, 18, false);
EndWriteAttribute();
// Always written as "true" or "false", so assistive technology can tell which language is in use.
BeginWriteAttribute("aria-current", "\r\n                       aria-current=\"", 2689, "\"", 2759, 1);
WriteAttributeValue("", 2728, 
#nullable restore
#line 93 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
                                                                   (isActive ? "true" : "false")

#line default
#line hidden
#nullable disable
, 2728, 31, false);
EndWriteAttribute();
WriteLiteral(">\r\n\r\n                    <span class=\"language-native\">");

#line 95 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
                                             // The native name is shown as stored, while the
                                             // English name below goes through the Localizer.
                                             Write(language.NativeName);

#line default
#line hidden
WriteLiteral("</span>\r\n                    <span class=\"language-english\">");

#line 96 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
                                              // EnglishName serves as the lookup key into the
                                              // shared localization text.
                                              Write(Localizer[language.EnglishName]);

#line default
#line hidden
WriteLiteral("</span>\r\n                    <span class=\"language-code\">");

#line 97 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
                                           // The raw culture name is written here. The
                                           // .language-code rule only uppercases it on screen, so
                                           // "en-US" displays as EN-US while the href keeps the
                                           // stored form.
                                           Write(language.Name);

#line default
#line hidden
WriteLiteral("</span>\r\n                </a>\r\n");

#line 100 "Q:\Git\TightWiki\Views\Page\Localization.cshtml"
            }

#line default
#line hidden
// Closes the link container, the card body and the card opened before the loop.
WriteLiteral("        </div>\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected on activation; its BasePath begins every language link.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; } = default!;
        /// <summary>
        /// Shared text lookup used for every heading and for the English language names.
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
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<TightWiki.ViewModels.Page.PageLocalizationViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
