/*
 * Renders the signed-in user's profile editing page as HTML inside the _Layout layout. It works
 * from an AccountProfileViewModel, which supplies the account fields and the country, language and
 * time-zone choice lists. ExecuteAsync writes the markup in page order: a localized heading, then
 * one multipart POST form, then a script. The form holds the save, optional API-token and
 * delete-account controls, hidden identity fields, an avatar panel and the editable detail fields.
 * Injected configuration supplies the base path put in front of every URL and the flag that shows
 * the API link. The script previews a newly chosen avatar image in the browser before the form is
 * submitted.
 */
#pragma warning disable 1591

using Microsoft.AspNetCore.Mvc.Rendering;

namespace AspNetCoreGeneratedDocument
{
    /// <summary>
    /// The page's Model is an AccountProfileViewModel. ExecuteAsync reads Model.AccountProfile and
    /// loops over Model.Countries, Model.Languages and Model.TimeZones without null checks, so the
    /// controller must supply all four before the view renders.
    /// </summary>
    internal sealed class Views_Profile_My : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<TightWiki.ViewModels.Profile.AccountProfileViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the whole response body in one pass. Literal markup and encoded values are
        /// appended to the page output in the exact order of the calls, so moving a call moves its
        /// markup in the HTML.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");

            // Names the layout that wraps this body. The layout is applied after this method has
            // written the body, so the assignment takes effect wherever it sits here.
            Layout = "_Layout";

WriteLiteral("\r\n");

WriteLiteral(@"<div class=""d-flex justify-content-between align-items-start flex-wrap gap-2 mb-3"">
    <div>
        <h3 class=""mb-1"">");

            
            #line 8 "Views/Profile/My.cshtml"
                    // Localize turns the key into display text, and Write HTML-encodes that text
                    // before appending it. Every later Localize call in this method follows the
                    // same path.
                    Write(NTDLS.Localization.StaticLocalizer.Localize("Profile"));

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n        <div class=\"text-muted\">");

            
            #line 9 "Views/Profile/My.cshtml"
                           Write(NTDLS.Localization.StaticLocalizer.Localize("This is your profile, do with it what you may."));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n</div>\r\n\r\n");

            
            #line 13 "Views/Profile/My.cshtml"
 // Opens a POST form whose action attribute is given explicitly as the configured base path plus
 // the current request path. For example, "/wiki" and "/Profile/My" give "/wiki/Profile/My", so
 // the form posts back to the URL that served it. The multipart/form-data encoding is required for
 // the browser to send the contents of the avatar file input. The using block spans all the card
 // markup below, and disposing it at the closing brace writes the end of the form, so the script
 // at the bottom sits outside the form.
 using (Html.BeginForm(null, null, null, global::Microsoft.AspNetCore.Mvc.Rendering.FormMethod.Post, true, new { action = $"{WikiConfiguration.BasePath}{Context.Request.Path}", enctype = "multipart/form-data" }))
{
            
            #line default
            #line hidden

            
            #line 13 "Views/Profile/My.cshtml"
                                                                                                                                                                                                      // Puts the antiforgery hidden field inside the form
                                                                                                                                                                                                      // so the POST can be checked against the request's
                                                                                                                                                                                                      // antiforgery cookie.
                                                                                                                                                                                                      Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
WriteLiteral(@"    <div class=""card shadow-sm mb-3"">
        <div class=""card-header d-flex justify-content-between align-items-center flex-wrap gap-2"">
            <span class=""fw-semibold"">
                <i class=""bi bi-person-circle me-2""></i>");

            
            #line 17 "Views/Profile/My.cshtml"
                                                    Write(NTDLS.Localization.StaticLocalizer.Localize("Profile Settings"));

            
            #line default
            #line hidden
WriteLiteral(@"
            </span>

            <div class=""d-flex flex-wrap gap-2"">
                <button type=""submit"" class=""btn btn-primary"">
                    <i class=""bi bi-floppy me-1""></i>");

            
            #line 21 "Views/Profile/My.cshtml"
                                                 // The submit button posts every named field in the
                                                 // form: the hidden identity fields, the text inputs,
                                                 // the three selects, the biography and the avatar
                                                 // file.
                                                 Write(NTDLS.Localization.StaticLocalizer.Localize("Save"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </button>\r\n\r\n");

            
            #line 24 "Views/Profile/My.cshtml"
                 // The API Tokens link is written only when the configuration enables the API.
                 // Otherwise no markup at all is emitted between the Save button and the delete
                 // button.
                 if (WikiConfiguration.EnableApi)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <a class=\"btn btn-outline-primary\"");

// Opens the href attribute. The final argument is the number of value parts that follow, here 2,
// and they are written in order until EndWriteAttribute closes the quote.
BeginWriteAttribute("href", " href=\"", 1409, "\"", 1461, 2);
            
            #line 25 "Views/Profile/My.cshtml"
// The base path is passed as a non-literal value, so it is HTML-encoded. The fixed
// "/Profile/ApiTokens" part after it is written as-is. With a base path of "/wiki" the link
// becomes "/wiki/Profile/ApiTokens".
WriteAttributeValue("", 1416, WikiConfiguration.BasePath, 1416, 27, false);
            
            #line default
            #line hidden
WriteAttributeValue("", 1443, "/Profile/ApiTokens", 1443, 18, true);
EndWriteAttribute();
WriteLiteral(">\r\n                        <i class=\"bi bi-key me-1\"></i>");

            
            #line 26 "Views/Profile/My.cshtml"
                                                 Write(NTDLS.Localization.StaticLocalizer.Localize("API Tokens"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </a>\r\n");

            
            #line 28 "Views/Profile/My.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n                ");

            
            #line 30 "Views/Profile/My.cshtml"
           // Passes the delete-account settings to the shared danger-button helper. It receives
           // the base path on its own, and a confirmation text with the account name filling the
           // {0} placeholder. It also receives the button label, the relative path
           // "/Profile/Delete", a second URL that already includes the base path, the current
           // request path and an empty final argument. The two paths are given in different forms,
           // relative versus already prefixed, so keep that difference if either one changes.
           Write(TightWiki.TwConfirmActionHelper.GenerateDangerButton(WikiConfiguration.BasePath,
                    NTDLS.Localization.StaticLocalizer.Localize("Deleting '{0}' will permanently remove the account. All pages created or modified by this user will be attributed to a stand-in account and you will not be able to revert this action. Continue?", Model.AccountProfile.AccountName),
                    NTDLS.Localization.StaticLocalizer.Localize("Delete Account"),
                    "/Profile/Delete",
                    WikiConfiguration.BasePath + "/Profile/Deleted",
                    Context.Request.Path.Value,
                    ""));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"card-body\">\r\n            ");

            
            #line 38 "Views/Profile/My.cshtml"
       // HiddenFor names the field AccountProfile.UserId, so the value binds back into the same
       // model property on POST. This tells the handler which account is being saved even though
       // the user never sees the field.
       Write(Html.HiddenFor(m => m.AccountProfile.UserId));

            
            #line default
            #line hidden
WriteLiteral("\r\n            ");

            
            #line 39 "Views/Profile/My.cshtml"
       // Navigation is echoed back the same way. It is also the path segment used below to build
       // the avatar image URL.
       Write(Html.HiddenFor(m => m.AccountProfile.Navigation));

            
            #line default
            #line hidden
WriteLiteral(@"

            <div class=""row g-4"">
                <div class=""col-12 col-lg-4"">
                    <div class=""card h-100 border"">
                        <div class=""card-header fw-semibold"">
                            <i class=""bi bi-image me-2""></i>");

            
            #line 45 "Views/Profile/My.cshtml"
                                                    Write(NTDLS.Localization.StaticLocalizer.Localize("Avatar"));

            
            #line default
            #line hidden
WriteLiteral(@"
                        </div>
                        <div class=""card-body text-center"">
                            <div id=""avatar-preview-container"">
");

            
            #line 48 "Views/Profile/My.cshtml"
                                
                                    // A blank or whitespace-only Navigation means no avatar URL
                                    // can be built. In that case the panel shows a text notice
                                    // instead of an img element.
                                    if (!string.IsNullOrWhiteSpace(Model.AccountProfile.Navigation))
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                    <img id=\"avatar-preview\"");

// The src value is built from four parts in order: base path, "/Profile/", Navigation and
// "/Avatar?max=150". With "/wiki" and "jdoe" this gives "/wiki/Profile/jdoe/Avatar?max=150".
BeginWriteAttribute("src", "\r\n                                         src=\"", 2999, "\"", 3130, 4);
            
            #line 50 "Views/Profile/My.cshtml"
WriteAttributeValue("", 3047, WikiConfiguration.BasePath, 3047, 27, false);
            
            #line default
            #line hidden
WriteAttributeValue("", 3074, "/Profile/", 3074, 9, true);
            
            #line 50 "Views/Profile/My.cshtml"
// Navigation is a non-literal part, so it is HTML-encoded inside the attribute.
WriteAttributeValue("", 3083, Model.AccountProfile.Navigation, 3083, 32, false);
            
            #line default
            #line hidden
WriteAttributeValue("", 3115, "/Avatar?max=150", 3115, 15, true);
EndWriteAttribute();
// The img keeps the id avatar-preview. The script below looks up that id to swap in a locally
// chosen image, so renaming it breaks the live preview.
WriteLiteral(@"
                                         alt=""Image Preview""
                                         class=""img-thumbnail""
                                         style=""max-width: 200px; max-height: 200px;"" />
");

            
            #line 53 "Views/Profile/My.cshtml"
                                    }
                                    else
                                    {

            
            #line default
            #line hidden
// In this branch no img element exists. The script then finds the enclosing
// avatar-preview-container div by id and replaces its contents with a new img.
WriteLiteral(@"                                    <div class=""text-muted small"">
                                        ");

            
            #line 56 "Views/Profile/My.cshtml"
                                   Write(NTDLS.Localization.StaticLocalizer.Localize("No avatar uploaded."));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </div>
");

            
            #line 58 "Views/Profile/My.cshtml"
                                    }
                                

            
            #line default
            #line hidden
WriteLiteral(@"                            </div>
                        </div>
                        <div class=""card-footer text-center"">
                            <label for=""avatar"" class=""btn btn-outline-primary mb-0"">
                                <i class=""bi bi-upload me-1""></i>");

            
            #line 62 "Views/Profile/My.cshtml"
                                                     Write(NTDLS.Localization.StaticLocalizer.Localize("Change Avatar"));

            
            #line default
            #line hidden
WriteLiteral(@"
                            </label>
                            <input type=""file"" id=""avatar"" name=""Avatar"" accept=""image/*"" class=""d-none"" />
                        </div>
                    </div>
                </div>

                <div class=""col-12 col-lg-8"">
                    <div class=""card h-100 border"">
                        <div class=""card-header fw-semibold"">
                            <i class=""bi bi-person-lines-fill me-2""></i>");

            
            #line 71 "Views/Profile/My.cshtml"
                                                    Write(NTDLS.Localization.StaticLocalizer.Localize("Profile Details"));

            
            #line default
            #line hidden
WriteLiteral(@"
                        </div>

                        <div class=""card-body"">
                            <div class=""row g-3"">
                                <div class=""col-12"">
                                    <label class=""form-label fw-semibold"">");

            
            #line 77 "Views/Profile/My.cshtml"
                                                      Write(NTDLS.Localization.StaticLocalizer.Localize("Email Address"));

            
            #line default
            #line hidden
// The email is shown as plain display text rather than an input, so this form never posts a new
// email address.
WriteLiteral(@"</label>
                                    <div class=""form-control-plaintext border rounded px-3 py-2 bg-body-secondary"">
                                        ");

            
            #line 79 "Views/Profile/My.cshtml"
                                   // DisplayFor renders the current value read-only and encoded.
                                   Write(Html.DisplayFor(m => m.AccountProfile.EmailAddress));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </div>
                                    <div class=""text-danger small"">
                                        ");

            
            #line 82 "Views/Profile/My.cshtml"
                                   // Still shows any model-state error recorded for the email, for
                                   // example after a failed POST re-renders this page.
                                   Write(Html.ValidationMessageFor(m => m.AccountProfile.EmailAddress));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </div>
                                </div>

                                <div class=""col-12"">
                                    <label for=""AccountProfile_AccountName"" class=""form-label fw-semibold"">
                                        ");

            
            #line 88 "Views/Profile/My.cshtml"
                                   Write(NTDLS.Localization.StaticLocalizer.Localize("Display Name"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    </label>\r\n                                    ");

            
            #line 90 "Views/Profile/My.cshtml"
                               // TextBoxFor derives the id AccountProfile_AccountName, which
                               // matches the label's for attribute. It derives the name
                               // AccountProfile.AccountName, which is used for model binding, and
                               // pre-fills the current value. The anonymous object adds the
                               // form-control class.
                               Write(Html.TextBoxFor(m => m.AccountProfile.AccountName, new { @class = "form-control" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    <div class=""text-danger small"">
                                        ");

            
            #line 92 "Views/Profile/My.cshtml"
                                   // Shows the validation error for the display name, if model
                                   // state holds one for that key, and nothing otherwise.
                                   Write(Html.ValidationMessageFor(m => m.AccountProfile.AccountName));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </div>
                                </div>

                                <div class=""col-12 col-md-6"">
                                    <label for=""AccountProfile_FirstName"" class=""form-label fw-semibold"">
                                        ");

            
            #line 98 "Views/Profile/My.cshtml"
                                   Write(NTDLS.Localization.StaticLocalizer.Localize("First Name"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    </label>\r\n                                    ");

            
            #line 100 "Views/Profile/My.cshtml"
                               // Same naming rule as the display name: the id
                               // AccountProfile_FirstName matches its label, and the posted name
                               // AccountProfile.FirstName binds back to the model.
                               Write(Html.TextBoxFor(m => m.AccountProfile.FirstName, new { @class = "form-control" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    <div class=""text-danger small"">
                                        ");

            
            #line 102 "Views/Profile/My.cshtml"
                                   Write(Html.ValidationMessageFor(m => m.AccountProfile.FirstName));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </div>
                                </div>

                                <div class=""col-12 col-md-6"">
                                    <label for=""AccountProfile_LastName"" class=""form-label fw-semibold"">
                                        ");

            
            #line 108 "Views/Profile/My.cshtml"
                                   Write(NTDLS.Localization.StaticLocalizer.Localize("Last Name"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    </label>\r\n                                    ");

            
            #line 110 "Views/Profile/My.cshtml"
                               Write(Html.TextBoxFor(m => m.AccountProfile.LastName, new { @class = "form-control" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    <div class=""text-danger small"">
                                        ");

            
            #line 112 "Views/Profile/My.cshtml"
                                   Write(Html.ValidationMessageFor(m => m.AccountProfile.LastName));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </div>
                                </div>

                                <div class=""col-12 col-md-4"">
                                    <label for=""AccountProfile_Country"" class=""form-label fw-semibold"">
                                        ");

            
            #line 118 "Views/Profile/My.cshtml"
                                   Write(NTDLS.Localization.StaticLocalizer.Localize("Country"));

            
            #line default
            #line hidden
// This select is written by hand rather than with a helper. Its name and id follow the same dotted
// and underscored forms the helpers produce, so it binds to AccountProfile.Country. The leading
// empty-valued option posts an empty string when no country is chosen.
WriteLiteral(@"
                                    </label>
                                    <select name=""AccountProfile.Country"" id=""AccountProfile_Country"" class=""form-select"">
                                        <option value="""">");

            
            #line 121 "Views/Profile/My.cshtml"
                                                    Write(NTDLS.Localization.StaticLocalizer.Localize("Select a country"));

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 122 "Views/Profile/My.cshtml"
                                         // Writes one option per entry in Model.Countries, in the
                                         // collection's order, after the placeholder option.
                                         foreach (var item in Model.Countries)
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                            <option");

BeginWriteAttribute("value", " value=\"", 7936, "\"", 7955, 1);
            
            #line 124 "Views/Profile/My.cshtml"
// Each option's value is HTML-encoded, and that value is what gets posted and compared below.
WriteAttributeValue("", 7944, item.Value, 7944, 11, false);
            
            #line default
            #line hidden
EndWriteAttribute();

// The selected attribute has a single value part. When that part is null, the attribute is left
// out entirely rather than written empty.
BeginWriteAttribute("selected", " selected=\"", 7956, "\"", 8032, 1);
            
            #line 124 "Views/Profile/My.cshtml"
// Uses ordinal string equality. If Country is "US", only the option whose Value is "US" gets
// selected="selected". If no value matches, no option carries the attribute and the browser shows
// the first option, which is the placeholder.
WriteAttributeValue("", 7967, (Model.AccountProfile.Country == item.Value) ? "selected" : null, 7967, 65, false);
            
            #line default
            #line hidden
EndWriteAttribute();
WriteLiteral(">\r\n                                                ");

            
            #line 125 "Views/Profile/My.cshtml"
                                           // The visible option label is HTML-encoded.
                                           Write(item.Text);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            </option>\r\n");

            
            #line 127 "Views/Profile/My.cshtml"
                                        }

            
            #line default
            #line hidden
WriteLiteral(@"                                    </select>
                                    <div class=""text-danger small"">
                                        ");

            
            #line 130 "Views/Profile/My.cshtml"
                                   Write(Html.ValidationMessageFor(m => m.AccountProfile.Country));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </div>
                                </div>

                                <div class=""col-12 col-md-4"">
                                    <label for=""AccountProfile_Language"" class=""form-label fw-semibold"">
                                        ");

            
            #line 136 "Views/Profile/My.cshtml"
                                   Write(NTDLS.Localization.StaticLocalizer.Localize("Language"));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </label>
                                    <select name=""AccountProfile.Language"" id=""AccountProfile_Language"" class=""form-select"">
                                        <option value="""">");

            
            #line 139 "Views/Profile/My.cshtml"
                                                    Write(NTDLS.Localization.StaticLocalizer.Localize("Select a language"));

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 140 "Views/Profile/My.cshtml"
                                         // Same pattern as the country list, driven by
                                         // Model.Languages and bound to AccountProfile.Language.
                                         foreach (var item in Model.Languages)
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                            <option");

BeginWriteAttribute("value", " value=\"", 9171, "\"", 9190, 1);
            
            #line 142 "Views/Profile/My.cshtml"
WriteAttributeValue("", 9179, item.Value, 9179, 11, false);
            
            #line default
            #line hidden
EndWriteAttribute();

BeginWriteAttribute("selected", " selected=\"", 9191, "\"", 9268, 1);
            
            #line 142 "Views/Profile/My.cshtml"
// Marks the option whose Value equals the saved Language, using the same null-omission rule as the
// country list.
WriteAttributeValue("", 9202, (Model.AccountProfile.Language == item.Value) ? "selected" : null, 9202, 66, false);
            
            #line default
            #line hidden
EndWriteAttribute();
WriteLiteral(">\r\n                                                ");

            
            #line 143 "Views/Profile/My.cshtml"
                                           Write(item.Text);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            </option>\r\n");

            
            #line 145 "Views/Profile/My.cshtml"
                                        }

            
            #line default
            #line hidden
WriteLiteral(@"                                    </select>
                                    <div class=""text-danger small"">
                                        ");

            
            #line 148 "Views/Profile/My.cshtml"
                                   Write(Html.ValidationMessageFor(m => m.AccountProfile.Language));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </div>
                                </div>

                                <div class=""col-12 col-md-4"">
                                    <label for=""AccountProfile_TimeZone"" class=""form-label fw-semibold"">
                                        ");

            
            #line 154 "Views/Profile/My.cshtml"
                                   Write(NTDLS.Localization.StaticLocalizer.Localize("Time Zone"));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </label>
                                    <select name=""AccountProfile.TimeZone"" id=""AccountProfile_TimeZone"" class=""form-select"">
                                        <option value="""">");

            
            #line 157 "Views/Profile/My.cshtml"
                                                    Write(NTDLS.Localization.StaticLocalizer.Localize("Select a time-zone"));

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 158 "Views/Profile/My.cshtml"
                                         // Same pattern again for Model.TimeZones, bound to
                                         // AccountProfile.TimeZone, with an empty-valued
                                         // placeholder option first.
                                         foreach (var item in Model.TimeZones)
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                            <option");

BeginWriteAttribute("value", " value=\"", 10410, "\"", 10429, 1);
            
            #line 160 "Views/Profile/My.cshtml"
WriteAttributeValue("", 10418, item.Value, 10418, 11, false);
            
            #line default
            #line hidden
EndWriteAttribute();

BeginWriteAttribute("selected", " selected=\"", 10430, "\"", 10507, 1);
            
            #line 160 "Views/Profile/My.cshtml"
// Only the option whose Value exactly equals the saved TimeZone string receives the selected
// attribute.
WriteAttributeValue("", 10441, (Model.AccountProfile.TimeZone == item.Value) ? "selected" : null, 10441, 66, false);
            
            #line default
            #line hidden
EndWriteAttribute();
WriteLiteral(">\r\n                                                ");

            
            #line 161 "Views/Profile/My.cshtml"
                                           Write(item.Text);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                            </option>\r\n");

            
            #line 163 "Views/Profile/My.cshtml"
                                        }

            
            #line default
            #line hidden
WriteLiteral(@"                                    </select>
                                    <div class=""text-danger small"">
                                        ");

            
            #line 166 "Views/Profile/My.cshtml"
                                   Write(Html.ValidationMessageFor(m => m.AccountProfile.TimeZone));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    </div>
                                </div>

                                <div class=""col-12"">
                                    <label for=""AccountProfile_Biography"" class=""form-label fw-semibold"">
                                        ");

            
            #line 172 "Views/Profile/My.cshtml"
                                   Write(NTDLS.Localization.StaticLocalizer.Localize("Biography"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    </label>\r\n                                    ");

            
            #line 174 "Views/Profile/My.cshtml"
                               // TextAreaFor writes the current biography as encoded element
                               // content. It takes the id and name AccountProfile_Biography and
                               // AccountProfile.Biography, and the class, style and placeholder
                               // attributes come from the anonymous object.
                               Write(Html.TextAreaFor(m => m.AccountProfile.Biography, new { @class = "form-control", style = "min-height: 220px", placeholder = "Biography" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                                    <div class=""text-danger small"">
                                        ");

            
            #line 176 "Views/Profile/My.cshtml"
                                   Write(Html.ValidationMessageFor(m => m.AccountProfile.Biography));

            
            #line default
            #line hidden
// Closes the nested grid, cards and card body. The form's own closing tag comes from the end of
// the using block right after this.
WriteLiteral("\r\n                                    </div>\r\n                                </div>\r\n" +
"                            </div>\r\n                        </div>\r\n                    </d" +
"iv>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");

            
            #line 186 "Views/Profile/My.cshtml"
}

            
            #line default
            #line hidden
// Runs once the DOM is loaded. When a file is chosen, it reads the first selected file as a data
// URL with FileReader. It then either points the existing avatar-preview img at that URL or, when
// only the container exists, inserts a new img with the same id and classes. Nothing is uploaded
// here, because the file is sent only when the form is submitted. If no file is chosen, or neither
// element is found, the page is left unchanged.
WriteLiteral(@"
<script>
    document.addEventListener(""DOMContentLoaded"", function () {
        let fileInput = document.getElementById(""avatar"");

        if (fileInput) {
            fileInput.addEventListener(""change"", function (event) {
                let file = event.target.files[0];
                if (file) {
                    let reader = new FileReader();

                    reader.onload = function (e) {
                        let preview = document.getElementById(""avatar-preview"");
                        let previewContainer = document.getElementById(""avatar-preview-container"");

                        if (preview) {
                            preview.src = e.target.result;
                        } else if (previewContainer) {
                            previewContainer.innerHTML =
                                `<img id=""avatar-preview""
                                      src=""${e.target.result}""
                                      alt=""Image Preview""
                       ");

// Continues the same JavaScript template string begun in the previous literal. The two writes are
// appended back to back, so the split does not change the emitted script.
WriteLiteral(@"               class=""img-thumbnail""
                                      style=""max-width: 200px; max-height: 200px;"" />`;
                        }
                    };

                    reader.readAsDataURL(file);
                }
            });
        }
    });
</script>");

        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the view activator before ExecuteAsync runs. It supplies BasePath, which is put
        /// in front of every URL above, and EnableApi, which controls the API Tokens link.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public TightWiki.Plugin.Interfaces.ITwSharedLocalizationText Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the page's view model, so lambdas such as m =&gt; m.AccountProfile.FirstName
        /// are resolved against AccountProfileViewModel. Those lambdas produce the field names,
        /// ids, values and validation messages written above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<TightWiki.ViewModels.Profile.AccountProfileViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
