using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Models;
using TightWiki.Repository;

namespace TightWiki.Library.Api
{
    /// <summary>
    /// The reads of the REST API and the MCP tools, as the session's user may make them. Null
    /// means that nothing was found; a read the user may not make throws UnauthorizedAccessException.
    /// </summary>
    public class ApiReadService
    {
        private readonly TwSessionState _sessionState;
        private readonly ITwEngine _engine;
        private readonly PageRepository _pageRepository;

        public ApiReadService(TwSessionState sessionState, ITwEngine engine, ITwSharedLocalizationText localizer)
        {
            _sessionState = sessionState;
            _engine = engine;
            _pageRepository = new PageRepository(sessionState.DatabaseManager);
        }

        /// <summary>
        /// One page of the readable pages whose name, description or body holds the text.
        /// </summary>
        public async Task<object?> SearchPages(string? q, int page)
        {
            var pages = ReadablePages(await _pageRepository.GetPages(string.IsNullOrWhiteSpace(q) ? null : q));
            var pageSize = _sessionState.Configuration.PaginationSize;
            return new
            {
                page,
                pageCount = (pages.Count + pageSize - 1) / pageSize,
                pages = pages.Skip((Math.Max(page, 1) - 1) * pageSize).Take(pageSize).Select(Summary)
            };
        }

        /// <summary>
        /// A page, or one of its revisions, in the format asked for. The markup is only for an
        /// authenticated caller.
        /// </summary>
        public async Task<object?> GetPage(string navigation, int? revision, ApiPageFormat format)
        {
            var page = await ReadablePage(navigation);
            if (page == null)
            {
                return null;
            }
            if (format == ApiPageFormat.WikiMarkup && !_sessionState.IsAuthenticated)
            {
                throw new UnauthorizedAccessException();
            }

            if (revision != null)
            {
                page = await _pageRepository.GetPageAtRevision(page, revision.Value);
                if (page == null)
                {
                    return null;
                }
            }

            return new
            {
                name = page.Name,
                navigation = page.Navigation,
                @namespace = page.Namespace,
                description = page.Description,
                revision = page.Revision,
                modifiedBy = page.ModifiedByUserName,
                modifiedDate = page.ModifiedDate,
                body = format switch
                {
                    ApiPageFormat.WikiMarkup => page.Body,
                    ApiPageFormat.PlainText => _engine.ToPlainText(page.Body),
                    _ => _engine.Render(page.Body)
                }
            };
        }

        /// <summary>
        /// One page of a page's revisions, newest first, for an authenticated caller.
        /// </summary>
        public async Task<object?> GetPageRevisions(string navigation, int page)
        {
            if (!_sessionState.IsAuthenticated)
            {
                throw new UnauthorizedAccessException();
            }
            var wikiPage = await ReadablePage(navigation);
            if (wikiPage == null)
            {
                return null;
            }

            var pageSize = _sessionState.Configuration.PaginationSize;
            var revisions = await _pageRepository.GetPageRevisions(wikiPage.Id, "R.Revision DESC", Math.Max(page, 1), pageSize);
            return new
            {
                page,
                pageCount = (await _pageRepository.GetPageRevisionCount(wikiPage.Id) + pageSize - 1) / pageSize,
                revisions = revisions.Select(revision => new
                {
                    revision = revision.Revision,
                    name = revision.Name,
                    description = revision.Description,
                    changeSummary = revision.ChangeSummary,
                    changeAnalysis = revision.ChangeAnalysis,
                    source = revision.Source,
                    modifiedBy = revision.ModifiedByUserName,
                    modifiedDate = revision.ModifiedDate
                })
            };
        }

        /// <summary>
        /// The namespaces with at least one readable page.
        /// </summary>
        public async Task<object?> GetNamespaces()
            => ReadablePages(await _pageRepository.GetPages())
                .Where(page => page.Namespace != null).Select(page => page.Namespace!)
                .Distinct(StringComparer.OrdinalIgnoreCase).Order(StringComparer.OrdinalIgnoreCase).ToList();

        /// <summary>
        /// The readable pages of a namespace, or null when it has none.
        /// </summary>
        public async Task<object?> GetNamespacePages(string name)
            => NullWhenEmpty(ReadablePages(await _pageRepository.GetPages(nameSpace: name)));

        /// <summary>
        /// The readable pages with a tag, or null when there are none.
        /// </summary>
        public async Task<object?> GetTagPages(string tag)
            => NullWhenEmpty(ReadablePages(await _pageRepository.GetPages(tag: tag)));

        /// <summary>
        /// The page of a navigation, given as a navigation or as a name; null when there is none.
        /// </summary>
        private async Task<TwPage?> ReadablePage(string navigation)
        {
            var page = await _pageRepository.GetPageByNavigation(Utility.CleanNavigation(navigation));
            if (page != null && !_sessionState.HoldsPermission(TwPermission.Read, page.Namespace, page.Id))
            {
                throw new UnauthorizedAccessException();
            }
            return page;
        }

        private List<TwPage> ReadablePages(List<TwPage> pages)
            => pages.Where(page => _sessionState.HoldsPermission(TwPermission.Read, page.Namespace, page.Id)).ToList();

        private static List<object>? NullWhenEmpty(List<TwPage> pages)
            => pages.Count == 0 ? null : pages.Select(Summary).ToList();

        private static object Summary(TwPage page) => new
        {
            name = page.Name,
            navigation = page.Navigation,
            @namespace = page.Namespace,
            description = page.Description,
            revision = page.Revision,
            modifiedBy = page.ModifiedByUserName,
            modifiedDate = page.ModifiedDate
        };
    }
}
