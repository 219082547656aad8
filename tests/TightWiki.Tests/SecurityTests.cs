/*
 * Tests the administrator screens under /AdminSecurity: listing accounts, role rules and members,
 * per-account memberships and page rules, and refusing everyone who is not an administrator. Post
 * sends a JSON body, requires a success status and returns the parsed reply. Count reads one
 * number from the database to confirm what a request wrote. Session builds a TwSessionState for a
 * user outside any request, so each call reflects the rules stored at that moment.
 */
using Dapper;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Net;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Json;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Models;
using TightWiki.Repository;

namespace TightWiki.Tests
{
    public class SecurityTests : IClassFixture<WikiFactory>
    {
        private readonly WikiFactory _factory;

        public SecurityTests(WikiFactory factory)
        {
            _factory = factory;
        }

        private static async Task<JsonElement> Post(HttpClient client, string url, object? body = null)
        {
            // A null body sends a POST with no content, as the remove routes take their ids from
            // the path.
            var response = await client.PostAsync(url, body == null ? null : JsonContent.Create(body));
            // Throws on any non-success status, so every Post also checks that the request
            // succeeded.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<JsonElement>();
        }

        private async Task<long> Count(string sql, object parameters)
        {
            using var connection = _factory.DatabaseManager.CreateConnection();
            return await connection.ExecuteScalarAsync<long>(sql, parameters);
        }

        private async Task<TwSessionState> Session(Guid userId)
        {
            var context = new DefaultHttpContext();
            // An identity with only the user id claim. A non-null authentication type makes it
            // authenticated.
            context.User = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.NameIdentifier, userId.ToString())], "Test"));
            using var scope = _factory.Services.CreateScope();
            // Each call builds a new session from the database, so rules added or removed since
            // the last call are seen.
            return await new TwSessionState().Hydrate(scope.ServiceProvider.GetRequiredService<ILogger<ITwEngine>>(),
                scope.ServiceProvider.GetRequiredService<SignInManager<IdentityUser>>(), context,
                _factory.Services.GetRequiredService<TwConfiguration>(), _factory.DatabaseManager);
        }

        [Fact]
        public async Task Accounts_lists_searches_and_sorts_by_email()
        {
            var admin = await _factory.CreateSignedInClient("acc-admin@example.com", "Administrator");
            await _factory.CreateUser("acc-zed@example.net");

            var all = await admin.GetStringAsync("/AdminSecurity/Accounts?OrderBy=EmailAddress&OrderByDirection=desc");
            // In descending email order the acc-zed account comes before the acc-admin account.
            Assert.True(all.IndexOf("acc-zed@example.net") < all.IndexOf("acc-admin@example.com"));
            // Searching for the domain fragment matches only the .net account.
            var found = await admin.GetStringAsync("/AdminSecurity/Accounts?SearchString=example.net");
            Assert.Contains("acc-zed@example.net", found);
            Assert.DoesNotContain("acc-admin@example.com", found);
        }

        [Fact]
        public async Task Role_screen_adds_and_removes_rules_and_members_and_deletes_only_roles_not_built_in()
        {
            var admin = await _factory.CreateSignedInClient("role-admin@example.com", "Administrator");
            var userId = await _factory.CreateUser("role-member@example.com", "Member");
            // A page in the Guide namespace, so namespace autocomplete has something to find.
            await new PageRepository(_factory.DatabaseManager).SavePage(new TwPage { Name = "Guide :: Start", Navigation = "guide::start", Namespace = "Guide", Body = "x" }, userId, null, "test", []);

            var page = await admin.GetStringAsync("/AdminSecurity/Role/Contributor");
            Assert.Contains("Role: Contributor", page);
            // The built-in role page renders no post actions; the non-built-in role below shows
            // its delete link.
            Assert.DoesNotContain("data-tw-post", page);
            var namespaces = await admin.GetFromJsonAsync<JsonElement>("/AdminSecurity/AutocompleteNamespace?q=gui&showCatchAll=true");
            // With showCatchAll, "*" comes first, then the namespaces matching "gui", as this
            // exact JSON.
            Assert.Equal("[{\"id\":\"*\",\"text\":\"*\"},{\"id\":\"Guide\",\"text\":\"Guide\"}]", namespaces.GetRawText());

            // @namespace escapes the C# keyword. Only roleId is numeric; the other ids are sent as
            // strings.
            var rule = new { roleId = 3, permissionId = "3", permissionDispositionId = "2", @namespace = "Guide" };
            var added = await Post(admin, "/AdminSecurity/AddRolePermission", rule);
            // Disposition "2" comes back as "Deny".
            Assert.Equal("Deny", added.GetProperty("permission").GetProperty("permissionDisposition").GetString());
            // Adding the same rule again reports alreadyExists rather than storing a second row.
            Assert.True((await Post(admin, "/AdminSecurity/AddRolePermission", rule)).GetProperty("alreadyExists").GetBoolean());
            // Removes the rule by the id returned from the first add.
            await Post(admin, $"/AdminSecurity/RemoveRolePermission/{added.GetProperty("permission").GetProperty("id")}");
            Assert.Equal(0, await Count("SELECT COUNT(*) FROM RolePermission WHERE Namespace = 'Guide'", new { }));

            var member = await Post(admin, "/AdminSecurity/AddRoleMember", new { roleId = 3, userId });
            // The member's account name comes from the part of the address before the @.
            Assert.Equal("role-member", member.GetProperty("membership").GetProperty("accountName").GetString());
            await Post(admin, $"/AdminSecurity/RemoveRoleMember/3/{userId}");
            Assert.Equal(0, await Count("SELECT COUNT(*) FROM AccountRole WHERE RoleId = 3 AND UserId = @userId", new { userId = userId.ToString() }));

            // Seeds a role that is not built in, with one rule and one member, so deleting it must
            // remove all three.
            await _factory.Execute(@"INSERT INTO Role (Id, Name, IsBuiltIn) VALUES (90, 'Temporary', 0);
                INSERT INTO RolePermission (RoleId, PermissionId, PermissionDispositionId, Namespace) VALUES (90, 1, 1, '*');
                INSERT INTO AccountRole (UserId, RoleId) VALUES (@userId, 90);", new { userId = userId.ToString() });
            Assert.Contains("/AdminSecurity/DeleteRole/90", await admin.GetStringAsync("/AdminSecurity/Role/Temporary"));
            // Both deletes redirect to the roles list. The check below shows that role 90 is gone
            // with its rules and members while built-in role 3 remains.
            foreach (var id in new[] { 90, 3 })
            {
                var response = await admin.PostAsync($"/AdminSecurity/DeleteRole/{id}", new FormUrlEncodedContent(new Dictionary<string, string> { ["RedirectUrl"] = "/AdminSecurity/Roles" }));
                Assert.Equal("/AdminSecurity/Roles", response.Headers.Location?.OriginalString);
            }
            Assert.Equal(0, await Count("SELECT (SELECT COUNT(*) FROM Role WHERE Id = 90) + (SELECT COUNT(*) FROM RolePermission WHERE RoleId = 90) + (SELECT COUNT(*) FROM AccountRole WHERE RoleId = 90)", new { }));
            Assert.Equal(1, await Count("SELECT COUNT(*) FROM Role WHERE Id = 3", new { }));
        }

        [Fact]
        public async Task Account_roles_screen_adds_and_removes_a_membership_and_a_page_rule()
        {
            var admin = await _factory.CreateSignedInClient("ar-admin@example.com", "Administrator");
            var userId = await _factory.CreateUser("ar-user@example.com");
            var target = await new PageRepository(_factory.DatabaseManager).SavePage(new TwPage { Name = "Locked Page", Navigation = "locked_page", Body = "x" }, userId, null, "test", []);

            var membership = (await Post(admin, "/AdminSecurity/AddAccountMembership", new { userId, roleId = "2" })).GetProperty("membership");
            // Role id "2" comes back as Moderator; the tuple checks name and id together.
            Assert.Equal(("Moderator", 2), (membership.GetProperty("name").GetString(), membership.GetProperty("id").GetInt32()));
            // A rule on a single page, reported with the page's name as resourceName.
            var rule = (await Post(admin, "/AdminSecurity/AddAccountPermission", new { userId, permissionId = "3", permissionDispositionId = "1", pageId = target!.Id.ToString() })).GetProperty("permission");
            Assert.Equal("Locked Page", rule.GetProperty("resourceName").GetString());

            var page = await admin.GetStringAsync("/AdminSecurity/AccountRoles/ar-user");
            Assert.Contains("/AdminSecurity/Role/Moderator", page);
            Assert.Contains("Locked Page", page);

            // Account memberships are removed through the same RemoveRoleMember route as on the
            // role screen.
            await Post(admin, $"/AdminSecurity/RemoveRoleMember/2/{userId}");
            await Post(admin, $"/AdminSecurity/RemoveAccountPermission/{rule.GetProperty("id")}");
            page = await admin.GetStringAsync("/AdminSecurity/AccountRoles/ar-user");
            Assert.DoesNotContain("/AdminSecurity/Role/Moderator", page);
            Assert.DoesNotContain("Locked Page", page);
        }

        [Fact]
        public async Task A_deny_added_to_a_role_holds_on_the_next_session_until_removed()
        {
            var admin = await _factory.CreateSignedInClient("fx-admin@example.com", "Administrator");
            var userId = await _factory.CreateUser("fx-user@example.com", "Contributor");

            // Adds a deny on the Secret namespace to role 3, which the Contributor user holds.
            var added = await Post(admin, "/AdminSecurity/AddRolePermission", new { roleId = 3, permissionId = "3", permissionDispositionId = "2", @namespace = "Secret" });
            var session = await Session(userId);
            // The deny applies in Secret only; another namespace still allows editing.
            Assert.False(session.HoldsPermission(TwPermission.EditPage, "Secret", 1));
            Assert.True(session.HoldsPermission(TwPermission.EditPage, "Open", 2));

            await Post(admin, $"/AdminSecurity/RemoveRolePermission/{added.GetProperty("permission").GetProperty("id")}");
            // Once the rule is removed, a fresh session allows editing in Secret again.
            Assert.True((await Session(userId)).HoldsPermission(TwPermission.EditPage, "Secret", 1));
        }

        [Fact]
        public async Task Visitors_are_sent_to_sign_in_and_non_administrators_are_refused_everywhere()
        {
            var anonymous = _factory.CreateClient(new() { AllowAutoRedirect = false });
            // Moderator is signed in but not an administrator, so it must be refused just like a
            // visitor.
            var user = await _factory.CreateSignedInClient("deny-user@example.com", "Moderator");
            var gets = new[] { "Accounts", "Role/Contributor", "AccountRoles/deny-user", "AutocompletePage", "AutocompleteNamespace", "AutoCompleteAccount", "AutoCompleteRole" };
            var posts = new[] { "AddRolePermission", "RemoveRolePermission/1", "AddRoleMember", $"RemoveRoleMember/1/{Guid.NewGuid()}", "DeleteRole/1",
                "AddAccountPermission", "RemoveAccountPermission/1", "AddAccountMembership" };

            foreach (var url in gets)
            {
                // Signed-in non-administrators get 403, while visitors are redirected to sign in.
                Assert.Equal(HttpStatusCode.Forbidden, (await user.GetAsync("/AdminSecurity/" + url)).StatusCode);
                Assert.Contains("/Identity/Account/Login", (await anonymous.GetAsync("/AdminSecurity/" + url)).Headers.Location?.ToString());
            }
            foreach (var url in posts)
            {
                // Every POST route gets the same small JSON body and must give the same two
                // outcomes.
                Assert.Equal(HttpStatusCode.Forbidden, (await user.PostAsync("/AdminSecurity/" + url, JsonContent.Create(new { roleId = 1 }))).StatusCode);
                Assert.Contains("/Identity/Account/Login", (await anonymous.PostAsync("/AdminSecurity/" + url, JsonContent.Create(new { roleId = 1 }))).Headers.Location?.ToString());
            }
            // DeleteRole/1 was tried by both clients, yet role 1 still exists.
            Assert.Equal(1, await Count("SELECT COUNT(*) FROM Role WHERE Id = 1", new { }));
        }
    }
}
