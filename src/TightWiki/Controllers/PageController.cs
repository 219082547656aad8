/*
 * Serves the wiki page screens, keyed by the page's navigation name taken from the route. Every
 * action that takes a navigation goes through LoadPage first. LoadPage cleans the name, reads the
 * page, stores it on the session state and checks Read permission, so later permission checks in
 * the same request run with that page already on the session. Each action then builds its own
 * PageRepository over the shared database manager. It converts the dates it shows to the user's
 * local time through the session, and either renders a view or redirects to the address PageUrl
 * builds for the page. The comment and revert actions change data and then always end in that
 * redirect.
 */
using DiffPlex.DiffBuilder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Localization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Net;
using TightWiki.Library;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Library;
using TightWiki.Plugin.Models;
using TightWiki.Repository;
using TightWiki.ViewModels.Page;

namespace TightWiki.Controllers
{
    /// <summary>
    /// The page screens: a page and its old revisions, its comments, revert, the revision list,
    /// the comparison of two revisions, and the language picker.
    /// </summary>
    public class PageController : TwController<PageController>
    {
        /// <summary>
        /// The sort columns of the revision list, by the names the view's header links use.
        /// </summary>
        private static readonly Dictionary<string, string> RevisionOrderColumns = new()
        {
            ["Revision"] = "R.Revision",
            ["ModifiedBy"] = "M.AccountName",
            ["ModifiedDate"] = "R.ModifiedDate"
        };

        /// <summary>
        /// Renders page bodies for display and extracts tags from a body when a revert is saved.
        /// </summary>
        private readonly ITwEngine _engine;
        /// <summary>
        /// The cultures the language picker lists, and the only culture names SetLocalization will
        /// accept.
        /// </summary>
        private readonly SupportedCultures _supportedCultures;

        public PageController(ILogger<ITwEngine> logger, ITwEngine tightEngine, SupportedCultures supportedCultures,
            ITwSharedLocalizationText localizer, SignInManager<IdentityUser> signInManager,
            TwConfiguration wikiConfiguration, UserManager<IdentityUser> userManager,
            ITwDatabaseManager databaseManager)
            : base(logger, signInManager, userManager, localizer, wikiConfiguration, databaseManager)
        {
            _engine = tightEngine;
            _supportedCultures = supportedCultures;
        }

        /// <summary>
        /// Reads the page and makes it the session's page; the refusal is 404 when it does not
        /// exist and 403 when the user may not read it.
        /// </summary>
        private async Task<(TwPage? Page, IActionResult? Refusal)> LoadPage(string navigation)
        {
            // The route value goes through CleanNavigation before the lookup. A missing page
            // returns 404 before any session state is touched.
            var page = await new PageRepository(DatabaseManager).GetPageByNavigation(Utility.CleanNavigation(navigation));
            if (page == null)
            {
                return (null, NotFound());
            }

            // The page is stored on the session before the Read check, which is given no page or
            // namespace of its own. A page that fails the check still stays stored.
            SessionState.Page = page;
            SessionState.PageNavigation = page.Navigation;
            if (await SessionState.HoldsPermission(TwPermission.Read) == false)
            {
                return (null, StatusCode((int)HttpStatusCode.Forbidden));
            }
            // Exactly one member of the tuple is non-null. That is why callers test Page and then
            // return Refusal with the null-forgiving operator.
            return (page, null);
        }

        /// <summary>
        /// The navigation is escaped as a path segment. For example, a base path "/wiki" and
        /// "Main_Page" give "/wiki/Main_Page", and a space would become "%20".
        /// </summary>
        private string PageUrl(string navigation)
            => WikiConfiguration.BasePath + new PathString("/" + navigation).ToUriComponent();

        /// <summary>
        /// The home page named in the settings.
        /// </summary>
        [HttpGet("")]
        public Task<IActionResult> Home()
            => Display(WikiConfiguration.HomePage, null);

        /// <summary>
        /// The page at its current revision, or at an older one.
        /// </summary>
        [HttpGet("{navigation}")]
        [HttpGet("{navigation}/{revision:int}")]
        public async Task<IActionResult> Display(string navigation, int? revision)
        {
            var (page, refusal) = await LoadPage(navigation);
            if (page == null)
            {
                return refusal!;
            }

            var repository = new PageRepository(DatabaseManager);
            // With no revision the current page is shown as it is. Otherwise a null from
            // GetPageAtRevision, a revision that cannot be found, becomes a 404 just below.
            var shown = revision == null ? page : await repository.GetPageAtRevision(page, (int)revision);
            if (shown == null)
            {
                return NotFound();
            }
            // Navigation and MostCurrentRevision come from the current page, while the name, body,
            // author and date come from the shown revision. An old revision's view therefore still
            // knows the latest revision number.
            var model = new PageDisplayViewModel
            {
                Name = shown.Name,
                Navigation = page.Navigation,
                Body = _engine.Render(shown.Body),
                Revision = shown.Revision,
                MostCurrentRevision = page.Revision,
                ModifiedByUserName = shown.ModifiedByUserName,
                ModifiedDate = SessionState.LocalizeDateTime(shown.ModifiedDate)
            };

            // Comments are loaded only when both settings are on; otherwise the model's Comments
            // stay as the view model initialises them.
            if (WikiConfiguration.EnablePageComments && WikiConfiguration.ShowCommentsOnPageFooter)
            {
                model.Comments = await repository.GetPageComments(page.Id);
                // The dates are converted in place on the loaded list, before it reaches the view.
                model.Comments.ForEach(comment => comment.CreatedDate = SessionState.LocalizeDateTime(comment.CreatedDate));
            }

            return View("Display", model);
        }

        /// <summary>
        /// Adds a comment of the signed-in user, HTML-encoded because the page writes it as it stands.
        /// </summary>
        [HttpPost("{navigation}/Comments")]
        public async Task<IActionResult> PostComment(string navigation, string? comment)
        {
            var (page, refusal) = await LoadPage(navigation);
            if (page == null)
            {
                return refusal!;
            }
            // Read permission is checked before sign-in. A visitor who may not read the page gets
            // 403, or 404 if it is missing, rather than 401.
            if (SessionState.Profile == null)
            {
                return Unauthorized();
            }

            // A blank or whitespace-only comment is dropped without an error, and the user is
            // still redirected to the page.
            if (string.IsNullOrWhiteSpace(comment) == false)
            {
                // The text is encoded once, when it is stored, so "<b>" is saved as "&lt;b&gt;".
                await new PageRepository(DatabaseManager).InsertPageComment(page.Id, SessionState.Profile.UserId, WebUtility.HtmlEncode(comment));
            }
            return Redirect(PageUrl(page.Navigation));
        }

        /// <summary>
        /// Deletes a comment for its author or a holder of EditPage, then returns to the page.
        /// </summary>
        [HttpGet("{navigation}/Comments")]
        public async Task<IActionResult> Comments(string navigation, int? delete)
        {
            var (page, refusal) = await LoadPage(navigation);
            if (page == null)
            {
                return refusal!;
            }

            var repository = new PageRepository(DatabaseManager);
            // A missing delete id, or one the repository does not find for this page's id, falls
            // through to the redirect with nothing deleted.
            if (delete != null && await repository.GetPageCommentById(page.Id, (int)delete) is { } comment)
            {
                // An anonymous visitor's user id is null and never matches the author, so such a
                // visitor needs EditPage to delete.
                if (comment.UserId != SessionState.Profile?.UserId && await SessionState.HoldsPermission(TwPermission.EditPage) == false)
                {
                    return StatusCode((int)HttpStatusCode.Forbidden);
                }
                await repository.DeletePageComment(comment.Id);
            }
            return Redirect(PageUrl(page.Navigation));
        }

        /// <summary>
        /// Saves the body of an older revision as the page's new revision.
        /// </summary>
        [HttpGet("{navigation}/revert/{revision:int}")]
        public async Task<IActionResult> Revert(string navigation, int revision)
        {
            var (page, refusal) = await LoadPage(navigation);
            if (page == null)
            {
                return refusal!;
            }
            // The profile is checked first, which also keeps the later use of
            // SessionState.Profile.UserId from failing. Moderate is only queried for locked pages.
            if (SessionState.Profile == null || await SessionState.HoldsPermission(TwPermission.EditPage) == false
                || (page.IsLocked && await SessionState.HoldsPermission(TwPermission.Moderate) == false))
            {
                return StatusCode((int)HttpStatusCode.Forbidden);
            }

            var repository = new PageRepository(DatabaseManager);
            var pageRevision = await repository.GetPageRevision(page.Id, revision);
            if (pageRevision == null)
            {
                return NotFound();
            }

            // Only the body is replaced. The name, description and every other field of the
            // current page are kept.
            page.Body = pageRevision.Body;
            // The summary gets the revision number, the source is "Web", and tags are taken from
            // the old body. A null from SavePage is answered with 409 Conflict.
            if (await repository.SavePage(page, SessionState.Profile.UserId, Localize("Reverted to revision {0}", revision), "Web", _engine.ExtractTags(page.Body)) == null)
            {
                return StatusCode((int)HttpStatusCode.Conflict);
            }
            return Redirect(PageUrl(page.Navigation));
        }

        /// <summary>
        /// The page's revisions, sorted by the header links (newest first by default), paged.
        /// </summary>
        [HttpGet("{navigation}/Revisions")]
        public async Task<IActionResult> Revisions(string navigation)
        {
            var (page, refusal) = await LoadPage(navigation);
            if (page == null)
            {
                return refusal!;
            }

            var repository = new PageRepository(DatabaseManager);
            var pageSize = WikiConfiguration.PaginationSize;
            // Only the column expressions in RevisionOrderColumns are offered to SqlOrder, with
            // "R.Revision DESC" as the fallback. The page number is read from the same query
            // string.
            var revisions = await repository.GetPageRevisions(page.Id,
                TwQueryStringConverter.SqlOrder(Request.Query, string.Empty, RevisionOrderColumns, "R.Revision DESC"),
                TwQueryStringConverter.PageNumber(Request.Query), pageSize);
            revisions.ForEach(pageRevision => pageRevision.ModifiedDate = SessionState.LocalizeDateTime(pageRevision.ModifiedDate));

            // This is rounding-up division: 45 revisions at 20 a page give (45 + 19) / 20 = 3, and
            // 0 revisions give 0.
            return View(new RevisionsViewModel
            {
                Revisions = revisions,
                PaginationPageCount = (await repository.GetPageRevisionCount(page.Id) + pageSize - 1) / pageSize
            });
        }

        /// <summary>
        /// The side-by-side differences between a revision and the one before it.
        /// </summary>
        [HttpGet("{navigation}/Compare/{revision:int}")]
        public async Task<IActionResult> Compare(string navigation, int revision)
        {
            var (page, refusal) = await LoadPage(navigation);
            if (page == null)
            {
                return refusal!;
            }

            var repository = new PageRepository(DatabaseManager);
            // MostCurrentRevision is set even when the requested revision does not exist. The view
            // then gets a model whose other fields are left unset.
            var model = new PageCompareViewModel { MostCurrentRevision = page.Revision };
            var thisRevision = await repository.GetPageRevision(page.Id, revision);
            if (thisRevision != null)
            {
                // The previous revision is always revision - 1. When it is not found, as for
                // revision 1, the diff runs against an empty string, so every line shows as added.
                var previousRevision = await repository.GetPageRevision(page.Id, revision - 1);
                model.ThisRevision = thisRevision.Revision;
                model.PreviousRevision = previousRevision?.Revision;
                model.DiffModel = SideBySideDiffBuilder.Diff(previousRevision?.Body ?? string.Empty, thisRevision.Body);
                model.ModifiedByUserName = thisRevision.ModifiedByUserName ?? string.Empty;
                model.ModifiedDate = SessionState.LocalizeDateTime(thisRevision.ModifiedDate);
                model.ChangeSummary = thisRevision.ChangeSummary;
            }
            return View(model);
        }

        /// <summary>
        /// The language picker; its links return to the given address, by default the home page.
        /// </summary>
        [HttpGet("Page/Localization")]
        public IActionResult Localization(string? returnUrl)
        {
            // The address is escaped so the view can put it in a query string. With none given,
            // the base path followed by "/" is used.
            ViewBag.ReturnUrl = Uri.EscapeDataString(returnUrl ?? $"{WikiConfiguration.BasePath}/");
            return View(new PageLocalizationViewModel { Languages = _supportedCultures.AllCultures });
        }

        /// <summary>
        /// Keeps a supported culture in the request-culture cookie, then returns to a local address.
        /// </summary>
        [HttpGet("Page/SetLocalization")]
        public IActionResult SetLocalization(string? culture, string? returnUrl)
        {
            // A culture that is null or not in AllCultures leaves the cookie untouched, and the
            // redirect still happens.
            if (_supportedCultures.AllCultures.Any(supported => supported.Name == culture))
            {
                // The cookie carries the chosen culture in the request-culture format and expires
                // after one year.
                Response.Cookies.Append(CookieRequestCultureProvider.DefaultCookieName,
                    CookieRequestCultureProvider.MakeCookieValue(new RequestCulture(culture!)),
                    new CookieOptions { Expires = DateTimeOffset.UtcNow.AddYears(1) });
            }
            // LocalRedirect throws on an address that is not local. Anything that fails
            // IsLocalUrl, including null, is therefore replaced by the base path first.
            return LocalRedirect(Url.IsLocalUrl(returnUrl) ? returnUrl! : $"{WikiConfiguration.BasePath}/");
        }
    }
}
