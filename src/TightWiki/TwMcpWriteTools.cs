/*
 * Exposes two MCP tools, create_page and update_page, each of which hands one ApiWriteService call
 * to the shared Save helper. Save checks, in order, that API writes are allowed, that there is a
 * current HTTP request, and that the session hydrated from it is authenticated, before it builds
 * the service. It then turns a null result into "Not found.", any PageSaveError other than None
 * into a localized message from SaveErrorMessage, and a success into an object holding the page's
 * name, navigation and revision. Unexpected exceptions are logged and rethrown, while
 * McpExceptions go to the client as they are.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;
using ModelContextProtocol;
using ModelContextProtocol.Server;
using NTDLS.Helpers;
using NTDLS.Localization;
using System.ComponentModel;
using TightWiki.Library;
using TightWiki.Library.Api;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;

namespace TightWiki
{
    /// <summary>
    /// The write side of the wikis Model Context Protocol server.
    ///
    /// The writes go through the wikis own write service, acting as the user the
    /// request is authenticated as.
    ///
    /// Writing is refused outright unless the configuration allows writes through the API,
    /// and a caller that is not authenticated is refused as well.
    /// </summary>
    [McpServerToolType]
    public class TwMcpWriteTools
    {
        private IHttpContextAccessor _httpContextAccessor;
        private ILogger<ITwEngine> _logger;
        private ITwEngine _tightEngine;
        private ITwSharedLocalizationText _localizer;
        private SignInManager<IdentityUser> _signInManager;
        private TwConfiguration _wikiConfiguration;
        private ITwDatabaseManager _databaseManager;

        public TwMcpWriteTools(IHttpContextAccessor httpContextAccessor, ILogger<ITwEngine> logger,
            ITwEngine tightEngine, ITwSharedLocalizationText localizer,
            SignInManager<IdentityUser> signInManager, TwConfiguration wikiConfiguration,
            ITwDatabaseManager databaseManager)
        {
            _httpContextAccessor = httpContextAccessor;
            _logger = logger;
            _tightEngine = tightEngine;
            _localizer = localizer;
            _signInManager = signInManager;
            _wikiConfiguration = wikiConfiguration;
            _databaseManager = databaseManager;
        }

        [McpServerTool(Name = "create_page"), Description("Creates a wiki page. A change summary is required. Use get_wiki_syntax_help for the markup syntax.")]
        public async Task<object> CreatePage(
            [Description("The name of the new page, for example \"Page\" or \"Namespace :: Page\".")] string name,
            [Description("The body of the page, as wiki markup.")] string body,
            [Description("A short summary of what has been changed. Required.")] string changeSummary,
            [Description("The description of the page.")] string? description = null)
        {
            // The name check runs inside the delegate, so it comes after the write-setting and
            // authentication checks. Body and changeSummary are not checked here: they are left to
            // the service, and its NoChangeSummary error is mapped below.
            return await Save(async service =>
            {
                if (string.IsNullOrWhiteSpace(name))
                {
                    throw new McpException(StaticLocalizer.Localize("The page name is required."));
                }

                // An omitted description is passed on as null.
                return await service.CreatePage(name, body, description, changeSummary);
            });
        }

        [McpServerTool(Name = "update_page"), Description("Saves a new revision of a wiki page, the body is replaced. A change summary is required. The revision is the one from get_page that the edit is based on, if the page has been changed since, the tool fails. Use get_wiki_syntax_help for the markup syntax.")]
        public async Task<object> UpdatePage(
            [Description("The navigation of the page.")] string navigation,
            [Description("The revision of the page, from get_page, that the new body is based on.")] int revision,
            [Description("The new body of the page, as wiki markup.")] string body,
            [Description("A short summary of what has been changed. Required.")] string changeSummary,
            [Description("The new description of the page, kept when omitted.")] string? description = null)
        {
            // The revision is the one the edit is based on. If the page has moved on, the save
            // comes back as ConcurrentModification instead of overwriting.
            return await Save(service => service.UpdatePage(navigation, revision, body, description, changeSummary));
        }

        private async Task<object> Save(Func<ApiWriteService, Task<PageSaveResult?>> save)
        {
            // This is checked before the request is even read, so disabled writes are refused
            // whatever credentials are sent.
            if (_wikiConfiguration.AllowApiWrites == false)
            {
                throw new McpException(StaticLocalizer.Localize("Writing through the API is not enabled."));
            }

            // Unlike the errors below, a missing request throws InvalidOperationException outside
            // the try, so it is neither logged nor converted.
            var httpContext = _httpContextAccessor.HttpContext ?? throw new InvalidOperationException("There is no HTTP request.");

            var sessionState = await new TwSessionState().Hydrate(_logger, _signInManager, httpContext, _wikiConfiguration, _databaseManager);

            // An anonymous session is refused here, before any write service is built.
            if (sessionState.IsAuthenticated == false)
            {
                throw new McpException(StaticLocalizer.Localize("An API token is required to write."));
            }

            try
            {
                var service = new ApiWriteService(sessionState, _tightEngine, _localizer, "MCP");

                // A null result from the service becomes "Not found." rather than a save error
                // message.
                var result = await save(service) ?? throw new McpException(StaticLocalizer.Localize("Not found."));

                // Any error other than None becomes a message for the client instead of a return
                // value.
                if (result.Error != PageSaveError.None)
                {
                    throw new McpException(SaveErrorMessage(result));
                }

                // A successful save is expected to carry the page, whose revision the caller needs
                // as the base for its next update_page.
                var page = result.Page.EnsureNotNull();

                return new { Name = page.Name, Navigation = page.Navigation, Revision = page.Revision };
            }
            catch (Exception ex) when (ex is not McpException)
            {
                _logger.LogError(ex, "Error in TwMcpWriteTools while writing");
                throw;
            }
        }

        /// <summary>
        /// The reason a save was refused, in the person using the MCP server terms.
        /// </summary>
        private static string SaveErrorMessage(PageSaveResult result)
        {
            // Each listed error maps to its own localized text, and any value not listed falls to
            // the generic message.
            switch (result.Error)
            {
                case PageSaveError.NoChangeSummary:
                    return StaticLocalizer.Localize("A change summary is required for page edits.");
                case PageSaveError.ReservedName:
                    // The disallowed characters are listed with a single space between them.
                    return StaticLocalizer.Localize("The page name contains characters which are disallowed: {0}.", string.Join(' ', Utility.UnsafePageNameCharacters));
                case PageSaveError.NameHasTooManyDouble:
                    return StaticLocalizer.Localize("The characters '::' are used to denote a namespace name. A page name cannot contain more than one set of these characters.");
                case PageSaveError.CreatePagePermissionRequired:
                    // The permission name comes from the name of the TwPermission enum member,
                    // which is localized in turn.
                    return StaticLocalizer.Localize("You do not have permission to perform the action: {0}", StaticLocalizer.Localize(TwPermission.CreatePage.ToString()));
                case PageSaveError.EditPagePermissionRequired:
                    return StaticLocalizer.Localize("You do not have permission to perform the action: {0}", StaticLocalizer.Localize(TwPermission.EditPage.ToString()));
                case PageSaveError.PageIsLocked:
                    return StaticLocalizer.Localize("The page is protected and cannot be modified except by a moderator or an administrator unless the protection is removed.");
                case PageSaveError.PageAlreadyExists:
                    return StaticLocalizer.Localize("The page name you entered already exists.");
                case PageSaveError.ConcurrentModification:
                    // ConcurrentModification requires the result to carry the page, so the revision it holds
                    // can be reported for the client to reread.
                    return StaticLocalizer.Localize("The page was changed since the revision you based the edit on. The current revision is {0}.", result.Page.EnsureNotNull().Revision);
                default:
                    return StaticLocalizer.Localize("The request failed.");
            }
        }
    }
}
