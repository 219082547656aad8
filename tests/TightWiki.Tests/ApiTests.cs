/*
 * Exercises the versioned HTTP API of a test host. It covers search, reading pages in several
 * formats and at old revisions, listing revisions, namespaces and tags, and creating and updating
 * pages with a check on the base revision. It also covers the settings, tokens and permissions
 * that refuse requests. Writes go through clients that carry an API token from CreateTokenClient,
 * while reads are often made by a plain client with no credentials. The factory is shared by the
 * class, so each test uses its own account and page names to keep other tests' data out of its
 * results.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace TightWiki.Tests
{
    public class ApiTests : IClassFixture<WikiFactory>
    {
        private readonly WikiFactory _factory;

        public ApiTests(WikiFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// Posts the JSON body that the create endpoint reads. changeSummary defaults to a
        /// non-empty value because a blank summary is refused, and a null description is sent as
        /// null.
        /// </summary>
        private static Task<HttpResponseMessage> Create(HttpClient client, string name, string body, string? changeSummary = "new", string? description = null)
            => client.PostAsJsonAsync("/v1/pages", new { name, body, description, changeSummary });

        /// <summary>
        /// revision is the base the edit was made on. The server compares it with the current
        /// revision: a stale base gets 409, and a null base is refused with 400.
        /// </summary>
        private static Task<HttpResponseMessage> Update(HttpClient client, string navigation, int? revision, string body, string? changeSummary = "edit")
            => client.PutAsJsonAsync($"/v1/pages/{navigation}", new { body, changeSummary, revision });

        /// <summary>
        /// Checks the status first, so a failure reports the actual code, then parses the body into
        /// a JsonElement for property lookups.
        /// </summary>
        private static async Task<JsonElement> Json(HttpResponseMessage response, HttpStatusCode status = HttpStatusCode.OK)
        {
            Assert.Equal(status, response.StatusCode);
            return await response.Content.ReadFromJsonAsync<JsonElement>();
        }

        /// <summary>
        /// Joins the name property of each array element with commas, so an ordered list compares
        /// as one string, such as Zoo :: Lion,Zoo :: Seal.
        /// </summary>
        private static string Names(JsonElement pages)
            => string.Join(",", pages.EnumerateArray().Select(page => page.GetProperty("name").GetString()));

        [Fact]
        public async Task Search_finds_a_word_of_a_body()
        {
            var client = await _factory.CreateTokenClient("search@example.com");
            await Create(client, "Search One", "A quokka lives here.");
            // The search is made without credentials; one match gives a pageCount of 1.
            var result = await Json(await _factory.CreateClient().GetAsync("/v1/search?q=quokka&page=1"));
            Assert.Equal("Search One", Names(result.GetProperty("pages")));
            Assert.Equal(1, result.GetProperty("pageCount").GetInt32());
        }

        [Fact]
        public async Task A_page_reads_in_three_formats_and_at_an_old_revision()
        {
            var client = await _factory.CreateTokenClient("read@example.com");
            await Create(client, "Read :: Me", "**bold** text");
            // An edit on base revision 1 makes revision 2, so revision 1 still holds the bold
            // markup.
            await Update(client, "read::me", 1, "later text");

            // The default format renders HTML, PlainText strips the markup, and WikiMarkup returns
            // the stored source.
            Assert.Contains("<strong>bold</strong>", (await Json(await client.GetAsync("/v1/pages/read::me?revision=1"))).GetProperty("body").GetString());
            Assert.Equal("bold text", (await Json(await client.GetAsync("/v1/pages/read::me?revision=1&format=PlainText"))).GetProperty("body").GetString());
            // The page is looked up by its display name rather than its navigation path. Without a
            // revision this returns the latest, 2, and the namespace is the part of the name
            // before ::.
            var page = await Json(await client.GetAsync("/v1/pages/Read :: Me?format=WikiMarkup"));
            Assert.Equal("later text", page.GetProperty("body").GetString());
            Assert.Equal(2, page.GetProperty("revision").GetInt32());
            Assert.Equal("Read", page.GetProperty("namespace").GetString());
        }

        [Fact]
        public async Task Revisions_are_listed_newest_first_with_their_source()
        {
            var client = await _factory.CreateTokenClient("revisions@example.com");
            await Create(client, "Revised", "one");
            await Update(client, "revised", 1, "two\nthree", "second");
            var revisions = (await Json(await client.GetAsync("/v1/pages/revised/revisions"))).GetProperty("revisions");
            Assert.Equal([2, 1], revisions.EnumerateArray().Select(revision => revision.GetProperty("revision").GetInt32()));
            Assert.Equal("second", revisions[0].GetProperty("changeSummary").GetString());
            // Going from one line to two lines, with the old line replaced, counts 2 lines added
            // and 1 removed.
            Assert.Equal("+2 -1 lines", revisions[0].GetProperty("changeAnalysis").GetString());
            // Writes made through the API record API as their source.
            Assert.Equal("API", revisions[0].GetProperty("source").GetString());
        }

        [Fact]
        public async Task Namespaces_namespace_pages_and_tag_pages_are_listed()
        {
            var client = await _factory.CreateTokenClient("lists@example.com");
            // The #feline hashtag in the body tags this page, which the tag listing below relies
            // on.
            await Create(client, "Zoo :: Lion", "Big cat. #feline");
            await Create(client, "Zoo :: Seal", "Swims.");

            var anonymous = _factory.CreateClient();
            // Contains rather than Equal, because other tests add namespaces to the shared
            // database.
            Assert.Contains("Zoo", (await Json(await anonymous.GetAsync("/v1/namespaces"))).EnumerateArray().Select(name => name.GetString()));
            // The lowercase zoo in the path still finds the Zoo namespace, and both of its pages
            // come back.
            Assert.Equal("Zoo :: Lion,Zoo :: Seal", Names(await Json(await anonymous.GetAsync("/v1/namespaces/zoo/pages"))));
            Assert.Equal("Zoo :: Lion", Names(await Json(await anonymous.GetAsync("/v1/tags/feline/pages"))));
        }

        [Fact]
        public async Task A_page_is_created()
        {
            var client = await _factory.CreateTokenClient("create@example.com");
            // Creation answers 201 with revision 1 and a navigation path that lowercases the name
            // and turns its space into an underscore.
            var created = await Json(await Create(client, "Fresh Page", "text"), HttpStatusCode.Created);
            Assert.Equal("fresh_page", created.GetProperty("navigation").GetString());
            Assert.Equal(1, created.GetProperty("revision").GetInt32());
        }

        [Fact]
        public async Task An_update_saves_on_its_base_revision_keeps_the_description_and_refuses_a_stale_one()
        {
            var client = await _factory.CreateTokenClient("update@example.com");
            await Create(client, "Edited", "one", description: "kept");
            Assert.Equal(2, (await Json(await Update(client, "edited", 1, "two"))).GetProperty("revision").GetInt32());
            // The update sent no description, yet the stored description stays.
            Assert.Equal("kept", (await Json(await client.GetAsync("/v1/pages/edited"))).GetProperty("description").GetString());

            // A second edit on base revision 1 is stale once revision 2 exists, so the server
            // answers 409 and the body names the current revision.
            var stale = await Json(await Update(client, "edited", 1, "three"), HttpStatusCode.Conflict);
            Assert.Equal(2, stale.GetProperty("revision").GetInt32());
        }

        [Fact]
        public async Task Tokens_and_settings_decide_access()
        {
            var bad = _factory.CreateClient();
            bad.DefaultRequestHeaders.Authorization = new("Bearer", "wrong");
            // An unknown bearer token is rejected with 401 even on a read, and a write with no
            // token at all also gets 401.
            Assert.Equal(HttpStatusCode.Unauthorized, (await bad.GetAsync("/v1/namespaces")).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await Create(_factory.CreateClient(), "Anonymous", "x")).StatusCode);

            // Each setting is tried on its own factory so that the shared one keeps its defaults;
            // each of these factories is disposed when the test ends.
            using var off = new WikiFactory();
            off.Settings["EnableApi"] = "false";
            var offClient = await off.CreateTokenClient("off@example.com");
            // With the API switched off, its routes answer 404 for reads and writes alike.
            Assert.Equal(HttpStatusCode.NotFound, (await offClient.GetAsync("/v1/namespaces")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await Create(offClient, "Off", "x")).StatusCode);

            using var readOnly = new WikiFactory();
            readOnly.Settings["AllowApiWrites"] = "false";
            var readOnlyClient = await readOnly.CreateTokenClient("readonly@example.com");
            // Turning AllowApiWrites off refuses writes with 403, while reads still succeed.
            Assert.Equal(HttpStatusCode.Forbidden, (await Create(readOnlyClient, "Read Only", "x")).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await readOnlyClient.GetAsync("/v1/namespaces")).StatusCode);
        }

        [Fact]
        public async Task The_save_rules_refuse_bad_writes()
        {
            var client = await _factory.CreateTokenClient("rules-api@example.com");
            await Create(client, "Taken", "x");
            // A blank summary, a name with an angle bracket, more than one namespace separator, or
            // a blank name each fail with 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await Create(client, "No Summary", "x", changeSummary: " ")).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Create(client, "a<b", "x")).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Create(client, "a::b::c", "x")).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Create(client, " ", "x")).StatusCode);
            // taken differs from the existing Taken only in case and still clashes with it, giving
            // 409.
            Assert.Equal(HttpStatusCode.Conflict, (await Create(client, "taken", "x")).StatusCode);
            // An update needs both a base revision and a change summary, and updating a page that
            // does not exist gives 404.
            Assert.Equal(HttpStatusCode.BadRequest, (await Update(client, "taken", null, "x")).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Update(client, "taken", 1, "x", changeSummary: null)).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await Update(client, "missing", 1, "x")).StatusCode);

            var member = await _factory.CreateTokenClient("member-api@example.com", "Member");
            // A token for a Member account may neither create nor update a page.
            Assert.Equal(HttpStatusCode.Forbidden, (await Create(member, "Member Page", "x")).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, (await Update(member, "taken", 1, "x")).StatusCode);

            // A locked page is saved only by a holder of Moderate.
            await _factory.Execute("UPDATE Page SET IsLocked = 1 WHERE Navigation = 'taken'");
            // The account that created the page can no longer save it. A Moderator token can,
            // still on base revision 1 because no edit has landed since.
            Assert.Equal(HttpStatusCode.Forbidden, (await Update(client, "taken", 1, "x")).StatusCode);
            var moderator = await _factory.CreateTokenClient("moderator-api@example.com", "Moderator");
            Assert.Equal(HttpStatusCode.OK, (await Update(moderator, "taken", 1, "x")).StatusCode);
        }

        [Fact]
        public async Task Reads_are_refused_where_the_caller_may_not_read()
        {
            var client = await _factory.CreateTokenClient("hidden@example.com");
            await Create(client, "Secret :: Plan", "hush");
            await Create(client, "Open Plan", "said");
            // Adds a role permission row scoped to the Secret namespace; the checks below show
            // what it takes away from a visitor.
            await _factory.Execute("INSERT INTO RolePermission (RoleId, PermissionId, PermissionDispositionId, Namespace) VALUES (5, 1, 2, 'Secret')");

            var anonymous = _factory.CreateClient();
            // The Secret page itself is refused, the namespace listing answers 404 as if the
            // namespace did not exist, and search leaves the page out.
            Assert.Equal(HttpStatusCode.Forbidden, (await anonymous.GetAsync("/v1/pages/secret::plan?format=PlainText")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await anonymous.GetAsync("/v1/namespaces/Secret/pages")).StatusCode);
            Assert.DoesNotContain("Secret", await anonymous.GetStringAsync("/v1/search?q=hush"));
            // Even a page outside Secret is refused to a visitor in markup form and as a revision
            // list.
            Assert.Equal(HttpStatusCode.Forbidden, (await anonymous.GetAsync("/v1/pages/open_plan?format=WikiMarkup")).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, (await anonymous.GetAsync("/v1/pages/open_plan/revisions")).StatusCode);
            // For the author, an unknown page and an unknown revision of a known page both give
            // 404.
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/v1/pages/nowhere")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/v1/pages/secret::plan?revision=9")).StatusCode);
        }
    }
}
