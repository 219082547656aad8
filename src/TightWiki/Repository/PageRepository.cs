/*
 * Keeps pages, their full revision history, their tags and their comments in SQLite through
 * Dapper. A page row holds the current revision, body included. Every save also writes a
 * PageRevision row and rebuilds the page's tags in one transaction, with a line diff summarised as
 * the change analysis. Saves to an existing page are checked against its revision number, so a
 * stale edit is refused instead of overwriting a newer one. Reads join Profile to get the editor's
 * or author's account name, which is null when no profile matches.
 */
using Dapper;
using DiffPlex;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Models;

namespace TightWiki.Repository
{
    /// <summary>
    /// Pages, their revisions and their tags.
    /// </summary>
    public class PageRepository
    {
        /// <summary>
        /// Shared column lists, so every query maps the same fields; they expect the table alias P
        /// or R and the joined Profile as M.
        /// </summary>
        private const string PageColumns = @"P.Id, P.Name, P.Navigation, P.Namespace, P.Description, P.Revision, P.IsLocked,
            P.CreatedByUserId, P.CreatedDate, P.ModifiedByUserId, P.ModifiedDate, M.AccountName AS ModifiedByUserName";

        private const string RevisionColumns = @"R.PageId, R.Revision, R.Name, R.Namespace, R.Description, R.Body, R.ChangeSummary,
            R.ChangeAnalysis, R.Source, R.ModifiedByUserId, R.ModifiedDate, M.AccountName AS ModifiedByUserName";

        private readonly ITwDatabaseManager _databaseManager;

        public PageRepository(ITwDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        /// <summary>
        /// The page at its current revision, with its body, or null.
        /// </summary>
        public async Task<TwPage?> GetPageByNavigation(string navigation)
        {
            using var connection = _databaseManager.CreateConnection();
            // Null when no page has the navigation; the body is the only column added to
            // PageColumns here.
            return await connection.QuerySingleOrDefaultAsync<TwPage>(
                $"SELECT {PageColumns}, P.Body FROM Page P LEFT JOIN Profile M ON M.UserId = P.ModifiedByUserId WHERE P.Navigation = @navigation",
                new { navigation });
        }

        /// <summary>
        /// The pages, without their bodies, that match every filter given: a text in the name,
        /// description or body, a namespace, a tag.
        /// </summary>
        public async Task<List<TwPage>> GetPages(string? search = null, string? nameSpace = null, string? tag = null)
        {
            using var connection = _databaseManager.CreateConnection();
            // Each filter is skipped when null. The search text matches anywhere in the name,
            // description or body through LIKE; the namespace matches case-insensitively, and the
            // tag matches exactly. Bodies are not selected.
            return (await connection.QueryAsync<TwPage>(
                $@"SELECT {PageColumns} FROM Page P LEFT JOIN Profile M ON M.UserId = P.ModifiedByUserId
                WHERE (@search IS NULL OR P.Name LIKE '%' || @search || '%' OR P.Description LIKE '%' || @search || '%' OR P.Body LIKE '%' || @search || '%')
                AND (@nameSpace IS NULL OR P.Namespace = @nameSpace COLLATE NOCASE)
                AND (@tag IS NULL OR EXISTS (SELECT 1 FROM PageTag T WHERE T.PageId = P.Id AND T.Tag = @tag))
                ORDER BY P.Name",
                new { search, nameSpace, tag })).ToList();
        }

        public async Task<TwPageRevision?> GetPageRevision(int pageId, int revision)
        {
            using var connection = _databaseManager.CreateConnection();
            // Null when the page has no such revision.
            return await connection.QuerySingleOrDefaultAsync<TwPageRevision>(
                $"SELECT {RevisionColumns} FROM PageRevision R LEFT JOIN Profile M ON M.UserId = R.ModifiedByUserId WHERE R.PageId = @pageId AND R.Revision = @revision",
                new { pageId, revision });
        }

        /// <summary>
        /// The page as it stood at a revision: the page itself at its current revision, null when
        /// it has no such revision.
        /// </summary>
        public async Task<TwPage?> GetPageAtRevision(TwPage page, int revision)
        {
            // The current revision needs no lookup.
            if (revision == page.Revision)
            {
                return page;
            }
            var pageRevision = await GetPageRevision(page.Id, revision);
            // Name, namespace, description and body come from the revision; Id, navigation and the
            // lock flag come from the current page. Navigation is therefore always the current
            // one, since revisions do not store it.
            return pageRevision == null ? null : new TwPage
            {
                Id = page.Id, Name = pageRevision.Name, Navigation = page.Navigation, Namespace = pageRevision.Namespace,
                Description = pageRevision.Description, Body = pageRevision.Body, Revision = pageRevision.Revision,
                IsLocked = page.IsLocked, ModifiedByUserName = pageRevision.ModifiedByUserName, ModifiedDate = pageRevision.ModifiedDate
            };
        }

        /// <summary>
        /// One page of a page's revisions, in the given order, which the caller picks from a fixed list.
        /// </summary>
        public async Task<List<TwPageRevision>> GetPageRevisions(int pageId, string orderBy, int pageNumber, int pageSize)
        {
            using var connection = _databaseManager.CreateConnection();
            // Pages count from 1, so page 2 with a size of 10 skips the first 10 revisions.
            return (await connection.QueryAsync<TwPageRevision>(
                $@"SELECT {RevisionColumns} FROM PageRevision R LEFT JOIN Profile M ON M.UserId = R.ModifiedByUserId
                WHERE R.PageId = @pageId ORDER BY {orderBy} LIMIT @pageSize OFFSET @offset",
                new { pageId, pageSize, offset = (pageNumber - 1) * pageSize })).ToList();
        }

        public async Task<int> GetPageRevisionCount(int pageId)
        {
            using var connection = _databaseManager.CreateConnection();
            return await connection.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM PageRevision WHERE PageId = @pageId", new { pageId });
        }

        /// <summary>
        /// Saves the page as a new revision and replaces its tags. A page whose Id is 0 is
        /// created; any other is saved on top of its Revision, and null is returned when the
        /// page has moved past that revision since.
        /// </summary>
        public async Task<TwPage?> SavePage(TwPage page, Guid userId, string? changeSummary, string source, IEnumerable<string> tags)
        {
            using var connection = _databaseManager.CreateConnection();
            // The page row, the revision row and the tags are written together or not at all.
            using var transaction = connection.BeginTransaction();
            var now = DateTime.UtcNow;
            // Stays empty for a new page, so the new body is compared against an empty one.
            var previousBody = string.Empty;

            if (page.Id == 0)
            {
                // last_insert_rowid in the same batch returns the new page's Id, which the
                // revision and tag rows below need.
                page.Id = await connection.ExecuteScalarAsync<int>(@"INSERT INTO Page (Name, Navigation, Namespace, Description, Body, Revision,
                    CreatedByUserId, CreatedDate, ModifiedByUserId, ModifiedDate)
                    VALUES (@Name, @Navigation, @Namespace, @Description, @Body, 1, @userId, @now, @userId, @now);
                    SELECT last_insert_rowid();",
                    new { page.Name, page.Navigation, page.Namespace, page.Description, page.Body, userId, now }, transaction);
                page.Revision = 1;
            }
            else
            {
                // The stored body before this save, read for the change analysis.
                previousBody = await connection.ExecuteScalarAsync<string>("SELECT Body FROM Page WHERE Id = @Id", new { page.Id }, transaction) ?? string.Empty;
                // The condition on Revision is an optimistic check. A page read at revision 4
                // updates only while it is still at 4, and the stored revision then becomes 5.
                var updated = await connection.ExecuteAsync(@"UPDATE Page SET Name = @Name, Navigation = @Navigation, Namespace = @Namespace,
                    Description = @Description, Body = @Body, Revision = Revision + 1, ModifiedByUserId = @userId, ModifiedDate = @now
                    WHERE Id = @Id AND Revision = @Revision",
                    new { page.Id, page.Name, page.Navigation, page.Namespace, page.Description, page.Body, page.Revision, userId, now }, transaction);
                // No row matched, because the page is gone or has moved past the revision.
                // Returning here leaves the transaction uncommitted, so nothing is written.
                if (updated == 0)
                {
                    return null;
                }
                // Mirrors the increment done in SQL, so the revision row below gets the same
                // number.
                page.Revision++;
            }

            // The old tags are deleted in the same batch, so the given tags become the page's
            // whole set.
            await connection.ExecuteAsync(@"INSERT INTO PageRevision (PageId, Revision, Name, Namespace, Description, Body,
                ChangeSummary, ChangeAnalysis, Source, ModifiedByUserId, ModifiedDate)
                VALUES (@Id, @Revision, @Name, @Namespace, @Description, @Body, @changeSummary, @changeAnalysis, @source, @userId, @now);
                DELETE FROM PageTag WHERE PageId = @Id;",
                new { page.Id, page.Revision, page.Name, page.Namespace, page.Description, page.Body,
                    changeSummary, changeAnalysis = ChangeAnalysis(previousBody, page.Body), source, userId, now }, transaction);
            // Dapper runs this once per tag, and not at all for an empty list; OR IGNORE skips,
            // instead of failing on, a row that breaks a table constraint.
            await connection.ExecuteAsync("INSERT OR IGNORE INTO PageTag (PageId, Tag) VALUES (@PageId, @Tag)",
                tags.Select(tag => new { PageId = page.Id, Tag = tag }), transaction);

            transaction.Commit();
            // Read back on a new connection after the commit, so the result carries the stored
            // dates and the editor's name.
            return await GetPageByNavigation(page.Navigation);
        }

        /// <summary>
        /// The lines added and removed between two bodies.
        /// </summary>
        private static string ChangeAnalysis(string previousBody, string body)
        {
            // Sums inserted and deleted lines over all diff blocks, so changing one line gives "+1
            // -1 lines"; whitespace changes count as changes.
            var diff = Differ.Instance.CreateLineDiffs(previousBody, body, false);
            return $"+{diff.DiffBlocks.Sum(block => block.InsertCountB)} -{diff.DiffBlocks.Sum(block => block.DeleteCountA)} lines";
        }

        /// <summary>
        /// The first pages, by name, whose name holds the text, for the lookups.
        /// </summary>
        public async Task<List<TwPage>> GetPagesByName(string? search, int count)
        {
            using var connection = _databaseManager.CreateConnection();
            // Only Id, Name, Navigation and Namespace are filled; at most count rows come back, in
            // name order.
            return (await connection.QueryAsync<TwPage>(
                "SELECT Id, Name, Navigation, Namespace FROM Page WHERE Name LIKE '%' || @search || '%' ORDER BY Name LIMIT @count",
                new { search = search ?? string.Empty, count })).ToList();
        }

        /// <summary>
        /// The first namespaces of pages that hold the text, for the lookups.
        /// </summary>
        public async Task<List<string>> GetNamespacesByName(string? search, int count)
        {
            using var connection = _databaseManager.CreateConnection();
            // Each namespace appears once, in name order, up to count.
            return (await connection.QueryAsync<string>(
                "SELECT DISTINCT Namespace FROM Page WHERE Namespace LIKE '%' || @search || '%' ORDER BY Namespace LIMIT @count",
                new { search = search ?? string.Empty, count })).ToList();
        }

        /// <summary>
        /// The comments of a page with their authors' names, newest first.
        /// </summary>
        public async Task<List<TwPageComment>> GetPageComments(int pageId)
        {
            using var connection = _databaseManager.CreateConnection();
            // Newest first, with the Id breaking ties between comments made at the same time; the
            // author fields are null when there is no profile.
            return (await connection.QueryAsync<TwPageComment>(
                @"SELECT C.Id, C.PageId, C.UserId, C.Body, C.CreatedDate, U.AccountName AS UserName, U.Navigation AS UserNavigation
                FROM PageComment C LEFT JOIN Profile U ON U.UserId = C.UserId
                WHERE C.PageId = @pageId ORDER BY C.CreatedDate DESC, C.Id DESC",
                new { pageId })).ToList();
        }

        public async Task<TwPageComment?> GetPageCommentById(int pageId, int id)
        {
            using var connection = _databaseManager.CreateConnection();
            // Matches on both page and id, so a comment is found only under its own page; author
            // names are not joined here.
            return await connection.QuerySingleOrDefaultAsync<TwPageComment>(
                "SELECT Id, PageId, UserId, Body, CreatedDate FROM PageComment WHERE PageId = @pageId AND Id = @id",
                new { pageId, id });
        }

        public async Task InsertPageComment(int pageId, Guid userId, string body)
        {
            using var connection = _databaseManager.CreateConnection();
            // Stamped with the current UTC time.
            await connection.ExecuteAsync("INSERT INTO PageComment (PageId, UserId, Body, CreatedDate) VALUES (@pageId, @userId, @body, @now)",
                new { pageId, userId, body, now = DateTime.UtcNow });
        }

        public async Task DeletePageComment(int id)
        {
            using var connection = _databaseManager.CreateConnection();
            // Deletes by id alone, whatever page the comment belongs to.
            await connection.ExecuteAsync("DELETE FROM PageComment WHERE Id = @id", new { id });
        }
    }
}
