/*
 * Renders the admin page for a single role from a RoleViewModel. The page has a header, a form
 * holding the add buttons and an optional delete button, and two paged, sortable tables: one for
 * the role's permissions and one for its members. Inline scripts and two Bootstrap modals then let
 * the user add or remove permissions and members. Each change is a fetch POST to an /AdminSecurity
 * endpoint, and the table is updated in place without reloading. Every URL, whether written into
 * HTML or into script, is prefixed with WikiConfiguration.BasePath. The row Remove buttons call
 * script functions that are defined later in the same output.
 */
namespace AspNetCoreGeneratedDocument
{
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Type that is used by the Razor infrastructure to create the Views/AdminSecurity/Role.cshtml in the MVC Razor view engine.
    /// This type can be used by the consuming applications to reference this type at development time.
    /// This should never be used directly. It only exists to compile the MVC Razor view to get things working at runtime.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/AdminSecurity/Role.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_AdminSecurity_Role : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::TightWiki.ViewModels.AdminSecurity.RoleViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Executes the ASP.NET Core MVC Razor view.
        /// This method contains the main logic to render the Razor view to the <see cref="P:Microsoft.AspNetCore.Mvc.Razor.RazorPageBase.Output"/>.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The layout is set before any real content is written, so the whole page is wrapped
            // in _Layout.
            WriteLiteral("\r\n");
            this.Layout = "_Layout";
            // The session state is needed to build the sort links in both table headers. If the
            // controller did not put a TwSessionState under "SessionState" in ViewData, the
            // exception stops rendering after only a line break has been written.
            TightWiki.TwSessionState state = ViewData["SessionState"] as TightWiki.TwSessionState ?? throw new Exception("Wiki State Context cannot be null.");

            WriteLiteral(@"
<div class=""d-flex justify-content-between align-items-start flex-wrap gap-2 mb-3"">
    <div>
        <h3 class=""mb-1"">
            ");
            // Localize receives the format "Role: {0}" and the role name. Write HTML-encodes the
            // resulting string, so a name containing "<" shows as text and is not parsed as
            // markup.
            Write(NTDLS.Localization.StaticLocalizer.Localize("Role: {0}", Model.Name));
            WriteLiteral(@"
        </h3>
        <div class=""text-muted"">
            ");
            Write(NTDLS.Localization.StaticLocalizer.Localize("Role membership and permissions."));
            WriteLiteral(@"
        </div>
    </div>
</div>

");
            // The using block disposes the form helper at its closing brace, which writes the
            // closing form tag. Both buttons rows and both tables therefore sit inside one POST
            // form, together with the antiforgery token written just below.
            using (Html.BeginForm(FormMethod.Post))
            {
                Write(Html.AntiForgeryToken());
                // data-bs-toggle and data-bs-target make Bootstrap open the modal with the
                // matching id. That modal is written after the script blocks near the end of the
                // page, so no script is needed to open it.
                WriteLiteral("    <div class=\"d-flex justify-content-between align-items-center flex-wrap gap-2 mb-3\">\r\n        <div class=\"d-flex flex-wrap gap-2\">\r\n            <button type=\"button\"\r\n                    id=\"addPermissionToRoleButton\"\r\n                    class=\"btn btn-success\"\r\n                    data-bs-toggle=\"modal\"\r\n                    data-bs-target=\"#addPermissionToRoleModal\">\r\n                <i class=\"bi bi-shield-plus me-1\"></i>");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Add Permission to Role"));
                WriteLiteral(@"
            </button>

            <button type=""button""
                    id=""addMemberToRoleButton""
                    class=""btn btn-success""
                    data-bs-toggle=""modal""
                    data-bs-target=""#addMemberToRoleModal"">
                <i class=""bi bi-person-plus me-1""></i>");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Add Member to Role"));
                WriteLiteral("\r\n            </button>\r\n        </div>\r\n\r\n");
                // Built-in roles get no delete button, which leaves the buttons row holding only
                // the two add buttons.
                if (Model.IsBuiltIn == false)
                {
                    // The danger button receives the base path, a confirmation message with the
                    // role name filled in, its label, and the delete action path without the base
                    // path. It also receives the Roles list URL with the base path already added,
                    // the current request path, and an empty string as the last argument.
                    Write(TightWiki.TwConfirmActionHelper.GenerateDangerButton(WikiConfiguration.BasePath, NTDLS.Localization.StaticLocalizer.Localize("Deleting the role '{0}' will revoke any permissions granted or denied by that role. Continue?", Model.Name), NTDLS.Localization.StaticLocalizer.Localize("Delete Role"), $"/AdminSecurity/DeleteRole/{Model.Id}", $"{WikiConfiguration.BasePath}/AdminSecurity/Roles", Context.Request.Path.Value!, ""));
                }
                WriteLiteral("    </div>\r\n");
                WriteLiteral(@"    <div class=""card shadow-sm mb-3"">
        <div class=""card-header d-flex justify-content-between align-items-center flex-wrap gap-2"">
            <span class=""fw-semibold"">
                <i class=""bi bi-shield-lock me-2""></i>");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Role Permissions"));
                WriteLiteral(@"
            </span>
            <div>
                ");
                // Each table has its own page-selector query key, here "Page_Permissions", so
                // paging permissions and paging members are driven by separate query parameters.
                // The page count comes from the model, and no extra CSS class is passed for this
                // selector.
                Write(TightWiki.Plugin.Library.TwPageSelectorGenerator.Generate(Context.Request.QueryString, Model.PaginationPageCount_Permissions, "Page_Permissions", null, Localizer));
                WriteLiteral(@"
            </div>
        </div>

        <div class=""table-responsive"">
            <table id=""permissionsTable"" class=""table table-striped table-hover align-middle mb-0"">
                <thead class=""table-light"">
                    <tr>
                        <th scope=""col"" style=""width: 18%;"">
                            <a class=""link-body-emphasis text-decoration-none""
                                   href=""");
                // OrderHelper takes the session state, a column name and the group name
                // "Permissions". Its text follows "?", so the header link replaces the whole query
                // string with what OrderHelper returns. The member headers below pass "Members" as
                // the group.
                Write("?" + TightWiki.Plugin.Library.TwQueryStringConverter.OrderHelper(state, "Disposition", "Permissions"));
                WriteLiteral("\">\r\n                                ");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Disposition"));
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"" style=""width: 20%;"">
                            <a class=""link-body-emphasis text-decoration-none""
                                   href=""");
                Write("?" + TightWiki.Plugin.Library.TwQueryStringConverter.OrderHelper(state, "Permission", "Permissions"));
                WriteLiteral("\">\r\n                                ");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Permission"));
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"">
                            <a class=""link-body-emphasis text-decoration-none""
                                   href=""");
                Write("?" + TightWiki.Plugin.Library.TwQueryStringConverter.OrderHelper(state, "Resource", "Permissions"));
                WriteLiteral("\">\r\n                                ");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Resource"));
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"" style=""width: 1%;"" class=""text-nowrap"">
                            ");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Action"));
                WriteLiteral("\r\n                        </th>\r\n                    </tr>\r\n                </thead>\r\n                <tbody>\r\n");
                // One row is written per assigned permission. An empty list leaves the tbody
                // empty. Rows added later by the add-permission script go into this same tbody.
                foreach (var permission in Model.AssignedPermissions)
                {
                    WriteLiteral("                        <tr>\r\n                            <td class=\"text-nowrap\">\r\n");
                    // The comparison ignores case, so "allow" or "ALLOW" gets the green check
                    // badge. Any other value, including null, falls to the red ban badge. The
                    // stored text is shown as it is, not the localized word.
                    if (string.Equals(permission.PermissionDisposition, "Allow", StringComparison.OrdinalIgnoreCase))
                    {
                        WriteLiteral("                                    <span class=\"badge border border-success text-success bg-body-secondary rounded-pill px-3 py-2\">\r\n                                        <i class=\"bi bi-check2 me-1\"></i>");
                        Write(permission.PermissionDisposition);
                        WriteLiteral("\r\n                                    </span>\r\n");
                    }
                    else
                    {
                        WriteLiteral("                                    <span class=\"badge border border-danger text-danger bg-body-secondary rounded-pill px-3 py-2\">\r\n                                        <i class=\"bi bi-ban me-1\"></i>");
                        Write(permission.PermissionDisposition);
                        WriteLiteral("\r\n                                    </span>\r\n");
                    }
                    WriteLiteral("                            </td>\r\n\r\n                            <td>");
                    Write(permission.Permission);
                    WriteLiteral(@"</td>

                            <td>
");
                    // A non-null Namespace takes priority over PageId. If both are null, the
                    // resource cell stays empty. A ResourceName of "*" is shown as the localized
                    // "ALL", so a namespace-wide grant reads "Namespace: ALL".
                    if (permission.Namespace != null)
                    {
                        WriteLiteral("                                    <span>\r\n                                        <span class=\"text-muted\">");
                        Write(NTDLS.Localization.StaticLocalizer.Localize("Namespace"));
                        WriteLiteral(":</span>\r\n                                        ");
                        Write(permission.ResourceName == "*" ? NTDLS.Localization.StaticLocalizer.Localize("ALL") : permission.ResourceName);
                        WriteLiteral("\r\n                                    </span>\r\n");
                    }
                    else if (permission.PageId != null)
                    {
                        WriteLiteral("                                    <span>\r\n                                        <span class=\"text-muted\">");
                        Write(NTDLS.Localization.StaticLocalizer.Localize("Page"));
                        WriteLiteral(":</span>\r\n                                        ");
                        Write(permission.ResourceName == "*" ? NTDLS.Localization.StaticLocalizer.Localize("ALL") : permission.ResourceName);
                        WriteLiteral("\r\n                                    </span>\r\n");
                    }
                    // The permission id is written into a quoted script argument inside the
                    // onclick attribute. removePermission uses it to build the removal URL and
                    // removes this row on success.
                    WriteLiteral("                            </td>\r\n\r\n                            <td class=\"text-nowrap\">\r\n                                <button type=\"button\"\r\n                                        class=\"btn btn-outline-danger btn-sm\"\r\n                                        onclick=\"removePermission(this, \'");
                    Write(permission.Id);
                    WriteLiteral("\')\">\r\n                                    <i class=\"bi bi-trash me-1\"></i>");
                    Write(NTDLS.Localization.StaticLocalizer.Localize("Remove"));
                    WriteLiteral("\r\n                                </button>\r\n                            </td>\r\n                        </tr>\r\n");
                }
                WriteLiteral("                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n");
                // The members card repeats the structure of the permissions card, with its own
                // pager, sort group and row buttons.
                WriteLiteral(@"    <div class=""card shadow-sm"">
        <div class=""card-header d-flex justify-content-between align-items-center flex-wrap gap-2"">
            <span class=""fw-semibold"">
                <i class=""bi bi-people me-2""></i>");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Role Members"));
                WriteLiteral(@"
            </span>
            <div>
                ");
                // This is the same selector as for permissions, but keyed on "Page_Members" and
                // with "mb-3" as its CSS class.
                Write(TightWiki.Plugin.Library.TwPageSelectorGenerator.Generate(Context.Request.QueryString, Model.PaginationPageCount_Members, "Page_Members", "mb-3", Localizer));
                WriteLiteral(@"
            </div>
        </div>

        <div class=""table-responsive"">
            <table id=""membersTable"" class=""table table-striped table-hover align-middle mb-0"">
                <thead class=""table-light"">
                    <tr>
                        <th scope=""col"">
                            <a class=""link-body-emphasis text-decoration-none""
                                   href=""");
                // These sort links use the group "Members", so sorting members is kept apart from
                // sorting permissions. The four columns are keyed AccountName, EmailAddress,
                // FirstName and LastName.
                Write("?" + TightWiki.Plugin.Library.TwQueryStringConverter.OrderHelper(state, "AccountName", "Members"));
                WriteLiteral("\">\r\n                                ");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Display Name"));
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"">
                            <a class=""link-body-emphasis text-decoration-none""
                                   href=""");
                Write("?" + TightWiki.Plugin.Library.TwQueryStringConverter.OrderHelper(state, "EmailAddress", "Members"));
                WriteLiteral("\">\r\n                                ");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Email Address"));
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"">
                            <a class=""link-body-emphasis text-decoration-none""
                                   href=""");
                Write("?" + TightWiki.Plugin.Library.TwQueryStringConverter.OrderHelper(state, "FirstName", "Members"));
                WriteLiteral("\">\r\n                                ");
                Write(NTDLS.Localization.StaticLocalizer.Localize("First Name"));
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"">
                            <a class=""link-body-emphasis text-decoration-none""
                                   href=""");
                Write("?" + TightWiki.Plugin.Library.TwQueryStringConverter.OrderHelper(state, "LastName", "Members"));
                WriteLiteral("\">\r\n                                ");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Last Name"));
                WriteLiteral(@"
                            </a>
                        </th>
                        <th scope=""col"" style=""width: 1%;"" class=""text-nowrap"">
                            ");
                Write(NTDLS.Localization.StaticLocalizer.Localize("Action"));
                WriteLiteral("\r\n                        </th>\r\n                    </tr>\r\n                </thead>\r\n                <tbody>\r\n");
                // One row is written per member. Rows appended by the add-member script use the
                // same five-column layout.
                foreach (var member in Model.Members)
                {
                    // The account link is built from the base path, "/AdminSecurity/Account/" and
                    // the member's Navigation value, not from its UserId.
                    WriteLiteral("                        <tr>\r\n                            <td>\r\n                                <a class=\"text-decoration-none fw-semibold\"\r\n                                       href=\"");
                    Write(WikiConfiguration.BasePath);
                    WriteLiteral("/AdminSecurity/Account/");
                    Write(member.Navigation);
                    WriteLiteral("\">\r\n                                    ");
                    Write(member.AccountName);
                    WriteLiteral("\r\n                                </a>\r\n                            </td>\r\n                            <td>");
                    Write(member.EmailAddress);
                    WriteLiteral("</td>\r\n                            <td>");
                    Write(member.FirstName);
                    WriteLiteral("</td>\r\n                            <td>");
                    Write(member.LastName);
                    WriteLiteral(@"</td>
                            <td class=""text-nowrap"">
                                <button type=""button""
                                        class=""btn btn-outline-danger btn-sm""
                                        onclick=""removeMember(this, '");
                    // UserId is passed to removeMember, which adds it to the role id already
                    // written into the script to form the removal URL.
                    Write(member.UserId);
                    WriteLiteral("\')\">\r\n                                    <i class=\"bi bi-person-dash me-1\"></i>");
                    Write(NTDLS.Localization.StaticLocalizer.Localize("Remove"));
                    WriteLiteral("\r\n                                </button>\r\n                            </td>\r\n                        </tr>\r\n");
                }
                WriteLiteral("                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n");
            }
            // removePermission waits for twConfirm and stops if it resolves falsy. It then POSTs
            // to RemoveRolePermission with the id. A non-OK status shows the response body, or the
            // status code and text when the body is empty or unreadable. A JSON reply without
            // success shows its message, and only on success is the button's row removed.
            WriteLiteral("\r\n<script>\r\n    async function removePermission(button, permissionId) {\r\n        if (!(await twConfirm(");
            // Json.Serialize turns the localized text into a quoted script string literal, so
            // quotes or line breaks in a translation stay inside the string.
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("Are you sure you want to remove the permission from this role?")));
            WriteLiteral(@"))) {
            return;
        }

        const response = await fetch(`");
            // The base path is placed at the start of the fetch template literal, and the
            // permission id is added on the client through the ${permissionId} placeholder.
            Write(WikiConfiguration.BasePath);
            WriteLiteral(@"/AdminSecurity/RemoveRolePermission/${permissionId}`, {
            method: 'POST',
        });

        if (!response.ok) {
            const txt = await response.text().catch(() => '');
            alert('Save failed: ' + (txt || `${response.status} ${response.statusText}`));
            return;
        }

        const result = await response.json();
            if (!result.success) {
            alert(result.message || ");
            // This localized text is used only when the server's reply has success false and an
            // empty or missing message.
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("Removal failed")));
            WriteLiteral(@");
            return;
        }

        button.closest(""tr"").remove();
    }

    async function removeMember(button, userId) {
        if (!(await twConfirm(");
            // removeMember follows the same confirm, POST, check and remove-row steps as
            // removePermission, but its URL names both the role and the user.
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("Are you sure you want to remove the member from this role?")));
            WriteLiteral(@"))) {
            return;
        }

        const response = await fetch(`");
            Write(WikiConfiguration.BasePath);
            WriteLiteral("/AdminSecurity/RemoveRoleMember/");
            // The role id is fixed into the script on the server, while the user id comes from the
            // clicked button. With a role id of 5 and a user id of abc, the request goes to the
            // base path followed by /AdminSecurity/RemoveRoleMember/5/abc.
            Write(Model.Id);
            WriteLiteral(@"/${userId}`, {
            method: 'POST',
        });

        if (!response.ok) {
            const txt = await response.text().catch(() => '');
            alert('Save failed: ' + (txt || `${response.status} ${response.statusText}`));
            return;
        }

        const result = await response.json();
            if (!result.success) {
            alert(result.message || ");
            // This is the fallback text used when member removal reports failure without a
            // message.
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("Removal failed")));
            // escapeHtml replaces "&" first, so the entities added by the later replacements are
            // not escaped a second time. For example, "<" becomes "&lt;" and not "&amp;lt;". A
            // null or undefined value becomes an empty string.
            WriteLiteral(@");
            return;
        }

        button.closest(""tr"").remove();
    }

    function escapeHtml(value) {
        return String(value ?? '')
            .replace(/&/g, '&amp;')
            .replace(/</g, '&lt;')
            .replace(/>/g, '&gt;')
            .replace(/""/g, '&quot;')
            .replace(/'/g, '&#39;');
    }
</script>

<div class=""modal"" tabindex=""-1"" id=""addPermissionToRoleModal"" aria-labelledby=""addPermissionToRoleModalLabel"" aria-hidden=""true"">
    <div class=""modal-dialog modal-xl modal-dialog-scrollable"">
        <div class=""modal-content"">
            <div class=""modal-header"">
                <h5 class=""modal-title"" id=""addPermissionToRoleModalLabel"">");
            // The add-permission modal holds a resource-type radio pair and four empty select
            // elements. The shown-event script fills the selects, and the Add button handler reads
            // them.
            Write(NTDLS.Localization.StaticLocalizer.Localize("Add Permission to Role"));
            WriteLiteral("</h5>\r\n                <button type=\"button\" class=\"btn-close\" data-bs-dismiss=\"modal\"");
            // The Close button's aria-label is written through the attribute writer, so the
            // localized "Close" is encoded as an attribute value.
            BeginWriteAttribute("aria-label", " aria-label=\"", 12831, "\"", 12862, 1);
            WriteAttributeValue("", 12844, NTDLS.Localization.StaticLocalizer.Localize("Close"), 12844, 18, false);
            EndWriteAttribute();
            WriteLiteral(@"></button>
            </div>

            <div class=""modal-body p-3"">
                <div class=""mb-3"">
                    <label class=""form-label fw-bold mt-2"">");
            // The two radios share the name addPermissionToRoleModalMode and hold the values
            // "page" and "namespace". The page option is checked in the markup, which matches the
            // page div being visible first.
            Write(NTDLS.Localization.StaticLocalizer.Localize("Resource type"));
            WriteLiteral(@"</label><br />
                    <div class=""form-check form-check-inline"">
                        <input class=""form-check-input"" type=""radio"" name=""addPermissionToRoleModalMode"" id=""addPermissionToRoleModalModePage"" value=""page"" checked>
                        <label class=""form-check-label"" for=""addPermissionToRoleModalModePage"">");
            Write(NTDLS.Localization.StaticLocalizer.Localize("Wiki Page"));
            WriteLiteral(@"</label>
                    </div>
                    <div class=""form-check form-check-inline"">
                        <input class=""form-check-input"" type=""radio"" name=""addPermissionToRoleModalMode"" id=""addPermissionToRoleModalModeNamespace"" value=""namespace"">
                        <label class=""form-check-label"" for=""addPermissionToRoleModalModeNamespace"">");
            Write(NTDLS.Localization.StaticLocalizer.Localize("Namespace"));
            WriteLiteral(@"</label>
                    </div>
                </div>

                <div>
                    <label for=""addPermissionToRoleModalPageDisposition"" class=""form-label fw-bold mt-2"">");
            Write(NTDLS.Localization.StaticLocalizer.Localize("Disposition"));
            // This select starts empty. On the first show it becomes a select2 list filled from
            // Model.PermissionDispositions.
            WriteLiteral(@"</label>
                    <select id=""addPermissionToRoleModalPageDisposition"" style=""width: 100%""></select>
                </div>

                <div>
                    <label for=""addPermissionToRoleModalPermission"" class=""form-label fw-bold mt-2"">");
            Write(NTDLS.Localization.StaticLocalizer.Localize("Permission"));
            WriteLiteral(@"</label>
                    <select id=""addPermissionToRoleModalPermission"" style=""width: 100%""></select>
                </div>

                <div id=""addPermissionToRoleModalPageDiv"">
                    <label for=""addPermissionToRoleModalPage"" class=""form-label fw-bold mt-2"">");
            Write(NTDLS.Localization.StaticLocalizer.Localize("Page"));
            // The namespace picker starts hidden with display none. The radio change handler and
            // the reset on later shows switch it against the page picker, so only one of the two
            // is visible at a time.
            WriteLiteral(@"</label>
                    <select id=""addPermissionToRoleModalPage"" style=""width: 100%""></select>
                </div>

                <div id=""addPermissionToRoleModalNamespaceDiv"" style=""display: none;"">
                    <label for=""addPermissionToRoleModalNamespace"" class=""form-label fw-bold mt-2"">");
            Write(NTDLS.Localization.StaticLocalizer.Localize("Namespace"));
            WriteLiteral(@"</label>
                    <select id=""addPermissionToRoleModalNamespace"" style=""width: 100%""></select>
                </div>
            </div>

            <div class=""modal-footer"">
                <div class=""container-fluid"">
                    <em class=""small""></em>
                    <button type=""button"" class=""btn btn-success"" id=""addPermissionToRoleModalInsertButton"">");
            // The Add button does not submit the form. Its click handler, further down, checks the
            // selections and POSTs JSON instead.
            Write(NTDLS.Localization.StaticLocalizer.Localize("Add"));
            // Bootstrap builds the modal object once per page load. The initialized flag starts
            // undefined, so the first shown event sets up select2 and the radio listeners. Every
            // later show only restores the defaults and returns, which prevents select2 and the
            // radio change listeners from being attached twice.
            WriteLiteral(@"</button>
                </div>
            </div>
        </div>
    </div>
</div>

<script>
    //addPermissionToRoleModal Modal

    const addPermissionToRoleModal = new bootstrap.Modal('#addPermissionToRoleModal');
    var addPermissionToRoleModalInitialized;

    //addPermissionToRoleModal modal has been shown.
    document.getElementById('addPermissionToRoleModal').addEventListener('shown.bs.modal', function() {
        if (addPermissionToRoleModalInitialized)
        {
            // Reset the defaults on the modal:
            document.getElementById('addPermissionToRoleModalModePage').checked = true;

            document.getElementById('addPermissionToRoleModalPageDiv').style.display = 'block';
            document.getElementById('addPermissionToRoleModalNamespaceDiv').style.display = 'none';

            $('#addPermissionToRoleModalPageDisposition').val(null).trigger('change');
            $('#addPermissionToRoleModalPermission').val(null).trigger('change');
        ");
            // The reset path also clears the page and namespace pickers before returning. Setup is
            // placed in the shown event, and the disposition select is given the modal as
            // dropdownParent, so its dropdown opens inside the modal.
            WriteLiteral("    $(\'#addPermissionToRoleModalPage\').val(null).trigger(\'change\');\r\n            $(\'#addPermissionToRoleModalNamespace\').val(null).trigger(\'change\');\r\n\r\n            return;\r\n        }\r\n\r\n        $(\'#addPermissionToRoleModalPageDisposition\').select2({\r\n            placeholder: ");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("Select a disposition")));
            WriteLiteral(",\r\n            width: \'100%\',\r\n            data: ");
            // Each disposition becomes an object with id and text, the shape select2 expects for
            // local data. A disposition with Id 1 and Name "Allow" becomes
            // {"id":1,"text":"Allow"}.
            Write(Json.Serialize(Model.PermissionDispositions.Select(d => new { id = d.Id, text = d.Name })));
            WriteLiteral(@",
            allowClear: true,
            dropdownParent: $('#addPermissionToRoleModal'),
        }).on('change', function () {
            $(this).valid && $(this).valid();
        });

        $('#addPermissionToRoleModalPermission').select2({
            placeholder: ");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("Select a permission")));
            WriteLiteral(",\r\n            width: \'100%\',\r\n            data: ");
            // Permissions are turned into the same id/text shape. The change handler calls valid
            // only when a validation plugin has added that method to the element.
            Write(Json.Serialize(Model.Permissions.Select(d => new { id = d.Id, text = d.Name })));
            WriteLiteral(@",
            allowClear: true,
            dropdownParent: $('#addPermissionToRoleModal'),
        }).on('change', function () {
            $(this).valid && $(this).valid();
        });

        $('#addPermissionToRoleModalPage').select2({
            dropdownParent: $('#addPermissionToRoleModal'),
            placeholder: ");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("Select a page")));
            // minimumInputLength 0 lets the page list be queried as soon as the dropdown opens,
            // without typing. Requests wait 250 ms after typing, send the term as q with
            // showCatchAll true, and responses are mapped to id/text items. select2 caches results
            // per term.
            WriteLiteral(",\r\n            minimumInputLength: 0,\r\n            ajax: {\r\n                url: \'");
            Write(WikiConfiguration.BasePath);
            WriteLiteral(@"/AdminSecurity/AutocompletePage',
                dataType: 'json',
                delay: 250,
                data: function(params) {
                    return {
                        q: params.term,
                        showCatchAll: true
                    };
                },
                processResults: function(data) {
                    return {
                        results: data.map(item => ({
                            id: item.id,
                            text: item.text
                        }))
                    };
                },
                cache: true
            }
        });

        $('#addPermissionToRoleModalNamespace').select2({
            dropdownParent: $('#addPermissionToRoleModal'),
            placeholder: ");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("Select a namespace")));
            // The namespace picker queries AutocompleteNamespace with the same parameters and
            // mapping as the page picker, so both ask the server to include the catch-all entry.
            WriteLiteral(",\r\n            minimumInputLength: 0,\r\n            ajax: {\r\n                url: \'");
            Write(WikiConfiguration.BasePath);
            WriteLiteral(@"/AdminSecurity/AutocompleteNamespace',
                dataType: 'json',
                delay: 250,
                data: function(params) {
                    return {
                        q: params.term,
                        showCatchAll: true
                    };
                },
                processResults: function(data) {
                    return {
                        results: data.map(item => ({
                            id: item.id,
                            text: item.text
                        }))
                    };
                },
                cache: true
            }
        });

        document.querySelectorAll('input[name=""addPermissionToRoleModalMode""]').forEach(radio => {
            radio.addEventListener('change', () => {
                const mode = document.querySelector('input[name=""addPermissionToRoleModalMode""]:checked').value;
                if (mode === 'page') {
                    document.getElementById('addPermission");
            // The radio change handler reads whichever radio is checked and shows the matching
            // picker div. After it is attached, all four selects are cleared and the flag is set,
            // so the next show takes the reset path.
            WriteLiteral(@"ToRoleModalPageDiv').style.display = 'block';
                    document.getElementById('addPermissionToRoleModalNamespaceDiv').style.display = 'none';
                } else {
                    document.getElementById('addPermissionToRoleModalPageDiv').style.display = 'none';
                    document.getElementById('addPermissionToRoleModalNamespaceDiv').style.display = 'block';
                }
            });
        });

        $('#addPermissionToRoleModalPageDisposition').val(null).trigger('change');
        $('#addPermissionToRoleModalPermission').val(null).trigger('change');
        $('#addPermissionToRoleModalPage').val(null).trigger('change');
        $('#addPermissionToRoleModalNamespace').val(null).trigger('change');

        addPermissionToRoleModalInitialized = true;
    });

    //User clicked the add button on the addPermissionToRoleModal
    document.getElementById('addPermissionToRoleModalInsertButton').addEventListener('click', async function () {

        let d");
            // select2('data') returns an array of the selected items. Checks run in order:
            // disposition first, then permission, then the picker for the checked mode, and only
            // the first missing choice is reported. Only the id of the first selected item of each
            // select is sent.
            WriteLiteral("isposition = $(\'#addPermissionToRoleModalPageDisposition\').select2(\'data\');\r\n        let permission = $(\'#addPermissionToRoleModalPermission\').select2(\'data\');\r\n        let page = $(\'#addPermissionToRoleModalPage\').select2(\'data\');\r\n        let namespace = $(\'#addPermissionToRoleModalNamespace\').select2(\'data\');\r\n\r\n        let pageId;\r\n        let namespaceId;\r\n\r\n        if (!disposition || disposition.length <= 0) {\r\n            alert(");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("You must select a permission disposition.")));
            WriteLiteral(@");
            return;
        }
        if (!permission || permission.length <= 0) {
            alert(");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("You must select a permission.")));
            WriteLiteral(@");
            return;
        }

        if(document.getElementById('addPermissionToRoleModalModePage').checked == true)
        {
            if (!page || page.length <= 0) {
                alert(");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("You must select a page.")));
            WriteLiteral(@");
                return;
            }
            pageId = page[0].id;
        }
        else if(document.getElementById('addPermissionToRoleModalModeNamespace').checked == true)
        {
            if (!namespace || namespace.length <= 0) {
                alert(");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("You must select a namespace.")));
            WriteLiteral(@");
                return;
            }
            namespaceId = namespace[0].id;
        }
        else{
            alert(");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("You must select either page or namespace.")));
            // Only one of pageId and namespaceId is assigned, and JSON.stringify leaves out
            // properties whose value is undefined. In page mode with page id 42, the body carries
            // roleId, permissionId, permissionDispositionId and pageId 42, with no namespace key.
            WriteLiteral(");\r\n        }\r\n\r\n        const payload = {\r\n            roleId: ");
            Write(Model.Id);
            WriteLiteral(@",
            permissionId: permission[0].id,
            permissionDispositionId: disposition[0].id,
            namespace: namespaceId,
            pageId: pageId
        };

        const response = await fetch('");
            Write(WikiConfiguration.BasePath);
            // The JSON body is POSTed to AddRolePermission. A non-OK status or a reply with
            // success false shows an alert and keeps the modal open. A reply with alreadyExists
            // shows its own alert and adds no row.
            WriteLiteral(@"/AdminSecurity/AddRolePermission', {
            method: 'POST',
            headers: {
                'Content-Type': 'application/json'
            },
            body: JSON.stringify(payload)
        });

        if (!response.ok) {
            const txt = await response.text().catch(() => '');
            alert('Save failed: ' + (txt || `${response.status} ${response.statusText}`));
            return;
        }

        const result = await response.json();
            if (!result.success) {
            alert(result.message || 'Save failed.');
            return;
        }

        if(result.alreadyExists)
        {
            alert(");
            // When the role already holds the permission, no row is added and the modal stays
            // open.
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("The role already has the specified permission.")));
            // The new row is built from result.permission using the same rules as the
            // server-rendered rows. Disposition is compared in lower case with "allow", namespace
            // takes priority over pageId, and "*" is shown as ALL. Values from the reply pass
            // through escapeHtml before they are put into innerHTML.
            WriteLiteral(")\r\n            return;\r\n        }\r\n        const tableBody = document.querySelector(\"#permissionsTable tbody\");\r\n\r\n        const newRow = document.createElement(\"tr\");\r\n\r\n        newRow.innerHTML = `\r\n            <td>\r\n                ${\r\n                    result.permission.permissionDisposition.toLowerCase() === \"allow\"\r\n                        ? `<span class=\"badge border border-success text-success bg-body-secondary rounded-pill px-3 py-2\"><i class=\"bi bi-check2 me-1\"></i>${escapeHtml(result.permission.permissionDisposition)}</span>`                        \r\n                        : `<span class=\"badge border border-danger text-danger bg-body-secondary rounded-pill px-3 py-2\"><i class=\"bi bi-ban me-1\"></i>${escapeHtml(result.permission.permissionDisposition)}</span>`\r\n                }\r\n            </td>\r\n            <td>${escapeHtml(result.permission.permission)}</td>\r\n            <td>\r\n                ${\r\n                    result.permission.namespace\r\n                        ? `<span><span class=\"text-muted\">Namespace:</span> ${result");
            WriteLiteral(@".permission.resourceName === ""*"" ? ""ALL"" : escapeHtml(result.permission.resourceName)}</span>`
                        : result.permission.pageId
                            ? `<span><span class=""text-muted"">Page:</span> ${result.permission.resourceName === ""*"" ? ""ALL"" : escapeHtml(result.permission.resourceName)}</span>`
                            : """"
                }
            </td>

            <td class=""text-nowrap"">
                <button type=""button""
                        class=""btn btn-outline-danger btn-sm""
                        onclick=""removePermission(this, '${escapeHtml(result.permission.id)}')"">
                    <i class=""bi bi-trash me-1""></i>");
            // The localized Remove label is fixed into the row template on the server, so rows
            // added here get the same label as the rendered ones.
            Write(NTDLS.Localization.StaticLocalizer.Localize("Remove"));
            // The row is appended at the end of the current table page, whatever sort order is
            // active, and the modal is hidden only after the append.
            WriteLiteral(@"
                </button>
            </td>
        `;

        tableBody.appendChild(newRow);
        addPermissionToRoleModal.hide();
    });
</script>

<div class=""modal"" tabindex=""-1"" id=""addMemberToRoleModal"" aria-labelledby=""addMemberToRoleModalLabel"" aria-hidden=""true"">
    <div class=""modal-dialog modal-xl modal-dialog-scrollable"">
        <div class=""modal-content"">
            <div class=""modal-header"">
                <h5 class=""modal-title"" id=""addMemberToRoleModalLabel"">");
            // The add-member modal has a single account select, which the script below turns into
            // a server-backed select2 search.
            Write(NTDLS.Localization.StaticLocalizer.Localize("Add Member to Role"));
            WriteLiteral("</h5>\r\n                <button type=\"button\" class=\"btn-close\" data-bs-dismiss=\"modal\"");
            BeginWriteAttribute("aria-label", " aria-label=\"", 25565, "\"", 25596, 1);
            WriteAttributeValue("", 25578, NTDLS.Localization.StaticLocalizer.Localize("Close"), 25578, 18, false);
            EndWriteAttribute();
            WriteLiteral(@"></button>
            </div>

            <div class=""modal-body p-3"">
                <div>
                    <label for=""addMemberToRoleModalAccount"" class=""form-label fw-bold"">");
            Write(NTDLS.Localization.StaticLocalizer.Localize("Account"));
            WriteLiteral(@"</label>
                    <select id=""addMemberToRoleModalAccount"" style=""width: 100%""></select>
                </div>
            </div>

            <div class=""modal-footer"">
                <div class=""container-fluid"">
                    <em class=""small""></em>
                    <button type=""button"" class=""btn btn-success"" id=""addMemberToRoleModalInsertButton"">");
            Write(NTDLS.Localization.StaticLocalizer.Localize("Add"));
            // The member modal follows the same rule as the permission modal: setup runs on the
            // first shown event, and later shows only clear the account select. The account search
            // sends only q to AutoCompleteAccount, with no catch-all flag.
            WriteLiteral(@"</button>
                </div>
            </div>
        </div>
    </div>
</div>

<script>
    //addMemberToRoleModal Modal

    const addMemberToRoleModal = new bootstrap.Modal('#addMemberToRoleModal');
    var addMemberToRoleModalInitialized;

    //addMemberToRoleModal modal has been shown.
    document.getElementById('addMemberToRoleModal').addEventListener('shown.bs.modal', function() {
        if (addMemberToRoleModalInitialized)
        {
            // Reset the defaults on the modal:
            $('#addMemberToRoleModalAccount').val(null).trigger('change');
            return;
        }
        $('#addMemberToRoleModalAccount').select2({
            dropdownParent: $('#addMemberToRoleModal'),
            placeholder: ");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("Select an account")));
            WriteLiteral(",\r\n            minimumInputLength: 0,\r\n            ajax: {\r\n                url: \'");
            Write(WikiConfiguration.BasePath);
            WriteLiteral(@"/AdminSecurity/AutoCompleteAccount',
                dataType: 'json',
                delay: 250,
                data: function(params) {
                    return {
                        q: params.term
                    };
                },
                processResults: function(data) {
                    return {
                        results: data.map(item => ({
                            id: item.id,
                            text: item.text
                        }))
                    };
                },
                cache: true
            }
        });

        $('#addMemberToRoleModalAccount').val(null).trigger('change');

        addMemberToRoleModalInitialized = true;
    });

    //User clicked the add button on the addMemberToRoleModal
    document.getElementById('addMemberToRoleModalInsertButton').addEventListener('click', async function () {

        let account = $('#addMemberToRoleModalAccount').select2('data');

        if (account.length ");
            // The handler stops with an alert when no account is selected. Otherwise it sends only
            // the first selected account's id.
            WriteLiteral("<= 0) {\r\n            alert(");
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("You must select an account.")));
            // The payload pairs the role id, written into the script on the server, with the
            // chosen account id.
            WriteLiteral(");\r\n            return;\r\n        }\r\n\r\n        const payload = {\r\n            roleId: ");
            Write(Model.Id);
            WriteLiteral(@",
            userId: account[0].id,
        };

        const response = await fetch('");
            Write(WikiConfiguration.BasePath);
            // The member is POSTed as JSON to AddRoleMember. Its reply is handled with the same
            // non-OK, success and alreadyExists checks as the permission add.
            WriteLiteral(@"/AdminSecurity/AddRoleMember', {
            method: 'POST',
            headers: {
                'Content-Type': 'application/json'
            },
            body: JSON.stringify(payload)
        });

        if (!response.ok) {
            const txt = await response.text().catch(() => '');
            alert('Save failed: ' + (txt || `${response.status} ${response.statusText}`));
            return;
        }

        const result = await response.json();
            if (!result.success) {
            alert(result.message || 'Save failed.');
            return;
        }

        if(result.alreadyExists)
        {
            alert(");
            // When the account is already a member, no row is added and the modal stays open.
            Write(Json.Serialize(NTDLS.Localization.StaticLocalizer.Localize("The account is already a member of the specified role.")));
            // The new member row takes its values from result.membership. The account link is
            // built like the rendered one, from the base path and the navigation value, with each
            // value escaped before it goes into innerHTML.
            WriteLiteral(")\r\n            return;\r\n        }\r\n\r\n        const tableBody = document.querySelector(\"#membersTable tbody\");\r\n        const newRow = document.createElement(\"tr\");\r\n\r\n        newRow.innerHTML = `\r\n            <td><a href=\"");
            Write(WikiConfiguration.BasePath);
            WriteLiteral(@"/AdminSecurity/Account/${escapeHtml(result.membership.navigation)}"">${escapeHtml(result.membership.accountName)}</a></td>
            <td>${escapeHtml(result.membership.emailAddress)}</td>
            <td>${escapeHtml(result.membership.firstName)}</td>
            <td>${escapeHtml(result.membership.lastName)}</td>

            <td class=""text-nowrap"">
                <button type=""button""
                        class=""btn btn-outline-danger btn-sm""
                        onclick=""removeMember(this, '${escapeHtml(result.membership.userId)}')"">
                    <i class=""bi bi-person-dash me-1""></i>");
            Write(NTDLS.Localization.StaticLocalizer.Localize("Remove"));
            // The row is appended to the members table, and only then is the modal hidden.
            WriteLiteral("\r\n                </button>\r\n            </td>\r\n        `;\r\n\r\n        tableBody.appendChild(newRow);\r\n\r\n        addMemberToRoleModal.hide();\r\n    });\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The base path from this configuration prefixes every link, fetch URL and autocomplete
        /// URL on the page. Like the other injected properties, it is set when the page is
        /// activated, before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::TightWiki.Plugin.TwConfiguration WikiConfiguration { get; private set; } = default!;
        /// <summary>
        /// This localizer is passed only to the two page selectors. All other text is localized
        /// through the static localizer.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::TightWiki.Plugin.Interfaces.ITwSharedLocalizationText Localizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        /// <summary>
        /// The JSON helper turns localized strings and select option lists into script literals
        /// throughout the page's scripts.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// The HTML helper opens the POST form and writes the antiforgery token inside it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<global::TightWiki.ViewModels.AdminSecurity.RoleViewModel> Html { get; private set; } = default!;
    }
}
