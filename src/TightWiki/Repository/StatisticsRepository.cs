using Dapper;
using System.Globalization;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Models;
using TightWiki.Repository.Models;

namespace TightWiki.Repository
{
    /// <summary>
    /// The figures of the contribution report, counted from the page revisions.
    /// </summary>
    public class StatisticsRepository
    {
        /// <summary>
        /// Selected: the profiles of the selected users and of the members of the selected roles, or
        /// every profile when nothing is selected. Edits: their revisions from @from to @to (days,
        /// inclusive) in the namespace (null: any; "": none).
        /// </summary>
        private const string SelectionSql = @"WITH Selected AS (
                SELECT P.UserId FROM Profile P
                WHERE @everyone = 1 OR P.UserId IN @userIds
                    OR P.UserId IN (SELECT AR.UserId FROM AccountRole AR WHERE AR.RoleId IN @roleIds)
            ),
            Edits AS (
                SELECT R.PageId, R.Revision, R.ModifiedByUserId AS UserId, R.ModifiedDate, date(R.ModifiedDate) AS Day,
                    COALESCE(R.Namespace, '') AS Namespace
                FROM PageRevision R
                WHERE R.ModifiedByUserId IN (SELECT UserId FROM Selected)
                    AND date(R.ModifiedDate) BETWEEN @from AND @to
                    AND (@nameSpace IS NULL OR COALESCE(R.Namespace, '') = @nameSpace COLLATE NOCASE)
            )";

        private readonly ITwDatabaseManager _databaseManager;

        public StatisticsRepository(ITwDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        private static DynamicParameters Parameters(TwContributionReportFilter filter, DateTime from, DateTime to) => new(new
        {
            everyone = filter.RoleIds.Count == 0 && filter.UserIds.Count == 0 ? 1 : 0,
            userIds = filter.UserIds.Select(userId => userId.ToString()).ToList(),
            roleIds = filter.RoleIds,
            from = from.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            to = to.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            nameSpace = filter.Namespace
        });

        /// <summary>
        /// The summary figures, the ten most edited namespaces and the roles of the selected users.
        /// </summary>
        public async Task<TwContributionReport> GetContributionReport(TwContributionReportFilter filter)
        {
            using var connection = _databaseManager.CreateConnection();
            var parameters = Parameters(filter, filter.From, filter.To);

            var report = await connection.QuerySingleAsync<TwContributionReport>(
                $@"{SelectionSql} SELECT (SELECT COUNT(*) FROM Selected) AS UserCount, COUNT(DISTINCT UserId) AS ActiveUsers,
                COUNT(*) AS Edits, COALESCE(SUM(Revision = 1), 0) AS PagesCreated,
                COUNT(DISTINCT PageId) AS PagesContributedTo, COUNT(DISTINCT Day) AS ActiveDays FROM Edits", parameters);

            report.TopNamespaces = (await connection.QueryAsync<TwNamespaceEdits>(
                $@"{SelectionSql} SELECT Namespace, COUNT(*) AS Edits FROM Edits
                GROUP BY Namespace ORDER BY Edits DESC, Namespace LIMIT 10", parameters)).ToList();

            report.Roles = (await connection.QueryAsync<TwContributionReportRole>(
                $@"{SelectionSql} SELECT Ro.Name AS RoleName, COUNT(DISTINCT AR.UserId) AS Members,
                COUNT(DISTINCT E.UserId) AS ActiveMembers, COUNT(E.PageId) AS Edits,
                COALESCE(SUM(E.Revision = 1), 0) AS PagesCreated,
                COALESCE(COUNT(E.PageId) * 1.0 / NULLIF(COUNT(DISTINCT E.UserId), 0), 0.0) AS EditsPerActiveMember
                FROM Role Ro
                LEFT JOIN AccountRole AR ON AR.RoleId = Ro.Id AND AR.UserId IN (SELECT UserId FROM Selected)
                LEFT JOIN Edits E ON E.UserId = AR.UserId
                WHERE AR.UserId IS NOT NULL OR Ro.Id IN @roleIds
                GROUP BY Ro.Id, Ro.Name ORDER BY Ro.Name", parameters)).ToList();

            return report;
        }

        /// <summary>
        /// The edits of the selection per day from one day to another, for the days that have any.
        /// </summary>
        public async Task<List<TwContributionCount>> GetDailyEdits(TwContributionReportFilter filter, DateTime from, DateTime to)
        {
            using var connection = _databaseManager.CreateConnection();
            return (await connection.QueryAsync<TwContributionCount>(
                $"{SelectionSql} SELECT Day AS Date, COUNT(*) AS Count FROM Edits GROUP BY Day ORDER BY Day",
                Parameters(filter, from, to))).ToList();
        }

        /// <summary>
        /// The selected users who edited in the period, with their figures: one page of them, in
        /// the given order, which the caller picks from a fixed list.
        /// </summary>
        public async Task<List<TwContributionReportUser>> GetContributionReportUsers(TwContributionReportFilter filter, string orderBy, int pageNumber, int pageSize)
        {
            using var connection = _databaseManager.CreateConnection();
            var parameters = Parameters(filter, filter.From, filter.To);
            parameters.Add("pageSize", pageSize);
            parameters.Add("offset", (pageNumber - 1) * pageSize);
            return (await connection.QueryAsync<TwContributionReportUser>(
                $@"{SelectionSql} SELECT * FROM (SELECT P.UserId, P.Navigation, P.AccountName, COUNT(*) AS Edits,
                    SUM(E.Revision = 1) AS PagesCreated, COUNT(DISTINCT E.Day) AS ActiveDays, MAX(E.ModifiedDate) AS LastEditDate
                    FROM Edits E INNER JOIN Profile P ON P.UserId = E.UserId GROUP BY P.UserId)
                ORDER BY {orderBy}, AccountName LIMIT @pageSize OFFSET @offset", parameters)).ToList();
        }

        /// <summary>
        /// The namespaces that revisions were saved in, "" for the pages without one.
        /// </summary>
        public async Task<List<string>> GetNamespaces()
        {
            using var connection = _databaseManager.CreateConnection();
            return (await connection.QueryAsync<string>(
                "SELECT DISTINCT COALESCE(Namespace, '') FROM PageRevision ORDER BY 1 COLLATE NOCASE")).ToList();
        }

        public async Task<List<TwRole>> GetRolesByIds(List<int> roleIds)
        {
            using var connection = _databaseManager.CreateConnection();
            return (await connection.QueryAsync<TwRole>(
                "SELECT Id, Name, Description, IsBuiltIn FROM Role WHERE Id IN @roleIds ORDER BY Name", new { roleIds })).ToList();
        }

        public async Task<List<TwAccountProfile>> GetProfilesByIds(List<Guid> userIds)
        {
            using var connection = _databaseManager.CreateConnection();
            return (await connection.QueryAsync<TwAccountProfile>(
                $@"SELECT {UsersRepository.ProfileColumns} FROM Profile P LEFT JOIN AspNetUsers U ON U.Id = P.UserId
                WHERE P.UserId IN @userIds ORDER BY P.AccountName", new { userIds = userIds.Select(userId => userId.ToString()).ToList() })).ToList();
        }
    }
}
