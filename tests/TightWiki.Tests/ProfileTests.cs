/*
 * Tests the account profile screens: saving fields, avatars, deleting an account, API tokens, the
 * leaderboard and validation. PostProfile imitates the browser: it first loads /Profile/My to
 * scrape the antiforgery token, then posts a multipart form whose fields carry the AccountProfile.
 * prefix, with an optional PNG avatar. MakePage seeds pages and extra revisions through
 * PageRepository. Profile reads a Profile row by navigation so tests can check what was stored.
 * The leaderboard test builds its own factory, because it empties the page tables and changes the
 * page size.
 */
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using System.Net;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using TightWiki.Library;
using TightWiki.Plugin.Models;
using TightWiki.Repository;

namespace TightWiki.Tests
{
    public class ProfileTests : IClassFixture<WikiFactory>
    {
        /// <summary>
        /// A PNG uploaded as the avatar; the served file must equal these bytes exactly.
        /// </summary>
        private static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

        private readonly WikiFactory _factory;

        public ProfileTests(WikiFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// Posts the profile form as the browser does (multipart, with the page's antiforgery token).
        /// </summary>
        private static async Task<HttpResponseMessage> PostProfile(HttpClient client, Dictionary<string, string> fields, byte[]? avatar = null)
        {
            // Loading the form is needed for its token, and it only works for a client that is
            // signed in.
            var page = await client.GetStringAsync("/Profile/My");
            var content = new MultipartFormDataContent
            {
                { new StringContent(Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value), "__RequestVerificationToken" }
            };
            foreach (var field in fields)
            {
                // The AccountProfile. prefix makes each field bind to that property of the posted
                // model.
                content.Add(new StringContent(field.Value), $"AccountProfile.{field.Key}");
            }
            if (avatar != null)
            {
                var file = new ByteArrayContent(avatar);
                file.Headers.ContentType = new MediaTypeHeaderValue("image/png");
                // Sent as form field "Avatar" with file name me.png and a PNG content type.
                content.Add(file, "Avatar", "me.png");
            }
            return await client.PostAsync("/Profile/My", content);
        }

        /// <summary>
        /// A page made by the user, with extra revisions.
        /// </summary>
        private static async Task MakePage(WikiFactory factory, Guid userId, string name, int edits = 0)
        {
            var repository = new PageRepository(factory.DatabaseManager);
            // The namespace comes from NamespaceOf, so "Docs :: Three" is counted under Docs in
            // the leaderboard.
            var page = await repository.SavePage(new TwPage { Name = name, Navigation = Utility.CleanNavigation(name), Namespace = Utility.NamespaceOf(name), Body = "x" }, userId, "new", "test", []);
            for (int i = 0; i < edits; i++)
            {
                // Each pass saves the returned page again and adds one revision. With edits 3 the
                // page ends with 4 revisions.
                page = await repository.SavePage(page!, userId, "edit", "test", []);
            }
        }

        private async Task<TwAccountProfile> Profile(string navigation)
        {
            using var connection = _factory.DatabaseManager.CreateConnection();
            // QuerySingleAsync throws unless exactly one row matches, so a wrong navigation fails
            // the test here.
            return await connection.QuerySingleAsync<TwAccountProfile>("SELECT * FROM Profile WHERE Navigation = @navigation", new { navigation });
        }

        [Fact]
        public async Task My_profile_saves_and_shows_the_new_values()
        {
            var client = await _factory.CreateSignedInClient("saver@example.com");
            var response = await PostProfile(client, new()
            {
                ["AccountName"] = "Sam Saver", ["FirstName"] = "Sam", ["LastName"] = "Saver", ["Country"] = "DE",
                ["Language"] = "de", ["TimeZone"] = "Europe/Berlin", ["Biography"] = "Hello there"
            });
            // The save redirects back to the form; OriginalString is used because the Location is
            // relative.
            Assert.Equal("/Profile/My", response.Headers.Location?.OriginalString);

            var page = await client.GetStringAsync("/Profile/My");
            Assert.Contains("value=\"Sam Saver\"", page);
            // The navigation is derived from the display name: "Sam Saver" becomes "sam_saver".
            Assert.Contains("value=\"sam_saver\"", page);
            Assert.Contains("<option value=\"DE\" selected=\"selected\">", page);
            Assert.Contains("<option value=\"Europe/Berlin\" selected=\"selected\">", page);
            Assert.Contains("Hello there</textarea>", page);
        }

        [Fact]
        public async Task An_uploaded_avatar_is_served_and_a_placeholder_before_it()
        {
            var client = await _factory.CreateSignedInClient("pic@example.com");
            var placeholder = await client.GetAsync("/Profile/pic/Avatar?max=150");
            // Before any upload the avatar route serves an SVG placeholder.
            Assert.Equal("image/svg+xml", placeholder.Content.Headers.ContentType?.MediaType);

            await PostProfile(client, new() { ["AccountName"] = "pic" }, Png);
            var avatar = await client.GetAsync("/Profile/pic/Avatar?Exact=24");
            Assert.Equal("image/png", avatar.Content.Headers.ContentType?.MediaType);
            // After the upload, a request with Exact=24 still returns the uploaded bytes
            // unchanged.
            Assert.Equal(Png, await avatar.Content.ReadAsByteArrayAsync());
        }

        [Fact]
        public async Task Deleting_the_account_signs_out_and_gives_its_revisions_to_the_stand_in()
        {
            var client = await _factory.CreateSignedInClient("gone@example.com");
            // The profile navigation is the part of the address before the @.
            var userId = (await Profile("gone")).UserId;
            await MakePage(_factory, userId, "Gone Page");

            var response = await client.PostAsync("/Profile/Delete", new FormUrlEncodedContent(new Dictionary<string, string> { ["RedirectUrl"] = "/Profile/Deleted" }));
            Assert.Equal("/Profile/Deleted", response.Headers.Location?.OriginalString);
            // After deletion the client is signed out, so its own profile page redirects.
            Assert.Equal(HttpStatusCode.Redirect, (await client.GetAsync("/Profile/My")).StatusCode);
            Assert.Contains("Your account has been deleted.", await client.GetStringAsync("/Profile/Deleted"));

            var login = await WikiFactory.PostForm(_factory.CreateClient(new() { AllowAutoRedirect = false }), "/Identity/Account/Login",
                new() { ["Input.Email"] = "gone@example.com", ["Input.Password"] = WikiFactory.Password });
            Assert.Equal(HttpStatusCode.OK, login.StatusCode);
            var page = await new PageRepository(_factory.DatabaseManager).GetPageByNavigation("gone_page");
            // The page's first revision is now credited to the "Deleted User" account, not the
            // deleted user.
            Assert.Equal("Deleted User", (await new PageRepository(_factory.DatabaseManager).GetPageRevision(page!.Id, 1))!.ModifiedByUserName);
        }

        [Fact]
        public async Task The_tokens_screen_shows_a_new_token_once_and_lists_it_and_the_token_authenticates()
        {
            var client = await _factory.CreateSignedInClient("tokens@example.com");
            var page = await (await WikiFactory.PostForm(client, "/Profile/ApiTokens", new() { ["Name"] = "my script" })).Content.ReadAsStringAsync();
            // The new token appears once, as lowercase hex, in the element with id new-token.
            var token = Regex.Match(page, "id=\"new-token\"[^>]*>([0-9a-f]+)<").Groups[1].Value;
            Assert.NotEmpty(token);

            var again = await client.GetStringAsync("/Profile/ApiTokens");
            Assert.Contains("<td>my script</td>", again);
            // Listed later by name only; the token value is not shown again.
            Assert.DoesNotContain(token, again);

            var api = _factory.CreateClient();
            api.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            // Any status but 401 passes, so this checks only that the token authenticates, not
            // what it may do.
            Assert.NotEqual(HttpStatusCode.Unauthorized, (await api.GetAsync("/v1/namespaces")).StatusCode);
            // Appending one character gives a different token, which is rejected.
            api.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token + "0");
            Assert.Equal(HttpStatusCode.Unauthorized, (await api.GetAsync("/v1/namespaces")).StatusCode);
        }

        [Fact]
        public async Task The_leaderboard_ranks_sorts_pages_and_shows_the_trends()
        {
            // Its own factory, so deleting every page and using a page size of 1 do not affect the
            // shared fixture.
            using var factory = new WikiFactory();
            factory.Settings["PaginationSize"] = "1";
            // The pages made at start are left out of the figures.
            await factory.Execute("DELETE FROM PageRevision; DELETE FROM Page");
            var many = await factory.CreateUser("many@example.com");
            var wide = await factory.CreateUser("wide@example.com");
            // many: one page with 3 edits, 4 revisions in all. wide: two pages of one revision
            // each. That makes 6 edits and 3 new pages.
            await MakePage(factory, many, "One", edits: 3);
            await MakePage(factory, wide, "Two");
            await MakePage(factory, wide, "Docs :: Three");

            var client = factory.CreateClient();
            // Extracts the table body and collapses whitespace so rows can be compared as single
            // lines.
            string Rows(string html) => Regex.Replace(Regex.Match(html, "<tbody>(.*?)</tbody>", RegexOptions.Singleline).Groups[1].Value, @"\s+", " ");
            var first = await client.GetStringAsync("/Profile/Leaderboard");
            // many ranks first with figures 4, 1 and 4. At one row per page the table has two
            // pages, and wide is on page 2 with 2, 2, 2.
            Assert.Contains("<td>1</td> <td> <a class=\"text-decoration-none fw-semibold\" href=\"/Profile/many/Public\"> many </a> </td> <td>4</td> <td>1</td> <td>4</td>", Rows(first));
            Assert.Contains("Page 1 of 2", first);
            Assert.Contains("<td>2</td> <td> <a class=\"text-decoration-none fw-semibold\" href=\"/Profile/wide/Public\"> wide </a> </td> <td>2</td> <td>2</td> <td>2</td>",
                Rows(await client.GetStringAsync("/Profile/Leaderboard?Page=2")));
            // Sorting by pages created, descending, brings wide and its 2 pages onto the first
            // page.
            Assert.Contains("/Profile/wide/Public", Rows(await client.GetStringAsync("/Profile/Leaderboard?OrderBy=PagesCreated&OrderByDirection=desc")));

            Assert.Contains("Edits per month in the last 24 months, total 6", first);
            Assert.Contains("New pages per month in the last 24 months, total 3", first);
            Assert.Contains("New registrations per month in the last 24 months, total 3", first);
            // At most two users edited in any one month.
            Assert.Contains("Active contributors per month in the last 24 months, maximum 2", first);
            Assert.Contains("Edits per day in the last 12 months, total 6", first);
            // The namespace list counts one page under Docs.
            Assert.Contains("Docs <span class=\"text-muted\">(1)</span>", Regex.Replace(first, @"\s+", " "));
        }

        [Fact]
        public async Task Validation_refuses_blank_and_long_values_and_keeps_navigation_unique_and_needs_sign_in()
        {
            var client = await _factory.CreateSignedInClient("valid@example.com");
            // A blank display name fails validation. The form is shown again with its country
            // options and nothing is saved, so FirstName stays null.
            var blank = await (await PostProfile(client, new() { ["AccountName"] = " ", ["FirstName"] = "Val" })).Content.ReadAsStringAsync();
            Assert.Contains("The Display Name field is required.", blank);
            Assert.Contains("<option value=\"DE\">", blank);
            Assert.Null((await Profile("valid")).FirstName);
            // A last name of 101 characters is over the 100 limit.
            Assert.Contains("maximum length of 100", await (await PostProfile(client, new() { ["AccountName"] = "v", ["LastName"] = new string('x', 101) })).Content.ReadAsStringAsync());

            await _factory.CreateUser("taken@example.com");
            await PostProfile(client, new() { ["AccountName"] = "Taken" });
            // "taken" already belongs to another user, so saving the name "Taken" gives navigation
            // "taken_2" while the display name is kept as typed.
            Assert.Equal("Taken", (await Profile("taken_2")).AccountName);

            Assert.Contains("The Token Name field is required.", await (await WikiFactory.PostForm(client, "/Profile/ApiTokens", new() { ["Name"] = "" })).Content.ReadAsStringAsync());
            // A token name of 101 characters is refused: no token is shown and the list stays
            // empty.
            var tooLong = await (await WikiFactory.PostForm(client, "/Profile/ApiTokens", new() { ["Name"] = new string('n', 101) })).Content.ReadAsStringAsync();
            Assert.DoesNotContain("id=\"new-token\"", tooLong);
            Assert.Contains("You have no tokens yet.", tooLong);

            var visitor = _factory.CreateClient(new() { AllowAutoRedirect = false });
            foreach (var url in new[] { "/Profile/My", "/Profile/ApiTokens" })
            {
                // AbsolutePath is compared because the login Location also carries a return URL in
                // its query.
                Assert.StartsWith("/Identity/Account/Login", (await visitor.GetAsync(url)).Headers.Location?.AbsolutePath);
            }
        }

        [Fact]
        public async Task Deletion_removes_tokens_roles_and_rules_reuses_one_stand_in_and_redirects_only_locally()
        {
            // Runs twice so that the second deletion must reuse the "Deleted User" profile made by
            // the first, which the end of the test counts.
            foreach (var name in new[] { "first", "second" })
            {
                var client = await _factory.CreateSignedInClient($"{name}@example.com");
                var userId = (await Profile(name)).UserId;
                // Gives the user one token, one account rule and one comment on page id 1 before
                // deleting the account.
                await _factory.Services.GetRequiredService<ApiTokenRepository>().CreateApiToken(userId, "t");
                await _factory.Execute("INSERT INTO AccountPermission (UserId, PermissionId, PermissionDispositionId, Namespace) VALUES (@userId, 1, 1, '*')", new { userId = userId.ToString() });
                await _factory.Execute("INSERT INTO PageComment (PageId, UserId, Body, CreatedDate) VALUES (1, @userId, 'c', '2026-01-01')", new { userId = userId.ToString() });

                var response = await client.PostAsync("/Profile/Delete", new FormUrlEncodedContent(new Dictionary<string, string> { ["RedirectUrl"] = "https://evil.example/" }));
                // An absolute off-site RedirectUrl is replaced by "/".
                Assert.Equal("/", response.Headers.Location?.OriginalString);

                using var connection = _factory.DatabaseManager.CreateConnection();
                // Sums the user's rows across five tables; all must be gone, including the
                // profile.
                Assert.Equal(0, await connection.ExecuteScalarAsync<int>(@"SELECT (SELECT COUNT(*) FROM ApiToken WHERE UserId = @id) + (SELECT COUNT(*) FROM AccountRole WHERE UserId = @id)
                    + (SELECT COUNT(*) FROM AccountPermission WHERE UserId = @id) + (SELECT COUNT(*) FROM PageComment WHERE UserId = @id) + (SELECT COUNT(*) FROM Profile WHERE UserId = @id)",
                    new { id = userId.ToString() }));
            }
            using var check = _factory.DatabaseManager.CreateConnection();
            Assert.Equal(1, await check.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM Profile WHERE AccountName = 'Deleted User'"));
            // Both users' comments now belong to DeletedUserId. The count is at least 2 because
            // other tests share this database.
            Assert.True(await check.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM PageComment WHERE UserId = @id", new { id = UsersRepository.DeletedUserId.ToString() }) >= 2);
        }
    }
}
