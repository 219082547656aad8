#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using NTDLS.Localization;
    using TightWiki;
#nullable restore
    #line (1,8)-(1,30) 1 "/Views/AdminSecurity/Accounts.cshtml"
using TightWiki.Plugin;

    #line default
    #line hidden
#nullable disable
#nullable restore
    #line (2,8)-(2,32) 2 "/Views/AdminSecurity/Accounts.cshtml"
using TightWiki.Plugin.Interfaces;

    #line default
    #line hidden
#nullable disable
#nullable restore
    #line (3,8)-(3,31) 3 "/Views/AdminSecurity/Accounts.cshtml"
using TightWiki.Plugin.Library;

    #line default
    #line hidden
#nullable disable
#nullable restore
    #line (4,8)-(4,28) 4 "/Views/AdminSecurity/Accounts.cshtml"

    #line default
    #line hidden
#nullable disable
#nullable restore
    #line (6,8)-(6,30) 6 "/Views/AdminSecurity/Accounts.cshtml"
using TightWiki.ViewModels.AdminSecurity;

    #line default
    #line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/AdminSecurity/Accounts.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_AdminSecurity_Accounts : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<TightWiki.ViewModels.AdminSecurity.AccountsViewModel>
    #nullable disable
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
    #line (8,2)-(8,38) 8 "/Views/AdminSecurity/Accounts.cshtml"
Layout = "_Layout";

    #line default
    #line hidden
#nullable disable
#nullable restore
    #line (10,2)-(10,117) 10 "/Views/AdminSecurity/Accounts.cshtml"
TwSessionState SessionState = ViewData["SessionState"] as TwSessionState ?? throw new Exception("Wiki State Context cannot be null."); 

    #line default
    #line hidden
#nullable disable
            WriteLiteral(@"
<div class=""d-flex justify-content-between align-items-start flex-wrap gap-2 mb-3"">
    <div>
        <h3 class=""mb-1"">
            ");
#nullable restore
#line (15,13)-(15,38) 15 "/Views/AdminSecurity/Accounts.cshtml"
       Write(StaticLocalizer.Localize("Accounts"));

    #line default
    #line hidden
#nullable disable
            WriteLiteral("\r\n        </h3>\r\n        <div class=\"text-muted\">\r\n            ");
#nullable restore
#line (18,13)-(18,60) 18 "/Views/AdminSecurity/Accounts.cshtml"
       Write(StaticLocalizer.Localize("Global configuration for user accounts."));

    #line default
    #line hidden
#nullable disable
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");
#nullable restore
#line (22,2)-(22,63) 22 "/Views/AdminSecurity/Accounts.cshtml"
using (Html.BeginForm(FormMethod.Get))

    #line default
    #line hidden
#nullable disable
            {
#nullable restore
#line (22,61)-(22,65) 22 "/Views/AdminSecurity/Accounts.cshtml"
Write(Html.AntiForgeryToken());

    #line default
    #line hidden
#nullable disable
                WriteLiteral("    <div class=\"card shadow-sm mb-3\">\r\n        <div class=\"card-header d-flex justify-content-between align-items-center flex-wrap gap-2\">\r\n            <span class=\"fw-semibold\">\r\n                <i class=\"bi bi-people me-2\"></i>");
#nullable restore
#line (26,52)-(26,86) 26 "/Views/AdminSecurity/Accounts.cshtml"
Write(StaticLocalizer.Localize("Account Management"));

    #line default
    #line hidden
#nullable disable
                WriteLiteral("\r\n            </span>\r\n\r\n            <a class=\"btn btn-success\"");
                BeginWriteAttribute("href", "\r\n                   href=\"", 1154, "\"", 1233, 2);
#nullable restore
#line (31,43)-(31,70) 31 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 1181, WikiConfiguration.BasePath, 1181, 27, false);

#line default
#line hidden
#nullable disable
                WriteAttributeValue("", 1208, "/AdminSecurity/AddAccount", 1208, 25, true);
                EndWriteAttribute();
                WriteLiteral(">\r\n                <i class=\"bi bi-person-plus me-1\"></i>");
#nullable restore
#line (32,57)-(32,93) 32 "/Views/AdminSecurity/Accounts.cshtml"
Write(StaticLocalizer.Localize("Add new account"));

    #line default
    #line hidden
#nullable disable
                WriteLiteral(@"
            </a>
        </div>

        <div class=""card-body"">
            <div class=""row g-2 align-items-center"">
                <div class=""col-12 col-md"">
                    ");
#nullable restore
#line (38,22)-(38,147) 38 "/Views/AdminSecurity/Accounts.cshtml"
               Write(Html.TextBoxFor(x => x.SearchString, new { @class = "form-control", placeholder = StaticLocalizer.Localize("Search accounts...") }));

    #line default
    #line hidden
#nullable disable
                WriteLiteral(@"
                </div>
                <div class=""col-12 col-md-auto"">
                    <button type=""submit"" value=""Search"" class=""btn btn-primary w-100"">
                        <i class=""bi bi-search me-1""></i>");
#nullable restore
#line (41,59)-(41,80) 41 "/Views/AdminSecurity/Accounts.cshtml"
                                                    Write(StaticLocalizer.Localize("Search"));

    #line default
    #line hidden
#nullable disable
                WriteLiteral("\r\n                    </button>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line (51,2)-(51,32) 51 "/Views/AdminSecurity/Accounts.cshtml"
if (Model.Users.Count > 0)

    #line default
    #line hidden
#nullable disable
            {
                WriteLiteral(@"    <div class=""card shadow-sm"">
        <div class=""card-body pb-0"">
            ");
#nullable restore
#line (54,13)-(54,107) 54 "/Views/AdminSecurity/Accounts.cshtml"
       Write(TwPageSelectorGenerator.Generate(Context.Request.QueryString, Model.PaginationPageCount, "mb-3", Localizer));

    #line default
    #line hidden
#nullable disable
                WriteLiteral(@"
        </div>

        <div class=""table-responsive"">
            <table class=""table table-striped table-hover align-middle mb-0"">
                <thead class=""table-light"">
                    <tr>
                        <th scope=""col"">
                            <a class=""link-body-emphasis text-decoration-none""");
                BeginWriteAttribute("href", "\r\n                                   href=\"", 2640, "\"", 2744, 2);
                WriteAttributeValue("", 2683, "?", 2683, 1, true);
#nullable restore
#line (60,43)-(60,101) 60 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 2684, TwQueryStringConverter.OrderHelper(SessionState, "Account", ""), 2684, 60, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(">\r\n                                ");
#nullable restore
#line (61,33)-(61,67) 61 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(StaticLocalizer.Localize("Display Name"));

    #line default
    #line hidden
#nullable disable
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"">
                            <a class=""link-body-emphasis text-decoration-none""");
                BeginWriteAttribute("href", "\r\n                                   href=\"", 2992, "\"", 3098, 2);
                WriteAttributeValue("", 3035, "?", 3035, 1, true);
#nullable restore
#line (64,43)-(64,104) 64 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 3036, TwQueryStringConverter.OrderHelper(SessionState, "FirstName", ""), 3036, 62, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(">\r\n                                ");
#nullable restore
#line (65,33)-(65,65) 65 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(StaticLocalizer.Localize("First Name"));

    #line default
    #line hidden
#nullable disable
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"">
                            <a class=""link-body-emphasis text-decoration-none""");
                BeginWriteAttribute("href", "\r\n                                   href=\"", 3344, "\"", 3449, 2);
                WriteAttributeValue("", 3387, "?", 3387, 1, true);
#nullable restore
#line (68,43)-(68,103) 68 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 3388, TwQueryStringConverter.OrderHelper(SessionState, "LastName", ""), 3388, 61, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(">\r\n                                ");
#nullable restore
#line (69,33)-(69,64) 69 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(StaticLocalizer.Localize("Last Name"));

    #line default
    #line hidden
#nullable disable
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"">
                            <a class=""link-body-emphasis text-decoration-none""");
                BeginWriteAttribute("href", "\r\n                                   href=\"", 3694, "\"", 3798, 2);
                WriteAttributeValue("", 3737, "?", 3737, 1, true);
#nullable restore
#line (72,43)-(72,102) 72 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 3738, TwQueryStringConverter.OrderHelper(SessionState, "Country", ""), 3738, 60, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(">\r\n                                ");
#nullable restore
#line (73,33)-(73,63) 73 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(StaticLocalizer.Localize("Country"));

    #line default
    #line hidden
#nullable disable
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"" class=""text-nowrap"">
                            <a class=""link-body-emphasis text-decoration-none""");
                BeginWriteAttribute("href", "\r\n                                   href=\"", 4061, "\"", 4166, 2);
                WriteAttributeValue("", 4104, "?", 4104, 1, true);
#nullable restore
#line (76,43)-(76,103) 76 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 4105, TwQueryStringConverter.OrderHelper(SessionState, "TimeZone", ""), 4105, 61, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(">\r\n                                ");
#nullable restore
#line (77,33)-(77,66) 77 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(StaticLocalizer.Localize("Time Zone"));

    #line default
    #line hidden
#nullable disable
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"">
                            <a class=""link-body-emphasis text-decoration-none""");
                BeginWriteAttribute("href", "\r\n                                   href=\"", 4411, "\"", 4520, 2);
                WriteAttributeValue("", 4454, "?", 4454, 1, true);
#nullable restore
#line (80,43)-(80,107) 80 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 4455, TwQueryStringConverter.OrderHelper(SessionState, "EmailAddress", ""), 4455, 65, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(">\r\n                                ");
#nullable restore
#line (81,33)-(81,71) 81 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(StaticLocalizer.Localize("Email Address"));

    #line default
    #line hidden
#nullable disable
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"" class=""text-nowrap"">
                            <a class=""link-body-emphasis text-decoration-none""");
                BeginWriteAttribute("href", "\r\n                                   href=\"", 4789, "\"", 4893, 2);
                WriteAttributeValue("", 4832, "?", 4832, 1, true);
#nullable restore
#line (84,43)-(84,102) 84 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 4833, TwQueryStringConverter.OrderHelper(SessionState, "Created", ""), 4833, 60, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(">\r\n                                ");
#nullable restore
#line (85,33)-(85,68) 85 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(StaticLocalizer.Localize("Created Date"));

    #line default
    #line hidden
#nullable disable
                WriteLiteral(@"
                            </a>
                        </th>
                    </tr>
                </thead>
                <tbody>
");
#nullable restore
#line (91,29)-(91,53) 91 "/Views/AdminSecurity/Accounts.cshtml"
                     foreach (var user in Model.Users)

    #line default
    #line hidden
#nullable disable
                    {
                        WriteLiteral("                        <tr>\r\n                            <td>\r\n                                <a class=\"text-decoration-none fw-semibold\"");
                        BeginWriteAttribute("href", "\r\n                                       href=\"", 5317, "\"", 5430, 3);
#nullable restore
#line (95,59)-(95,86) 95 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 5364, WikiConfiguration.BasePath, 5364, 27, false);

#line default
#line hidden
#nullable disable
                        WriteAttributeValue("", 5391, "/AdminSecurity/Account/", 5391, 23, true);
#nullable restore
#line (95,114)-(95,130) 95 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 5414, user.Navigation, 5414, 16, false);

#line default
#line hidden
#nullable disable
                        EndWriteAttribute();
                        WriteLiteral(">\r\n                                    ");
#nullable restore
#line (96,37)-(96,55) 96 "/Views/AdminSecurity/Accounts.cshtml"
                                Write(user.AccountName);

#line default
#line hidden
#nullable disable
                        WriteLiteral("\r\n                                </a>\r\n                            </td>\r\n\r\n                            <td>");
#nullable restore
#line (100,32)-(100,47) 100 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(user.FirstName);

#line default
#line hidden
#nullable disable
                        WriteLiteral("</td>\r\n                            <td>");
#nullable restore
#line (101,32)-(101,46) 101 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(user.LastName);

#line default
#line hidden
#nullable disable
                        WriteLiteral("</td>\r\n                            <td>");
#nullable restore
#line (102,32)-(102,46) 102 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(user.Country);

#line default
#line hidden
#nullable disable
                        WriteLiteral(@"</td>

                            <td class=""text-nowrap text-muted"">
                                ");
#nullable restore
#line (105,33)-(105,49) 105 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(user.TimeZone);

#line default
#line hidden
#nullable disable
                        WriteLiteral(@"
                            </td>

                            <td>
                                <div class=""d-flex align-items-center gap-2 flex-wrap"">
                                    <span class=""text-break"">");
#nullable restore
#line (109,64)-(109,86) 109 "/Views/AdminSecurity/Accounts.cshtml"
                                                        Write(user.EmailAddress);

#line default
#line hidden
#nullable disable
                        WriteLiteral("</span>\r\n");
#nullable restore
#line (110,38)-(110,59) 110 "/Views/AdminSecurity/Accounts.cshtml"
                                     if (user.EmailConfirmed)

    #line default
    #line hidden
#nullable disable
                        {
                            WriteLiteral(@"                                        <i class=""bi bi-check-square-fill text-success""");
                            BeginWriteAttribute("title", " title=\"", 6275, "\"", 6305, 1);
#nullable restore
#line (111,89)-(111,116) 111 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 6283, StaticLocalizer.Localize("Confirmed"), 6283, 22, false);

#line default
#line hidden
#nullable disable
                            EndWriteAttribute();
                            WriteLiteral("></i>\r\n");
#nullable restore
#line (112,38)-(112,44) 112 "/Views/AdminSecurity/Accounts.cshtml"
                                    }
                                    else

    #line default
    #line hidden
#nullable disable
                        {
                            WriteLiteral(@"                                        <i class=""bi bi-square text-secondary""");
                            BeginWriteAttribute("title", " title=\"", 6511, "\"", 6543, 1);
#nullable restore
#line (114,85)-(114,114) 114 "/Views/AdminSecurity/Accounts.cshtml"
WriteAttributeValue("", 6519, StaticLocalizer.Localize("Unconfirmed"), 6519, 24, false);

#line default
#line hidden
#nullable disable
                            EndWriteAttribute();
                            WriteLiteral("></i>\r\n");
#nullable restore
#line (115,38)-(115,44) 115 "/Views/AdminSecurity/Accounts.cshtml"
                                    }

#line default
#line hidden
#nullable disable
                        WriteLiteral(@"                                </div>
                            </td>

                            <td class=""text-nowrap text-muted"">
                                ");
#nullable restore
#line (119,33)-(119,53) 119 "/Views/AdminSecurity/Accounts.cshtml"
                           Write(user.CreatedDate);

#line default
#line hidden
#nullable disable
                        WriteLiteral(@"
                            </td>
                        </tr>
");
#nullable restore
#line (121,25)-(121,31) 121 "/Views/AdminSecurity/Accounts.cshtml"
                    }

#line default
#line hidden
#nullable disable
                WriteLiteral(@"                </tbody>
            </table>
        </div>

        <div class=""card-body pt-3"">
            ");
#nullable restore
#line (126,13)-(126,82) 126 "/Views/AdminSecurity/Accounts.cshtml"
       Write(TwPageSelectorGenerator.Generate(Context.Request.QueryString, Model.PaginationPageCount, null, Localizer));

    #line default
    #line hidden
#nullable disable
                WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
            }
            else
            {
                WriteLiteral(@"    <div class=""card shadow-sm"">
        <div class=""card-body text-muted"">
            <i class=""bi bi-person-x me-2""></i>
            ");
#nullable restore
#line (134,13)-(134,101) 134 "/Views/AdminSecurity/Accounts.cshtml"
       Write(StaticLocalizer.Localize("Either there are no accounts configured or your search criteria returned no results."));

    #line default
    #line hidden
#nullable disable
                WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
            }
#nullable restore
#line (138,1)-(138,4) 138 "/Views/AdminSecurity/Accounts.cshtml"

    #line default
    #line hidden
#nullable disable
            WriteLiteral(@"
<script>
    window.onload = function () {
        document.getElementById(""SearchString"")?.focus();
    }
</script>
");
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.Interfaces.ITwSharedLocalizationText Localizer { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<TightWiki.ViewModels.AdminSecurity.AccountsViewModel> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
