/*
 * Serves a JSON API under the "v1" route for searching, reading, creating and updating wiki pages.
 * Every action first passes through OnActionExecutionAsync, which checks that the API is enabled,
 * authenticates any API token, validates the model and hydrates the session state. Read actions
 * build a fresh ApiReadService and run through Respond, which turns a null result into 404,
 * UnauthorizedAccessException into 403 and any other exception into 500. Write actions check
 * RejectWrite, validate the body, call ApiWriteService, and map any PageSaveError to a status code
 * through SaveError. Every error response has the shape { message } that Error builds.
 */
using System.Security.Claims;
using System.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using TightWiki.Library;
using TightWiki.Library.Api;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;
using TightWiki.Repository;
using System.Dynamic;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Text.Encodings.Web;
using NTDLS.Helpers;

namespace TightWiki.Controllers
{
    /// <summary>
    /// The version 1 API.
    /// </summary>
    [Route("v1")]
    [Produces("application/json")]
    public class ApiV1Controller : TwController<ApiV1Controller>
    {
        /// <summary>
        /// Engine from dependency injection, passed into every read and write service created per
        /// request.
        /// </summary>
        private readonly ITwEngine _engine;

        public ApiV1Controller(ILogger<ITwEngine> logger, ITwEngine tightEngine,
            ITwSharedLocalizationText localizer, SignInManager<IdentityUser> signInManager,
            TwConfiguration wikiConfiguration, UserManager<IdentityUser> userManager,
            ITwDatabaseManager databaseManager)
            : base(logger, signInManager, userManager, localizer, wikiConfiguration, databaseManager)
        {
            _engine = tightEngine;
        }

        /// <summary>
        /// Gets the read service used by the read actions.
        /// </summary>
        private ApiReadService CreateReadService()
            => new(SessionState, _engine, Localizer);

        /// <summary>
        /// Every public action is disabled when the API is disabled, and authenticates the request.
        /// </summary>
        [NonAction]
        public override async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            // Setting context.Result and returning without calling next stops the pipeline, so the
            // action never runs and the caller gets 404.
            if (WikiConfiguration.EnableApi == false)
            {
                context.Result = Error(404, Localize("Not found."));
                return;
            }

            try
            {
                // The API token scheme is asked for explicitly rather than the default scheme. A
                // request with no token gets a result without a Failure and goes on as anonymous;
                // only a token that fails validation reaches the 401 below.
                var authentication = await HttpContext.AuthenticateAsync(TwApiTokenAuthenticationHandler.SchemeName);

                if (authentication.Failure is not null)
                {
                    // Tells the client which scheme to use, in line with the 401 status.
                    Response.Headers.WWWAuthenticate = "Bearer";
                    context.Result = Error(401, Localize("The API token is not valid."));
                    return;
                }

                // When no token was sent, Principal is null, so an empty unauthenticated identity
                // is used and HttpContext.User is never null.
                HttpContext.User = authentication.Principal ?? new ClaimsPrincipal(new ClaimsIdentity());

                // Checked after authentication, so a bad token reports 401 before a malformed
                // request reports 400.
                if (ModelState.IsValid == false)
                {
                    context.Result = Error(400, Localize("The request is not valid."));
                    return;
                }

                // Runs only after the token principal has been assigned to HttpContext.User, and
                // only when authentication and validation have passed.
                await SessionState.Hydrate(Logger, SignInManager, this, WikiConfiguration, DatabaseManager);
            }
            catch (Exception ex)
            {
                // This catch covers authentication and hydration only; exceptions thrown by the
                // actions are handled in the actions themselves or in Respond.
                Logger.LogError(ex, "Error in ApiV1Controller while authenticating the request");
                context.Result = Error(500, Localize("The request failed."));
                return;
            }

            // Outside the try block, so a failure inside an action is never logged as an
            // authentication error.
            await next();
        }

        #region Reading.

        /// <summary>
        /// Full text search.
        /// </summary>
        [HttpGet("search")]
        public async Task<IActionResult> Search([FromQuery] string? q, [FromQuery] int page = 1)
            => await Respond(async () => await CreateReadService().SearchPages(q, page),
                "searching pages");

        /// <summary>
        /// A page, rendered or wiki text, or a specific revision when one is supplied.
        /// </summary>
        [HttpGet("pages/{givenCanonical}")]
        public async Task<IActionResult> GetPage(string givenCanonical, [FromQuery] int? revision, [FromQuery] ApiPageFormat format = ApiPageFormat.Rendered)
            => await Respond(async () => await CreateReadService().GetPage(givenCanonical, revision, format),
                $"reading page {givenCanonical}");

        /// <summary>
        /// Revisions are paged by the page query value, which defaults to 1 when omitted.
        /// </summary>
        [HttpGet("pages/{givenCanonical}/revisions")]
        public async Task<IActionResult> GetPageRevisions(string givenCanonical, [FromQuery] int page = 1)
            => await Respond(async () => await CreateReadService().GetPageRevisions(givenCanonical, page),
                $"reading revisions of page {givenCanonical}");

        /// <summary>
        /// Lists namespaces; if the service returns null, Respond answers 404.
        /// </summary>
        [HttpGet("namespaces")]
        public async Task<IActionResult> GetNamespaces()
            => await Respond(async () => await CreateReadService().GetNamespaces(),
                "listing namespaces");

        /// <summary>
        /// The namespace name comes from the route and is passed to the service as given.
        /// </summary>
        [HttpGet("namespaces/{name}/pages")]
        public async Task<IActionResult> GetNamespacePages(string name)
            => await Respond(async () => await CreateReadService().GetNamespacePages(name),
                $"listing pages of namespace {name}");

        /// <summary>
        /// The tag comes from the route; a null result from the service becomes 404.
        /// </summary>
        [HttpGet("tags/{tag}/pages")]
        public async Task<IActionResult> GetTagPages(string tag)
            => await Respond(async () => await CreateReadService().GetTagPages(tag),
                $"listing pages of tag {tag}");

        #endregion

        #region Writing.

        /// <summary>
        /// Creates a page on behalf of the authenticated user.
        /// </summary>
        [HttpPost("pages")]
        public async Task<IActionResult> CreatePage([FromBody] ApiPageWriteRequest request)
        {
            // The property pattern matches only a non-null result, so the action goes on only when
            // RejectWrite returned null.
            if (RejectWrite() is { } rejection)
            {
                return rejection;
            }

            // Only the name is checked here; Body, Description and ChangeSummary go to the service
            // as sent, even when null.
            if (string.IsNullOrWhiteSpace(request.Name))
            {
                return Error(400, Localize("The page name is required."));
            }

            try
            {
                var result = await CreateWriteService().CreatePage(request.Name, request.Body,
                    request.Description, request.ChangeSummary);

                // A successful create answers 201 with the name, navigation and revision from
                // ToSavedPage; any other outcome is mapped by SaveError.
                return result.Error == PageSaveError.None
                    ? StatusCode(StatusCodes.Status201Created, ToSavedPage(result))
                    : SaveError(result);
            }
            catch (Exception ex)
            {
                // The page name is logged as a structured property; the client only sees a generic
                // 500.
                Logger.LogError(ex, "Error in ApiV1Controller while creating page {Name}", request.Name);
                return Error(500, Localize("The request failed."));
            }
        }

        /// <summary>
        /// Saves a page. The revision that the edit is based on is required, and a request which
        /// does not send one is rejected rather than being allowed to overwrite a page blindly.
        /// </summary>
        [HttpPut("pages/{givenCanonical}")]
        public async Task<IActionResult> UpdatePage(string givenCanonical, [FromBody] ApiPageWriteRequest request)
        {
            // Same gate as create: writes must be enabled and the caller authenticated.
            if (RejectWrite() is { } rejection)
            {
                return rejection;
            }

            // The base revision lets the service detect a concurrent edit. In that case SaveError
            // answers 409 and includes the page's current revision so the client can reload.
            if (request.Revision == null)
            {
                return Error(400, Localize("The revision that the edit is based on is required."));
            }

            // Unlike create, an update must carry a body.
            if (request.Body is null)
            {
                return Error(400, Localize("The page body is required."));
            }

            try
            {
                var result = await CreateWriteService().UpdatePage(givenCanonical, request.Revision.Value,
                    request.Body, request.Description, request.ChangeSummary);

                // A null result means that no page matched givenCanonical.
                if (result == null)
                {
                    return Error(404, Localize("Not found."));
                }

                // An update answers 200 rather than the 201 that create uses.
                return result.Error == PageSaveError.None
                    ? Ok(ToSavedPage(result))
                    : SaveError(result);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error in ApiV1Controller while updating page {Navigation}", givenCanonical);
                return Error(500, Localize("The request failed."));
            }
        }

        /// <summary>
        /// Gets the write service used by the write actions.
        /// </summary>
        private ApiWriteService CreateWriteService()
            => new(SessionState, _engine, Localizer, "API");

        /// <summary>
        /// Checks that the request is allowed to write at all: that the API has its writes enabled,
        /// and that the request is authenticated. A request which is not authenticated is told to
        /// authenticate.
        /// </summary>
        private ObjectResult? RejectWrite()
        {
            // The configuration is checked before authentication, so while writes are disabled
            // even an anonymous caller gets 403 rather than 401.
            if (WikiConfiguration.AllowApiWrites == false)
            {
                return Error(403, Localize("Writing through the API is not enabled."));
            }

            if (SessionState.IsAuthenticated == false)
            {
                // Same challenge header as a failed token in OnActionExecutionAsync.
                Response.Headers.WWWAuthenticate = "Bearer";
                return Error(401, Localize("An API token is required to write."));
            }

            // Null tells the caller that the write may go ahead.
            return null;
        }

        /// <summary>
        /// Maps the outcome of a save onto a response which carries the same information the web
        /// interface would show.
        /// </summary>
        private ObjectResult SaveError(PageSaveResult result) => result.Error switch
        {
            PageSaveError.NoChangeSummary => Error(400, Localize("A change summary is required for page edits.")),
            PageSaveError.ReservedName => Error(400, Localize("The page name contains characters which are disallowed: {0}.",
                string.Join(' ', Utility.UnsafePageNameCharacters))),
            PageSaveError.NameHasTooManyDouble => Error(400, Localize("The characters '::' are used to denote a namespace name." +
                " A page name cannot contain more than one set of these characters.")),
            PageSaveError.CreatePagePermissionRequired => Error(403, Localize("You do not have permission to perform the action: {0}",
                Localize(TwPermission.CreatePage.ToString()))),
            PageSaveError.EditPagePermissionRequired => Error(403, Localize("You do not have permission to perform the action: {0}",
                Localize(TwPermission.EditPage.ToString()))),
            PageSaveError.PageIsLocked => Error(403, Localize("The page is protected and cannot be modified except by a moderator or an administrator unless the protection is removed.")),
            PageSaveError.PageAlreadyExists => Error(409, Localize("The page name you entered already exists.")),
            PageSaveError.ConcurrentModification => StatusCode(StatusCodes.Status409Conflict,
                new { message = Localize("This page was modified by someone else while you were editing it. Please reload the page to get the latest version before saving."),
                    revision = result.Page.EnsureNotNull().Revision }),
            _ => Error(500, Localize("The request failed.")),
        };

        /// <summary>
        /// The shape which a created or updated page is returned in.
        /// </summary>
        private static object ToSavedPage(PageSaveResult result)
        {
            // Called only when Error is None, so the save result is expected to carry the page.
            var page = result.Page.EnsureNotNull();
            // Serialized as JSON with the property names name, navigation and revision.
            return new { name = page.Name, navigation = page.Navigation, revision = page.Revision };
        }

        #endregion

        /// <summary>
        /// Runs a read and turns the result into a response.
        /// </summary>
        private async Task<IActionResult> Respond(Func<Task<dynamic?>> read, string description)
        {
            try
            {
                // The read returns dynamic so that each service method can return its own shape.
                var result = await read();

                // For example, GetPage with an unknown name gets null from the service and answers
                // 404 with { message }.
                return result is null
                    ? Error(404, Localize("Not found."))
                    : Ok(result);
            }
            catch (UnauthorizedAccessException)
            {
                // Mapped to 403 without being logged, because it is an expected outcome rather
                // than a fault.
                return Error(403, Localize("You do not have permission to read this."));
            }
            catch (Exception ex)
            {
                // The description, such as "reading page Home", becomes a structured log property
                // naming the operation that failed.
                Logger.LogError(ex, "Error in ApiV1Controller while {Description}", description);
                return Error(500, Localize("The request failed."));
            }
        }

        /// <summary>
        /// Returns an error in the shape the rest of the API uses, so that every failure carries
        /// a message which has been through the localizer.
        /// </summary>
        private ObjectResult Error(int statusCode, string message)
            => StatusCode(statusCode, new { message });
    }
}
