/*
 * Checks and performs page creation and update, and reports the first failed check as an Error on
 * PageSaveResult instead of throwing. Both paths validate the input and the session's permissions,
 * then share Save. Save writes the revision under the session profile's user id with this
 * service's source and the tags extracted from the body. A signed-in profile must be on the
 * session before either method saves.
 */
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Models;
using TightWiki.Repository;

namespace TightWiki.Library.Api
{
    /// <summary>
    /// The page saves of the REST API and the MCP tools, made as the session's authenticated
    /// user. Each revision written keeps the source it came through ("API", "MCP").
    /// </summary>
    public class ApiWriteService
    {
        private readonly TwSessionState _sessionState;
        private readonly ITwEngine _engine;
        private readonly string _source;
        private readonly PageRepository _pageRepository;

        public ApiWriteService(TwSessionState sessionState, ITwEngine engine, ITwSharedLocalizationText localizer, string source)
        {
            _sessionState = sessionState;
            _engine = engine;
            _source = source;
            // The repository is built once per service, over the session's database manager.
            _pageRepository = new PageRepository(sessionState.DatabaseManager);
        }

        public async Task<PageSaveResult> CreatePage(string name, string? body, string? description, string? changeSummary)
        {
            // The name is trimmed before any check, so surrounding spaces neither fail a check nor
            // reach the stored name.
            name = name.Trim();
            if (string.IsNullOrWhiteSpace(changeSummary))
            {
                return new PageSaveResult { Error = PageSaveError.NoChangeSummary };
            }
            if (name.IndexOfAny(Utility.UnsafePageNameCharacters) >= 0)
            {
                return new PageSaveResult { Error = PageSaveError.ReservedName };
            }
            // "A::B" splits into two parts and passes, while "A::B::C" gives three and is refused.
            if (name.Split("::").Length > 2)
            {
                return new PageSaveResult { Error = PageSaveError.NameHasTooManyDouble };
            }

            var page = new TwPage
            {
                Name = name,
                Navigation = Utility.CleanNavigation(name),
                Namespace = Utility.NamespaceOf(name),
                Description = description,
                Body = body ?? string.Empty
            };
            // Permission is checked against the namespace taken from the name, with no page id
            // because the page does not exist yet.
            if (!_sessionState.HoldsPermission(TwPermission.CreatePage, page.Namespace, null))
            {
                return new PageSaveResult { Error = PageSaveError.CreatePagePermissionRequired };
            }
            // Existence is checked after permission, so a caller without permission gets the
            // permission error even for a name already in use.
            if (await _pageRepository.GetPageByNavigation(page.Navigation) != null)
            {
                return new PageSaveResult { Error = PageSaveError.PageAlreadyExists };
            }

            return new PageSaveResult { Page = await Save(page, changeSummary) };
        }

        /// <summary>
        /// Saves a new body on top of the base revision; null when there is no such page.
        /// </summary>
        public async Task<PageSaveResult?> UpdatePage(string navigation, int baseRevision, string body, string? description, string? changeSummary)
        {
            // The checks run in a fixed order: existence, change summary, edit permission, lock,
            // then base revision. The caller sees the first one that fails.
            var page = await _pageRepository.GetPageByNavigation(Utility.CleanNavigation(navigation));
            if (page == null)
            {
                return null;
            }
            if (string.IsNullOrWhiteSpace(changeSummary))
            {
                return new PageSaveResult { Error = PageSaveError.NoChangeSummary };
            }
            if (!_sessionState.HoldsPermission(TwPermission.EditPage, page.Namespace, page.Id))
            {
                return new PageSaveResult { Error = PageSaveError.EditPagePermissionRequired };
            }
            if (page.IsLocked && !_sessionState.HoldsPermission(TwPermission.Moderate, page.Namespace, page.Id))
            {
                return new PageSaveResult { Error = PageSaveError.PageIsLocked };
            }
            // The caller must name the revision it edited. On a mismatch the current page is
            // returned alongside the error so the caller can see the newer revision.
            if (page.Revision != baseRevision)
            {
                return new PageSaveResult { Error = PageSaveError.ConcurrentModification, Page = page };
            }

            page.Body = body;
            // A null description keeps the stored one.
            page.Description = description ?? page.Description;
            var saved = await Save(page, changeSummary);

            // Another save may have come in between the read and this one.
            return saved != null
                ? new PageSaveResult { Page = saved }
                : new PageSaveResult { Error = PageSaveError.ConcurrentModification, Page = await _pageRepository.GetPageByNavigation(page.Navigation) };
        }

        private Task<TwPage?> Save(TwPage page, string changeSummary)
            => _pageRepository.SavePage(page, _sessionState.Profile!.UserId, changeSummary, _source, _engine.ExtractTags(page.Body));
    }
}
