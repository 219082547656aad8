/*
 * Checks the host's wiring: the Identity sign-in page with an administrator sign-in, the MVC and
 * routing pieces registered at startup, and how TwSessionState works out roles and permissions.
 * Session builds a bare HttpContext, optionally signed in through a NameIdentifier claim. It then
 * hydrates a session from the host's services and database, so the permission rules inserted
 * straight into the tables are what the checks see.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Security.Claims;
using TightWiki.Library;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;

namespace TightWiki.Tests
{
    public class FrameTests : IClassFixture<WikiFactory>
    {
        private readonly WikiFactory _factory;

        public FrameTests(WikiFactory factory)
        {
            _factory = factory;
        }

        [Fact]
        public async Task The_sign_in_page_renders_in_the_layout_and_the_administrator_signs_in()
        {
            // Redirects are not followed, so the sign-in response's status, cookies and Location
            // can all be read.
            var client = _factory.CreateClient(new() { AllowAutoRedirect = false });
            var page = await client.GetStringAsync("/Identity/Account/Login");
            // The page pulls in the Bootstrap stylesheet, which shows that it is rendered inside
            // the shared layout.
            Assert.Contains("/lib/bootstrap/dist/css/bootstrap.min.css", page);

            var response = await WikiFactory.PostForm(client, "/Identity/Account/Login", new()
            {
                ["Input.Email"] = "admin@example.com",
                ["Input.Password"] = "Admin123!"
            });
            Assert.Equal(System.Net.HttpStatusCode.Redirect, response.StatusCode);
            // A successful sign-in sets the Identity application cookie.
            Assert.Contains(response.Headers.GetValues("Set-Cookie"), cookie => cookie.StartsWith(".AspNetCore.Identity.Application="));

            // On a new database the redirect lands on the home page made at start.
            Assert.Equal("/", response.Headers.Location?.ToString());
            Assert.Contains("Welcome to the wiki</h1>", await client.GetStringAsync("/"));
        }

        [Fact]
        public void The_decimal_binder_comes_first_the_lang_constraint_takes_supported_cultures_and_the_static_localizer_is_set()
        {
            // Creating a client starts the host before its services are read.
            _factory.CreateClient();
            var mvc = _factory.Services.GetRequiredService<IOptions<MvcOptions>>().Value;
            // MVC asks binder providers in order and uses the first one that returns a binder.
            // Index 0 therefore means the invariant decimal binder handles decimals ahead of the
            // built-in one.
            Assert.IsType<TwInvariantDecimalModelBinderProvider>(mvc.ModelBinderProviders[0]);

            var lang = _factory.Services.GetRequiredService<IInlineConstraintResolver>().ResolveConstraint("lang")!;
            // Runs the constraint the way routing would for an incoming request, with no
            // HttpContext and no route.
            bool Match(string value) => lang.Match(null, null, "lang", new RouteValueDictionary { ["lang"] = value }, RouteDirection.IncomingRequest);
            Assert.True(Match("fr-FR"));
            // The match is case-sensitive: fr-FR passes and fr-fr does not.
            Assert.False(Match("fr-fr"));
            // Localize fills the format string with its arguments; in the default culture the text
            // comes back as written.
            Assert.Equal("Edits 3", "Edits {0}".Localize(3));
        }

        private async Task<TwSessionState> Session(Guid? userId)
        {
            var context = new DefaultHttpContext();
            if (userId != null)
            {
                // A ClaimsIdentity with an authentication type counts as authenticated, so the
                // session sees a signed-in user with this Id. With no Id, the context keeps its
                // unauthenticated default user.
                context.User = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.NameIdentifier, userId.ToString()!)], "Test"));
            }
            // SignInManager is a scoped service, so it comes from a scope, and the scope is
            // disposed once Hydrate completes.
            using var scope = _factory.Services.CreateScope();
            return await new TwSessionState().Hydrate(
                scope.ServiceProvider.GetRequiredService<ILogger<ITwEngine>>(),
                scope.ServiceProvider.GetRequiredService<SignInManager<IdentityUser>>(),
                context, _factory.Services.GetRequiredService<TwConfiguration>(), _factory.DatabaseManager);
        }

        [Fact]
        public async Task Permission_rules_match_all_namespace_and_page_and_deny_beats_allow()
        {
            var userId = await _factory.CreateUser("rules@example.com", "Member");
            // Three rules for this Member: one permission allowed on the Docs namespace, the same
            // permission allowed on page 42, and another permission denied on page 7. The page Ids
            // are stored as text.
            await _factory.Execute(@"INSERT INTO AccountPermission (UserId, PermissionId, PermissionDispositionId, Namespace, PageId) VALUES
                (@userId, 3, 1, 'Docs', NULL), (@userId, 3, 1, NULL, '42'), (@userId, 1, 2, NULL, '7')", new { userId = userId.ToString() });

            var session = await Session(userId);
            Assert.True(session.IsAuthenticated);
            Assert.True(session.HoldsPermission(TwPermission.Read, null, 1));          // Member: Read on "*"
            Assert.False(session.HoldsPermission(TwPermission.Read, null, 7));         // Deny on page 7 beats "*"
            Assert.True(session.HoldsPermission(TwPermission.EditPage, "docs", 1));    // namespace, any case
            Assert.True(session.HoldsPermission(TwPermission.EditPage, null, 42));     // page
            Assert.False(session.HoldsPermission(TwPermission.EditPage, "Other", 1));  // no matching rule
        }

        [Fact]
        public async Task A_visitor_has_the_Anonymous_role()
        {
            // There is no user on the context, so the session holds the Anonymous role alone,
            // which may read but not create pages.
            var session = await Session(null);
            Assert.False(session.IsAuthenticated);
            Assert.Equal("Anonymous", Assert.Single(session.Roles).Name);
            Assert.True(session.HoldsPermission(TwPermission.Read, null, 1));
            Assert.False(session.HoldsPermission(TwPermission.CreatePage, null, null));
        }
    }
}
