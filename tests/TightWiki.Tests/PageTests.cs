/*
 * Tests page viewing, comments, revert, the revision list, comparison, culture selection and
 * access refusals through the test server's HTTP routes. CreatePage seeds pages straight through
 * PageRepository: it saves one revision per body under a fresh author and returns the navigation.
 * Scalar reads single values from the database to confirm what a request wrote. The constructor
 * sets PaginationSize to 2 on the shared factory, and the revision-list test relies on that to
 * split three revisions over two pages.
 */
using Dapper;
using System.Net;
using TightWiki.Library;
using TightWiki.Plugin.Models;
using TightWiki.Repository;

namespace TightWiki.Tests
{
    public class PageTests : IClassFixture<WikiFactory>
    {
        private readonly WikiFactory _factory;

        public PageTests(WikiFactory factory)
        {
            _factory = factory;
            // xUnit makes a new instance for each test, so this runs before every test. With three
            // revisions and size 2, the first page shows revisions 3 and 2 and the second page
            // shows revision 1.
            _factory.Settings["PaginationSize"] = "2";
        }

        /// <summary>
        /// Saves a page once per body, by a new author named after the page, and returns its navigation.
        /// </summary>
        private async Task<string> CreatePage(string name, params string[] bodies)
        {
            // The returned client is thrown away; the call is made only for its effect on the
            // factory before DatabaseManager is used below.
            _factory.CreateClient();
            // The author is named after the lowercased page name. For example, "Shown" gives
            // "shown-author", which the historical banner test looks for.
            var author = await _factory.CreateUser($"{name.ToLowerInvariant()}-author@example.com");
            var repository = new PageRepository(_factory.DatabaseManager);
            var page = new TwPage { Name = name, Navigation = Utility.CleanNavigation(name) };
            foreach (var body in bodies)
            {
                page.Body = body;
                // The saved page is fed back in, so each further body becomes the next revision of
                // the same page. Three bodies give revisions 1, 2 and 3.
                page = (await repository.SavePage(page, author, "Saved", "Test", []))!;
            }
            return page.Navigation;
        }

        private async Task<T?> Scalar<T>(string sql, object? parameters = null)
        {
            // Opens a new connection for each query and disposes it when the query completes.
            using var connection = _factory.DatabaseManager.CreateConnection();
            return await connection.ExecuteScalarAsync<T>(sql, parameters);
        }

        [Fact]
        public async Task A_page_is_rendered_and_an_old_revision_shows_the_historical_banner()
        {
            var navigation = await CreatePage("Shown", "First **bold**", "Second");
            var client = _factory.CreateClient();

            // The bare navigation shows the latest revision, with no banner.
            var latest = await client.GetStringAsync($"/{navigation}");
            Assert.Contains("<p>Second</p>", latest);
            Assert.DoesNotContain("Viewing a historical version", latest);

            // Adding a revision number shows that revision, with the historical banner and its
            // author.
            var old = await client.GetStringAsync($"/{navigation}/1");
            Assert.Contains("First <strong>bold</strong>", old);
            Assert.Contains("Viewing a historical version", old);
            Assert.Contains("shown-author", old);
        }

        [Fact]
        public async Task Comments_are_posted_encoded_and_deleted_by_their_author()
        {
            var navigation = await CreatePage("Commented", "Text");
            var client = await _factory.CreateSignedInClient("commenter@example.com", "Member");

            // The first comment carries HTML tags, which must come back encoded and not as markup.
            await client.PostAsync($"/{navigation}/Comments", new FormUrlEncodedContent(new Dictionary<string, string> { ["Comment"] = "<b>one</b>" }));
            var response = await client.PostAsync($"/{navigation}/Comments", new FormUrlEncodedContent(new Dictionary<string, string> { ["Comment"] = "two" }));
            // A successful post answers with a redirect back to the page itself.
            Assert.Equal($"/{navigation}", response.Headers.Location?.ToString());
            var page = await client.GetStringAsync($"/{navigation}");
            Assert.Contains("&lt;b&gt;one&lt;/b&gt;", page);
            Assert.Contains("two", page);

            // The comment id is not returned by the post, so it is looked up by its unique body.
            var id = await Scalar<int>("SELECT Id FROM PageComment WHERE Body = 'two'");
            // Deletion is a GET carrying the comment id in the Delete query value.
            response = await client.GetAsync($"/{navigation}/Comments?Delete={id}");
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            // Only the "<b>one</b>" comment remains on this page.
            Assert.Equal(1, await Scalar<int>("SELECT COUNT(*) FROM PageComment C JOIN Page P ON P.Id = C.PageId WHERE P.Navigation = @navigation", new { navigation }));
        }

        [Fact]
        public async Task Revert_saves_the_old_body_as_a_new_revision()
        {
            var navigation = await CreatePage("Reverted", "Original", "Changed");
            var client = await _factory.CreateSignedInClient("reverter@example.com");

            // Reverting a page with two revisions to revision 1 adds revision 3 with body
            // "Original" and the summary checked below. It does not roll the page back to revision
            // 1.
            var response = await client.GetAsync($"/{navigation}/revert/1");
            Assert.Equal($"/{navigation}", response.Headers.Location?.ToString());
            Assert.Equal("Original", await Scalar<string>("SELECT Body FROM Page WHERE Navigation = @navigation", new { navigation }));
            Assert.Equal("Reverted to revision 1", await Scalar<string>(
                "SELECT R.ChangeSummary FROM PageRevision R JOIN Page P ON P.Id = R.PageId WHERE P.Navigation = @navigation AND R.Revision = 3", new { navigation }));
        }

        [Fact]
        public async Task Revisions_are_listed_newest_first_sorted_by_the_header_and_paged()
        {
            var navigation = await CreatePage("Listed", "a", "b", "c");
            var client = _factory.CreateClient();

            var first = await client.GetStringAsync($"/{navigation}/Revisions");
            // Newest first with size 2: the first page links revisions 3 and 2 but not 1. The
            // trailing quote stops "/1" from matching inside a longer link.
            Assert.Contains($"/{navigation}/3\"", first);
            Assert.Contains($"/{navigation}/2\"", first);
            Assert.DoesNotContain($"/{navigation}/1\"", first);
            // The column header offers ascending sort by date; the ampersand is HTML-encoded in
            // the markup.
            Assert.Contains("?OrderBy=ModifiedDate&amp;OrderByDirection=asc", first);

            // In ascending order revision 1 leads and revision 3 moves to the second page.
            var oldest = await client.GetStringAsync($"/{navigation}/Revisions?OrderBy=ModifiedDate&OrderByDirection=asc");
            Assert.Contains($"/{navigation}/1\"", oldest);
            Assert.DoesNotContain($"/{navigation}/3\"", oldest);
            // The second page of the default order holds revision 1.
            Assert.Contains($"/{navigation}/1\"", await client.GetStringAsync($"/{navigation}/Revisions?Page=2"));
        }

        [Fact]
        public async Task Compare_shows_the_changed_lines_or_that_the_revision_is_not_found()
        {
            // The two bodies differ only in their second line, so comparing revision 2 marks that
            // row as modified and wraps the inserted word.
            var navigation = await CreatePage("Compared", "same\nold line", "same\nnew line");
            var client = _factory.CreateClient();

            var compare = await client.GetStringAsync($"/{navigation}/Compare/2");
            Assert.Contains("<td class=\"modified\">", compare);
            Assert.Contains("<span class=\"w-ins\">new</span>", compare);
            // GetStringAsync throws on a non-success status, so a missing revision answers with a
            // success status and a message, not an error code.
            Assert.Contains("Revision not found", await client.GetStringAsync($"/{navigation}/Compare/99"));
        }

        [Fact]
        public async Task A_supported_culture_is_kept_in_the_cookie_and_an_unsupported_one_is_not()
        {
            // Redirects are not followed, so the Location and Set-Cookie of each redirect response
            // can be read directly.
            var client = _factory.CreateClient(new() { AllowAutoRedirect = false });
            // The localization page builds each language link with the return URL encoded.
            Assert.Contains("/Page/SetLocalization?culture=fr-FR&returnUrl=%2Fsome", await client.GetStringAsync("/Page/Localization?returnUrl=/some"));

            var refused = await client.GetAsync("/Page/SetLocalization?culture=xx-XX&returnUrl=/some");
            // An unsupported culture sets no cookie.
            Assert.False(refused.Headers.Contains("Set-Cookie"));
            var response = await client.GetAsync("/Page/SetLocalization?culture=fr-FR&returnUrl=/some");
            Assert.Equal("/some", response.Headers.Location?.ToString());
            // Exactly one cookie is set, and it is the ASP.NET Core culture cookie carrying the
            // chosen culture.
            var cookie = Assert.Single(response.Headers.GetValues("Set-Cookie"));
            Assert.StartsWith(".AspNetCore.Culture=c%3Dfr-FR", cookie);

            // Only the name=value part before the first ';' is sent back; the cookie attributes
            // are dropped.
            client.DefaultRequestHeaders.Add("Cookie", cookie.Split(';')[0]);
            // With the cookie sent, the fr-FR option is rendered as the active one.
            Assert.Matches("language-option active\"\\s+href=\"/Page/SetLocalization\\?culture=fr-FR&", await client.GetStringAsync("/Page/Localization"));
            // An absolute return URL to another site is replaced by "/".
            Assert.Equal("/", (await client.GetAsync("/Page/SetLocalization?culture=de-DE&returnUrl=https://example.com/")).Headers.Location?.ToString());
        }

        [Fact]
        public async Task Anonymous_comments_reverts_without_EditPage_and_unreadable_pages_are_refused()
        {
            var navigation = await CreatePage("Guarded", "one", "two");
            var anonymous = _factory.CreateClient(new() { AllowAutoRedirect = false });
            var member = await _factory.CreateSignedInClient("member@example.com", "Member");

            var posted = await anonymous.PostAsync($"/{navigation}/Comments", new FormUrlEncodedContent(new Dictionary<string, string> { ["Comment"] = "spam" }));
            // An anonymous comment is answered with 401 and nothing is stored.
            Assert.Equal(HttpStatusCode.Unauthorized, posted.StatusCode);
            Assert.Equal(0, await Scalar<int>("SELECT COUNT(*) FROM PageComment WHERE Body = 'spam'"));

            // The Member role cannot revert, so the request gets 403 and the page stays at
            // revision 2.
            Assert.Equal(HttpStatusCode.Forbidden, (await member.GetAsync($"/{navigation}/revert/1")).StatusCode);
            Assert.Equal(2, await Scalar<int>("SELECT Revision FROM Page WHERE Navigation = @navigation", new { navigation }));

            var pageId = await Scalar<int>("SELECT Id FROM Page WHERE Navigation = @navigation", new { navigation });
            // Adds a rule scoped to this one page; the page id is bound as a string. With it in
            // place the anonymous reader is refused while the member still reads the page.
            await _factory.Execute("INSERT INTO RolePermission (RoleId, PermissionId, PermissionDispositionId, PageId) VALUES (5, 1, 2, @pageId)", new { pageId = pageId.ToString() });
            Assert.Equal(HttpStatusCode.Forbidden, (await anonymous.GetAsync($"/{navigation}")).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await member.GetAsync($"/{navigation}")).StatusCode);
            // An unknown page gives 404, not 403.
            Assert.Equal(HttpStatusCode.NotFound, (await anonymous.GetAsync("/no_such_page")).StatusCode);
        }
    }
}
