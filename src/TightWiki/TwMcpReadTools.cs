/*
 * Exposes read-only MCP tools, each of which hands one ApiReadService call to the shared Read
 * helper as a lambda. Read takes the current HTTP request from the accessor, hydrates a fresh
 * TwSessionState from it and builds the service around that session. It maps a null result to a
 * "Not found." error and an UnauthorizedAccessException to a permission message. Other failures
 * are logged and rethrown unchanged. The tools keep no state between calls beyond the injected
 * services.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;
using ModelContextProtocol;
using ModelContextProtocol.Server;
using NTDLS.Localization;
using System.ComponentModel;
using TightWiki.Library.Api;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;

namespace TightWiki
{
    /// <summary>
    /// The read side of the wikis Model Context Protocol server.
    ///
    /// Everything here goes through the wikis own read service. The session is rebuilt
    /// from the request on every call, so an MCP client sees what the wiki lets that user read.
    /// </summary>
    [McpServerToolType]
    public class TwMcpReadTools
    {
        private IHttpContextAccessor _httpContextAccessor;
        private ILogger<ITwEngine> _logger;
        private ITwEngine _tightEngine;
        private ITwSharedLocalizationText _localizer;
        private SignInManager<IdentityUser> _signInManager;
        private TwConfiguration _wikiConfiguration;
        private ITwDatabaseManager _databaseManager;

        public TwMcpReadTools(IHttpContextAccessor httpContextAccessor, ILogger<ITwEngine> logger,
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

        /// <summary>
        /// The query and page are passed to the service unchanged, and nothing here checks that
        /// page is at least 1.
        /// </summary>
        [McpServerTool(Name = "search_pages"), Description("Searches the wiki pages and returns a page of the matching ones.")]
        public async Task<object> SearchPages(
            [Description("The text to search for.")] string query,
            [Description("The number of the result page, starting at 1.")] int page = 1)
        {
            return await Read(service => service.SearchPages(query, page));
        }

        [McpServerTool(Name = "get_page"), Description("Gets a wiki page, by default as the wiki markup it was saved with. The markup requires an API token, without one use plainText.")]
        public async Task<object> GetPage(
            [Description("The navigation of the page, for example \"Home\" or \"Namespace :: Page\".")] string navigation,
            [Description("The revision to get, the current revision if omitted.")] int? revision = null,
            [Description("Return the rendered plain text instead of the wiki markup.")] bool plainText = false)
        {
            // plainText defaults to false, so callers get the saved markup unless they ask for the
            // rendered text.
            var format = plainText ? ApiPageFormat.PlainText : ApiPageFormat.WikiMarkup;
            return await Read(service => service.GetPage(navigation, revision, format));
        }

        [McpServerTool(Name = "get_page_revisions"), Description("Lists the revisions of a wiki page, newest first. Requires an API token.")]
        public async Task<object> GetPageRevisions(
            [Description("The navigation of the page.")] string navigation,
            [Description("The number of the result page, starting at 1.")] int page = 1)
        {
            return await Read(service => service.GetPageRevisions(navigation, page));
        }

        /// <summary>
        /// Which namespaces appear depends on the session the service is built with, so two callers
        /// can get different lists.
        /// </summary>
        [McpServerTool(Name = "list_namespaces"), Description("Lists the namespaces in which at least one page can be read.")]
        public async Task<object> ListNamespaces()
        {
            return await Read(service => service.GetNamespaces());
        }

        [McpServerTool(Name = "list_namespace_pages"), Description("Lists the readable pages of a namespace.")]
        public async Task<object> ListNamespacePages(
            [Description("The name of the namespace.")] string name)
        {
            return await Read(service => service.GetNamespacePages(name));
        }

        [McpServerTool(Name = "list_tag_pages"), Description("Lists the readable pages that have a tag.")]
        public async Task<object> ListTagPages(
            [Description("The tag.")] string tag)
        {
            return await Read(service => service.GetTagPages(tag));
        }

        [McpServerTool(Name = "get_wiki_syntax_help"), Description("Gets the help on the wiki markup syntax. Use it before writing wiki pages. Without a page name it lists the help pages. Reading a help page requires an API token.")]
        public async Task<object> GetWikiSyntaxHelp(
            [Description("The name of a help page from the list, without the namespace. Omit it to list the help pages.")] string? page = null)
        {
            // A null, empty or whitespace page name lists the pages of the "Wiki Help" namespace
            // instead of reading a single page.
            if (string.IsNullOrWhiteSpace(page))
            {
                return await Read(service => service.GetNamespacePages("Wiki Help"));
            }
            // For page "Tables" this builds "Wiki Help::Tables", which is read at its current
            // revision as markup.
            var navigation = "Wiki Help::" + page;
            return await Read(service => service.GetPage(navigation, null, ApiPageFormat.WikiMarkup));
        }

        /// <summary>
        /// Rebuilds the session from the request, attempts the read and turns what can go
        /// wrong into something the MCP client can show to the person using it.
        /// </summary>
        private async Task<object> Read<T>(Func<ApiReadService, Task<T?>> read)
        {
            // This step and the session hydration run before the try, so failures here reach the
            // MCP server without being logged or converted.
            var httpContext = _httpContextAccessor.HttpContext ?? throw new InvalidOperationException("There is no HTTP request.");

            // Hydrate gets the sign-in manager, configuration and database manager along with the
            // request, and the resulting session decides what ApiReadService may return.
            var sessionState = await new TwSessionState().Hydrate(_logger, _signInManager, httpContext, _wikiConfiguration, _databaseManager);

            try
            {
                var service = new ApiReadService(sessionState, _tightEngine, _localizer);

                // A null from the service becomes "Not found.", and that McpException passes the
                // later filter untouched, so it is not logged.
                return await read(service) ?? throw new McpException(StaticLocalizer.Localize("Not found."));
            }
            catch (UnauthorizedAccessException)
            {
                // Permission failures are reported as a plain message. Because they are caught
                // here first, they are not logged.
                throw new McpException(StaticLocalizer.Localize("You do not have permission to read this."));
            }
            catch (Exception ex) when (ex is not McpException)
            {
                _logger.LogError(ex, "Error in TwMcpReadTools while reading");
                throw;
            }
        }
    }
}
