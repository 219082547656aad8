/*
 * Runs the administration pages against a test host from WikiFactory: the event log with its
 * severity filter, entry view and purge; the contribution report with its filters; refusal of
 * visitors and members; and the database logger on its own. Signing in an administrator and
 * seeding the report's pages each happen once, cached in static tasks, so the tests that share
 * them see the same users and revisions. The constructor sets pagination to one row per page,
 * which is why a second log entry or user shows up on page 2.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Net;
using System.Text.RegularExpressions;
using TightWiki.Plugin.Models;
using TightWiki.Repository;

namespace TightWiki.Tests
{
    public class AdminTests : IClassFixture<WikiFactory>
    {
        /// <summary>
        /// These are static, so every test instance of this class reuses one signed-in client and
        /// one seeding run. Holding the Task means later callers await the same work instead of
        /// starting it again.
        /// </summary>
        private static Task<HttpClient>? _admin;
        private static Task<Guid>? _alice;

        private readonly WikiFactory _factory;

        public AdminTests(WikiFactory factory)
        {
            _factory = factory;
            _factory.Settings["PaginationSize"] = "1";
        }

        private Task<HttpClient> Admin() => _admin ??= _factory.CreateSignedInClient("boss@example.com", "Administrator");

        /// <summary>
        /// The page's text without its tags and scripts, with its white space collapsed.
        /// </summary>
        private static async Task<string> Text(HttpClient client, string url)
        {
            // Singleline lets the lazy pattern run across line breaks, so whole multi-line script
            // and style blocks are removed before the tags are stripped; otherwise their code
            // would end up in the text.
            var html = Regex.Replace(await client.GetStringAsync(url), "<script.*?</script>|<style.*?</style>", "", RegexOptions.Singleline);
            // Each tag becomes a space so that adjacent cells stay apart, then entities are
            // decoded and runs of white space collapse to one. Two table cells holding Edits and 4
            // therefore read as Edits 4, the shape the report assertions match.
            return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]+>", " ")), @"\s+", " ");
        }

        /// <summary>
        /// Gives today's UTC date moved back by daysAgo days, in the yyyy-MM-dd form that the
        /// report prints and that its From and To query values take; Day(0) is today.
        /// </summary>
        private static string Day(int daysAgo) => DateTime.UtcNow.Date.AddDays(-daysAgo).ToString("yyyy-MM-dd");

        /// <summary>
        /// Alice (Contributor) creates Docs::One, edits it and creates Loose (no namespace); Bob
        /// (Contributor and Moderator) edits Docs::One and created Guide::Two 100 days ago.
        /// </summary>
        private Task<Guid> ReportData() => _alice ??= Task.Run(async () =>
        {
            // The pages made at start are left out of the figures.
            await _factory.Execute("DELETE FROM PageRevision; DELETE FROM Page");
            // Both users come from CreateUser with its default role. The second is then also put
            // in the Moderator role by a direct insert, so the report counts it under Moderator as
            // well.
            var alice = await _factory.CreateUser("alice@example.com");
            var bob = await _factory.CreateUser("bob@example.com");
            await _factory.Execute("INSERT INTO AccountRole (UserId, RoleId) SELECT @bob, Id FROM Role WHERE Name = 'Moderator'", new { bob = bob.ToString() });

            var pages = new PageRepository(_factory.DatabaseManager);
            // Wraps SavePage and drops the nullability of its result with !, so each save hands
            // back the stored page.
            async Task<TwPage> Save(TwPage page, Guid userId) => (await pages.SavePage(page, userId, "test", "test", []))!;
            // Docs::One gets three revisions inside the last 30 days: two by the first user, then
            // one by the second.
            var one = await Save(new TwPage { Name = "Docs :: One", Navigation = "docs::one", Namespace = "Docs", Body = "1" }, alice);
            one.Body = "2";
            one = await Save(one, alice);
            // Loose has no namespace, which the report lists as (none).
            await Save(new TwPage { Name = "Loose", Navigation = "loose", Body = "1" }, alice);
            one.Body = "3";
            await Save(one, bob);
            // Guide::Two is created by the second user, and its only revision is then moved 100
            // days back, outside the report's default 30-day window. two.Id supplies the @Id
            // parameter by its property name.
            var two = await Save(new TwPage { Name = "Guide :: Two", Navigation = "guide::two", Namespace = "Guide", Body = "1" }, bob);
            await _factory.Execute("UPDATE PageRevision SET ModifiedDate = @date WHERE PageId = @Id",
                new { date = DateTime.UtcNow.AddDays(-100), two.Id });
            return alice;
        });

        [Fact]
        public async Task The_event_log_lists_warnings_and_errors_filters_opens_and_purges()
        {
            var client = await Admin();
            // Starts from an empty log so that the counts and page positions below see only the
            // entries written here.
            await _factory.Execute("DELETE FROM EventLog");
            var logger = _factory.Services.GetRequiredService<ILoggerFactory>().CreateLogger("AdminTests");
            // Information goes through the logger but, as the page checks below show, is never
            // stored; only the warning and the error reach the log.
            logger.LogInformation("info-x");
            logger.LogWarning("warn-x");
            try
            {
                // The exception is thrown and caught rather than only constructed, so it carries a
                // stack trace; the entry page later shows this test method's name from that trace.
                throw new InvalidOperationException("boom-x");
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "error-x");
            }

            // Newest first, one per page; Information is not written.
            var page = await client.GetStringAsync("/Admin/EventLog");
            Assert.Contains("error-x", page);
            Assert.Contains("bi bi-x-circle-fill text-danger", page);
            Assert.DoesNotContain("warn-x", page);
            page = await client.GetStringAsync("/Admin/EventLog?Page=2");
            Assert.Contains("warn-x", page);
            Assert.Contains("bi bi-exclamation-triangle-fill text-warning", page);
            // With two stored entries and one per page, page 3 is past the end; it would hold the
            // Information entry only if that entry were stored.
            Assert.DoesNotContain("info-x", await client.GetStringAsync("/Admin/EventLog?Page=3"));
            // Sorting ascending by date puts the warning, which was written before the error, on
            // page 1.
            Assert.Contains("warn-x", await client.GetStringAsync("/Admin/EventLog?OrderBy=CreatedDate&OrderByDirection=asc"));

            // The Error filter lists only the error, so the number in the first entry link is that
            // entry's Id.
            var id = Regex.Match(await client.GetStringAsync("/Admin/EventLog/Error"), @"/Admin/EventLogEntry/(\d+)").Groups[1].Value;
            var entry = await Text(client, $"/Admin/EventLogEntry/{id}");
            Assert.Contains("Error", entry);
            // The detail view shows the exception type together with its message, and the stack
            // trace names this test method.
            Assert.Contains("Exception boom-x", entry);
            Assert.Contains(nameof(The_event_log_lists_warnings_and_errors_filters_opens_and_purges), entry);

            // The Location header of the purge response must be exactly the posted RedirectUrl.
            var purged = await client.PostAsync("/Admin/PurgeEventLog", new FormUrlEncodedContent(new Dictionary<string, string> { ["RedirectUrl"] = "/Admin/EventLog/Error" }));
            Assert.Equal("/Admin/EventLog/Error", purged.Headers.Location?.OriginalString);
            Assert.Contains("The event log is empty.", await client.GetStringAsync("/Admin/EventLog"));

            // Under a base path, the severity filter goes to the log beneath it.
            using var hosted = new WikiFactory();
            // A separate factory keeps the base path off the shared one, and using disposes it
            // when the test ends.
            hosted.Settings["BasePath"] = "/wiki";
            page = await (await hosted.CreateSignedInClient("host@example.com", "Administrator")).GetStringAsync("/Admin/EventLog");
            // These match the page's script text, which must build both the filtered and the
            // unfiltered log URLs from basePath.
            Assert.Contains("const basePath = \"/wiki\";", page);
            Assert.Contains("window.location.href = `${basePath}/Admin/EventLog/${encodeURIComponent(value)}`;", page);
            Assert.Contains("window.location.href = `${basePath}/Admin/EventLog`;", page);
        }

        [Fact]
        public async Task The_contribution_report_counts_the_edits_of_the_last_30_days()
        {
            var client = await Admin();
            await ReportData();

            var report = await Text(client, "/Admin/ContributionReport");
            // Within the default 30 days, 3 edits by the first user plus 1 by the second make 4.
            // Docs::One and Loose are the 2 pages created and the 2 pages contributed to, and all
            // the saves fall on one day. Guide::Two's backdated revision is left out.
            Assert.Contains("Edits 4 Pages created 2 Pages contributed to 2 Active days 1", report);
            // Every edit inside the window is dated today, so the per-day chart shows 4 for
            // Day(0).
            Assert.Contains($"{Day(0)}: 4", report);                                   // chart, per day
            // The 100-day-old revision still appears in the heatmap, marked as outside the period.
            Assert.Contains($"{Day(100)}: 1 (outside the selected period)", report);   // heatmap
            // Per namespace, Docs holds the 3 edits to Docs::One and (none) holds the 1 edit that
            // created Loose.
            Assert.Contains("Docs (3) (none) (1)", report);
            // Both users count under the Contributor row, with 4 edits between them. Only the
            // second user holds Moderator, so that row has 1 user and 1 edit.
            Assert.Contains("Contributor 2 2 4 2 2.0", report);
            Assert.Contains("Moderator 1 1 1 0 1.0", report);
            Assert.Contains($"alice 3 2 1 {Day(0)}", report);                            // most edits first, one per page
            // With one row per page, the second user's row is not on page 1.
            Assert.DoesNotContain("bob 1", report);
            Assert.Contains($"bob 1 0 1 {Day(0)}", await Text(client, "/Admin/ContributionReport?Page=2"));
            // Sorting by edits ascending brings the user with 1 edit to the top of page 1.
            Assert.Contains("bob 1 0 1", await Text(client, "/Admin/ContributionReport?OrderBy=Edits&OrderByDirection=asc"));
            // A span of about 200 days is expected to switch the chart to monthly totals.
            Assert.Contains("Edits per month", await Text(client, $"/Admin/ContributionReport?From={Day(200)}"));
        }

        [Fact]
        public async Task The_report_narrows_to_the_selected_users_roles_namespace_and_days()
        {
            var client = await Admin();
            var alice = await ReportData();

            // A UserId filter keeps only the first user's 3 edits and the 2 pages that user
            // created.
            Assert.Contains("Users in the selection 1 Active users 1 Edits 3 Pages created 2", await Text(client, $"/Admin/ContributionReport?UserId={alice}"));
            // This role filter matches only the second user: 1 edit, which created no page.
            Assert.Contains("Users in the selection 1 Active users 1 Edits 1 Pages created 0", await Text(client, "/Admin/ContributionReport?RoleId=2"));
            // Given both filters, the selection is their union: 2 users and all 4 edits. An
            // intersection would hold nobody.
            Assert.Contains("Users in the selection 2 Active users 2 Edits 4", await Text(client, $"/Admin/ContributionReport?UserId={alice}&RoleId=2"));
            // (none) picks the pages without a namespace, here only Loose.
            Assert.Contains("Active users 1 Edits 1 Pages created 1 Pages contributed to 1", await Text(client, "/Admin/ContributionReport?Namespace=(none)"));
            // The window from 120 to 90 days ago holds Guide::Two's backdated creation, the only
            // page in Guide.
            Assert.Contains("Active users 1 Edits 1 Pages created 1", await Text(client, $"/Admin/ContributionReport?Namespace=Guide&From={Day(120)}&To={Day(90)}"));
            // Nothing in the seeded data falls between 60 and 40 days ago, so the report shows its
            // empty-selection message.
            Assert.Contains("There are no users in the selection.", await Text(client, $"/Admin/ContributionReport?From={Day(60)}&To={Day(40)}"));
        }

        [Fact]
        public async Task Visitors_are_sent_to_sign_in_and_non_administrators_are_refused()
        {
            // Redirects are not followed, so the redirect to sign-in is seen as the response
            // itself.
            var anonymous = _factory.CreateClient(new() { AllowAutoRedirect = false });
            var member = await _factory.CreateSignedInClient("member@example.com", "Member");
            var form = new Dictionary<string, string> { ["RedirectUrl"] = "/" };
            foreach (var client in new[] { anonymous, member })
            {
                foreach (var url in new[] { "/Admin/EventLog", "/Admin/EventLog/Error", "/Admin/EventLogEntry/1", "/Admin/ContributionReport" })
                {
                    var response = await client.GetAsync(url);
                    // Visitors are redirected and signed-in members get 403 on every admin page,
                    // including the entry view with any Id.
                    Assert.Equal(client == member ? HttpStatusCode.Forbidden : HttpStatusCode.Redirect, response.StatusCode);
                }
                var purge = await client.PostAsync("/Admin/PurgeEventLog", new FormUrlEncodedContent(form));
                Assert.Equal(client == member ? HttpStatusCode.Forbidden : HttpStatusCode.Redirect, purge.StatusCode);
            }
            // A visitor's redirect points at the Identity login page.
            Assert.StartsWith("/Identity/Account/Login", (await anonymous.GetAsync("/Admin/EventLog")).Headers.Location?.AbsolutePath);
        }

        [Fact]
        public void The_logger_writes_nothing_before_the_schema_and_drops_a_failed_write()
        {
            // A unique temporary file gives this test a database of its own, apart from the
            // factory's.
            var path = Path.Combine(Path.GetTempPath(), $"wiki-log-{Guid.NewGuid():N}.db");
            // Pooling=False means no pooled connection keeps the file open when the finally block
            // deletes it.
            var databaseManager = new DatabaseManager($"Data Source={path};Pooling=False");
            // The provider is built directly instead of taken from a host, and it writes nothing
            // until Enabled is set.
            var provider = new TwEventLogLoggerProvider(databaseManager);
            var logger = provider.CreateLogger("test");
            try
            {
                logger.LogError("before");
                // No connection was opened, so the database file was never even created.
                Assert.False(File.Exists(path));

                provider.Enabled = true;
                logger.LogError("no table");   // no EventLog table yet: dropped without an exception

                // Initialize creates the schema; only writes made after this point land.
                databaseManager.Initialize();
                logger.LogWarning("written");
                using var connection = databaseManager.CreateConnection();
                // group_concat over every row must give exactly this one entry, which shows that
                // neither earlier call left a row behind.
                Assert.Equal("Warning written", Dapper.SqlMapper.ExecuteScalar<string>(connection, "SELECT group_concat(Severity || ' ' || Text) FROM EventLog"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
