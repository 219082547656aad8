/*
 * Backs the administrator security screens: account listing, a role's rules and members, an
 * account's rules and role memberships, and the JSON endpoints that add or remove them. Reads fill
 * view models from SecurityRepository and UsersRepository. Screens with two paged grids give each
 * grid its own query-string prefix, so sorting or paging one leaves the other alone. The first
 * argument of GetRules, AddRule and RemoveRule picks role rules (true) or account rules (false),
 * and roles are keyed by id while accounts go as their user id in string form. Write endpoints
 * always report success and flag duplicates with alreadyExists, and the autocomplete endpoints
 * return id/text pairs, optionally led by a "*" entry.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Library;
using TightWiki.Repository;
using TightWiki.ViewModels.AdminSecurity;

namespace TightWiki.Controllers
{
    /// <summary>
    /// The security screens: accounts, a role's rules and members, an account's rules and roles.
    /// Members of Administrator only.
    /// </summary>
    [Route("AdminSecurity")]
    public class AdminSecurityController : TwController<AdminSecurityController>
    {
        /// <summary>
        /// This one sort map is shared by the rule grids on the role and account screens, linking
        /// each column name to its SQL column.
        /// </summary>
        private static readonly Dictionary<string, string> RuleOrder = new()
        {
            ["Disposition"] = "D.Name", ["Permission"] = "P.Name", ["Resource"] = "ResourceName"
        };

        public AdminSecurityController(ILogger<ITwEngine> logger, ITwSharedLocalizationText localizer,
            SignInManager<IdentityUser> signInManager, TwConfiguration wikiConfiguration,
            UserManager<IdentityUser> userManager, ITwDatabaseManager databaseManager)
            : base(logger, signInManager, userManager, localizer, wikiConfiguration, databaseManager)
        {
        }

        /// <summary>
        /// Every use builds a new SecurityRepository over the same DatabaseManager, so an action
        /// that reads it several times gets several instances.
        /// </summary>
        private SecurityRepository Security => new(DatabaseManager);

        protected override bool AdministratorsOnly => true;

        [HttpGet("Accounts")]
        public async Task<IActionResult> Accounts(string? searchString)
        {
            // Accounts are sorted by account name unless the query string names one of these
            // columns.
            var order = TwQueryStringConverter.SqlOrder(Request.Query, "", new()
            {
                ["Account"] = "P.AccountName", ["FirstName"] = "P.FirstName", ["LastName"] = "P.LastName", ["Country"] = "P.Country",
                ["TimeZone"] = "P.TimeZone", ["EmailAddress"] = "U.Email", ["Created"] = "P.CreatedDate"
            }, "P.AccountName ASC");
            // The repository applies the search and the paging, and returns the page count
            // alongside the rows.
            var (users, pageCount) = await new UsersRepository(DatabaseManager).GetAccounts(searchString, order,
                TwQueryStringConverter.PageNumber(Request.Query), WikiConfiguration.PaginationSize);
            // Created dates are shown in the session's time zone.
            users.ForEach(user => user.CreatedDate = SessionState.LocalizeDateTime(user.CreatedDate));
            // A missing search string becomes empty, so the view always has text to show.
            return View(new AccountsViewModel { SearchString = searchString ?? string.Empty, Users = users, PaginationPageCount = pageCount });
        }

        [HttpGet("Role/{name}")]
        public async Task<IActionResult> Role(string name)
        {
            // The role is looked up by name, and an unknown name gives 404 before any rules or
            // members are read.
            var role = await Security.GetRoleByName(name);
            if (role == null)
            {
                return NotFound();
            }

            // The "Permissions" prefix keeps this grid's sort and page apart from the members
            // grid's "Members" prefix on the same screen.
            var (rules, rulePages) = await Security.GetRules(true, role.Id,
                TwQueryStringConverter.SqlOrder(Request.Query, "Permissions", RuleOrder, "P.Name ASC"),
                TwQueryStringConverter.PageNumber(Request.Query, "Permissions"), WikiConfiguration.PaginationSize);
            var (members, memberPages) = await Security.GetRoleMembers(role.Id,
                TwQueryStringConverter.SqlOrder(Request.Query, "Members", new()
                {
                    ["AccountName"] = "P.AccountName", ["EmailAddress"] = "U.Email", ["FirstName"] = "P.FirstName", ["LastName"] = "P.LastName"
                }, "P.AccountName ASC"),
                TwQueryStringConverter.PageNumber(Request.Query, "Members"), WikiConfiguration.PaginationSize);

            // The full lists of permissions and dispositions are sent together with the role's
            // assigned rules.
            return View(new RoleViewModel
            {
                Id = role.Id,
                Name = role.Name,
                IsBuiltIn = role.IsBuiltIn,
                AssignedPermissions = rules,
                Members = members,
                Permissions = await Security.GetPermissions(),
                PermissionDispositions = await Security.GetPermissionDispositions(),
                PaginationPageCount_Permissions = rulePages,
                PaginationPageCount_Members = memberPages
            });
        }

        [HttpGet("AccountRoles/{navigation}")]
        public async Task<IActionResult> AccountRoles(string navigation)
        {
            // The account is found by its navigation value, and an unknown value gives 404.
            var account = await new UsersRepository(DatabaseManager).GetAccountByNavigation(navigation);
            if (account == null)
            {
                return NotFound();
            }

            // The same rule query as for roles, with false and the user id as a string selecting
            // the account's own rules.
            var (rules, rulePages) = await Security.GetRules(false, account.UserId.ToString(),
                TwQueryStringConverter.SqlOrder(Request.Query, "Permissions", RuleOrder, "P.Name ASC"),
                TwQueryStringConverter.PageNumber(Request.Query, "Permissions"), WikiConfiguration.PaginationSize);
            var (memberships, membershipPages) = await Security.GetMemberships(account.UserId,
                TwQueryStringConverter.SqlOrder(Request.Query, "Memberships", new() { ["Role"] = "R.Name" }, "R.Name ASC"),
                TwQueryStringConverter.PageNumber(Request.Query, "Memberships"), WikiConfiguration.PaginationSize);

            // The memberships grid's page count goes into the property named for members.
            return View(new AccountRolesViewModel
            {
                Id = account.UserId,
                AccountName = account.AccountName,
                AssignedPermissions = rules,
                Memberships = memberships,
                Permissions = await Security.GetPermissions(),
                PermissionDispositions = await Security.GetPermissionDispositions(),
                PaginationPageCount_Permissions = rulePages,
                PaginationPageCount_Members = membershipPages
            });
        }

        [HttpPost("AddRolePermission")]
        public async Task<IActionResult> AddRolePermission([FromBody] AddPermissionRequest request)
        {
            // AddRule returns null when the rule already exists, which becomes alreadyExists.
            // Success is reported either way.
            var permission = await Security.AddRule(true, request.RoleId, request.PermissionId,
                request.PermissionDispositionId, request.Namespace, request.PageId);
            return Json(new { success = true, alreadyExists = permission == null, permission });
        }

        [HttpPost("RemoveRolePermission/{id:int}")]
        public async Task<IActionResult> RemoveRolePermission(int id)
        {
            // Removes a rule by its id; true marks it as a role rule.
            await Security.RemoveRule(true, id);
            return Json(new { success = true });
        }

        [HttpPost("AddAccountPermission")]
        public async Task<IActionResult> AddAccountPermission([FromBody] AddPermissionRequest request)
        {
            // The account's user id goes as a string, matching how account rules are keyed in
            // GetRules.
            var permission = await Security.AddRule(false, request.UserId.ToString(), request.PermissionId,
                request.PermissionDispositionId, request.Namespace, request.PageId);
            return Json(new { success = true, alreadyExists = permission == null, permission });
        }

        [HttpPost("RemoveAccountPermission/{id:int}")]
        public async Task<IActionResult> RemoveAccountPermission(int id)
        {
            await Security.RemoveRule(false, id);
            return Json(new { success = true });
        }

        [HttpPost("AddRoleMember")]
        public async Task<IActionResult> AddRoleMember([FromBody] AddMemberRequest request)
        {
            // A false result means the account was already a member. The profile is read and
            // returned in both cases.
            var added = await Security.AddRoleMember(request.RoleId, request.UserId);
            var membership = await new UsersRepository(DatabaseManager).GetBasicProfileByUserId(request.UserId);
            return Json(new { success = true, alreadyExists = !added, membership });
        }

        /// <summary>
        /// Makes the account a member of a role; the screen's new row reads the role's id as "id".
        /// </summary>
        [HttpPost("AddAccountMembership")]
        public async Task<IActionResult> AddAccountMembership([FromBody] AddMemberRequest request)
        {
            var added = await Security.AddRoleMember(request.RoleId, request.UserId);
            // The role name is found in the full role list; it is null if no role has that id.
            var name = (await Security.GetRoles(null)).FirstOrDefault(role => role.Id == request.RoleId)?.Name;
            // The role id is sent both as id and as roleId.
            return Json(new { success = true, alreadyExists = !added, membership = new { id = request.RoleId, roleId = request.RoleId, name } });
        }

        [HttpPost("RemoveRoleMember/{roleId:int}/{userId:guid}")]
        public async Task<IActionResult> RemoveRoleMember(int roleId, Guid userId)
        {
            await Security.RemoveRoleMember(roleId, userId);
            return Json(new { success = true });
        }

        [HttpPost("DeleteRole/{id:int}")]
        public async Task<IActionResult> DeleteRole(int id, [FromForm] string redirectUrl)
        {
            await Security.DeleteRole(id);
            // LocalRedirect accepts only a local URL.
            return LocalRedirect(redirectUrl);
        }

        /// <summary>
        /// Pages whose name holds the text; with showCatchAll, "*" (every page) first.
        /// </summary>
        [HttpGet("AutocompletePage")]
        public async Task<IActionResult> AutocompletePage(string? q, bool showCatchAll)
        {
            // Results are capped at the configured page size.
            var pages = await new PageRepository(DatabaseManager).GetPagesByName(q, WikiConfiguration.PaginationSize);
            // Page ids are sent as strings, so they share a shape with the "*" entry.
            return Json(CatchAll(showCatchAll).Concat(pages.Select(page => new { id = page.Id.ToString(), text = page.Name })));
        }

        /// <summary>
        /// Namespaces that hold the text; with showCatchAll, "*" (every namespace) first.
        /// </summary>
        [HttpGet("AutocompleteNamespace")]
        public async Task<IActionResult> AutocompleteNamespace(string? q, bool showCatchAll)
        {
            var namespaces = await new PageRepository(DatabaseManager).GetNamespacesByName(q, WikiConfiguration.PaginationSize);
            return Json(CatchAll(showCatchAll).Concat(namespaces.Select(name => new { id = name, text = name })));
        }

        /// <summary>
        /// Without showCatchAll the sequence is empty, so only real matches are returned.
        /// </summary>
        private static IEnumerable<object> CatchAll(bool showCatchAll)
            => showCatchAll ? [new { id = "*", text = "*" }] : [];

        [HttpGet("AutoCompleteAccount")]
        public async Task<IActionResult> AutoCompleteAccount(string? q)
        {
            // Only the first page is used, sorted by account name and capped at the page size; the
            // page count is ignored.
            var (accounts, _) = await new UsersRepository(DatabaseManager).GetAccounts(q, "P.AccountName ASC", 1, WikiConfiguration.PaginationSize);
            // The text shows the account name and email address together.
            return Json(accounts.Select(account => new { id = account.UserId, text = $"{account.AccountName} ({account.EmailAddress})" }));
        }

        [HttpGet("AutoCompleteRole")]
        public async Task<IActionResult> AutoCompleteRole(string? q)
            => Json((await Security.GetRoles(q)).Select(role => new { id = role.Id, text = role.Name }));
    }
}
