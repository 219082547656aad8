/*
 * Computes contributor rankings and wiki-wide statistics directly from PageRevision and Profile.
 * GetLeaderboard and GetLeaderboardCount use the same join, so the count matches the rows that
 * paging walks through. GetTrends runs one query for the totals, then one grouped query per series
 * on the same connection. It fills every month or day of each range, so periods without activity
 * appear as zero.
 */
using Dapper;
using System.Globalization;
using TightWiki.Plugin.Interfaces;
using TightWiki.Repository.Models;

namespace TightWiki.Repository
{
    /// <summary>
    /// The contributors ranked by their page revisions, and the wiki's trends.
    /// </summary>
    public class LeaderboardRepository
    {
        private readonly ITwDatabaseManager _databaseManager;

        public LeaderboardRepository(ITwDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        /// <summary>
        /// One page of the contributors, in the given order, which the caller picks from a fixed list.
        /// </summary>
        public async Task<List<TwContributionLeaderboardEntry>> GetLeaderboard(string orderBy, int pageNumber, int pageSize)
        {
            using var connection = _databaseManager.CreateConnection();
            // Only revisions whose editor has a profile count. PagesCreated counts revisions
            // numbered 1, and RecentEdits counts those of the last 30 days. Ties in the chosen
            // order fall back to the account name. Page 2 with a size of 25 skips 25 rows.
            return (await connection.QueryAsync<TwContributionLeaderboardEntry>(
                $@"SELECT P.UserId, P.Navigation, P.AccountName, COUNT(*) AS TotalRevisions,
                    SUM(CASE WHEN R.Revision = 1 THEN 1 ELSE 0 END) AS PagesCreated,
                    SUM(CASE WHEN R.ModifiedDate >= @since THEN 1 ELSE 0 END) AS RecentEdits
                FROM PageRevision R INNER JOIN Profile P ON P.UserId = R.ModifiedByUserId
                GROUP BY P.UserId, P.Navigation, P.AccountName
                ORDER BY {orderBy}, P.AccountName LIMIT @pageSize OFFSET @offset",
                new { since = DateTime.UtcNow.AddDays(-30), pageSize, offset = (pageNumber - 1) * pageSize })).ToList();
        }

        public async Task<int> GetLeaderboardCount()
        {
            using var connection = _databaseManager.CreateConnection();
            // Counts distinct editors over the same join as GetLeaderboard.
            return await connection.ExecuteScalarAsync<int>(
                "SELECT COUNT(DISTINCT R.ModifiedByUserId) FROM PageRevision R INNER JOIN Profile P ON P.UserId = R.ModifiedByUserId");
        }

        /// <summary>
        /// The totals, four series of the last 24 months (edits, new pages, registrations,
        /// contributors), the edits of each day of the last 12 months and the most edited
        /// namespaces of the last 12 months. Months and days are those of UTC.
        /// </summary>
        public async Task<TwWikiTrends> GetTrends()
        {
            var today = DateTime.UtcNow.Date;
            // Going back 23 months from the first day of the current month gives 24 months, the
            // current one included.
            var firstMonth = new DateTime(today.Year, today.Month, 1).AddMonths(-23);
            // One year back plus one day, so the daily range ends today and spans 365 days, or 366
            // when it crosses a leap day.
            var firstDay = today.AddYears(-1).AddDays(1);
            // since is 30 days back from now and is used for active contributors. The profile with
            // UsersRepository.DeletedUserId is left out of registration counts.
            var parameters = new { firstMonth, firstDay, since = DateTime.UtcNow.AddDays(-30), standIn = UsersRepository.DeletedUserId };

            using var connection = _databaseManager.CreateConnection();
            var trends = await connection.QuerySingleAsync<TwWikiTrends>(@"SELECT
                (SELECT COUNT(*) FROM PageRevision) AS TotalEdits,
                (SELECT COUNT(*) FROM Page) AS TotalPages,
                (SELECT COUNT(*) FROM Profile WHERE UserId <> @standIn) AS RegisteredUsers,
                (SELECT COUNT(DISTINCT ModifiedByUserId) FROM PageRevision WHERE ModifiedDate >= @since) AS ActiveContributors",
                parameters);

            // Each row is a key and a count, mapped by position into a dictionary.
            async Task<Dictionary<string, int>> Counts(string sql)
                => (await connection.QueryAsync<(string Key, int Count)>(sql, parameters)).ToDictionary(row => row.Key, row => row.Count);

            // Builds all 24 months and looks each one up by its "yyyy-MM" key; a month with no row
            // gets 0.
            List<TwContributionCount> Months(Dictionary<string, int> counts)
                => Enumerable.Range(0, 24).Select(i => firstMonth.AddMonths(i))
                    .Select(date => new TwContributionCount { Date = date, Count = counts.GetValueOrDefault(date.ToString("yyyy-MM", CultureInfo.InvariantCulture)) }).ToList();

            // The keys are the first 7 characters of the stored date text, which must begin with
            // year and month to match the generated keys.
            trends.MonthlyEdits = Months(await Counts(
                "SELECT substr(ModifiedDate, 1, 7), COUNT(*) FROM PageRevision WHERE ModifiedDate >= @firstMonth GROUP BY 1"));
            trends.MonthlyPages = Months(await Counts(
                "SELECT substr(ModifiedDate, 1, 7), COUNT(*) FROM PageRevision WHERE Revision = 1 AND ModifiedDate >= @firstMonth GROUP BY 1"));
            trends.MonthlyRegistrations = Months(await Counts(
                "SELECT substr(CreatedDate, 1, 7), COUNT(*) FROM Profile WHERE UserId <> @standIn AND CreatedDate >= @firstMonth GROUP BY 1"));
            trends.MonthlyContributors = Months(await Counts(
                "SELECT substr(ModifiedDate, 1, 7), COUNT(DISTINCT ModifiedByUserId) FROM PageRevision WHERE ModifiedDate >= @firstMonth GROUP BY 1"));

            // The same scheme by day, with 10-character "yyyy-MM-dd" keys.
            var daily = await Counts("SELECT substr(ModifiedDate, 1, 10), COUNT(*) FROM PageRevision WHERE ModifiedDate >= @firstDay GROUP BY 1");
            trends.DailyEdits = Enumerable.Range(0, (today - firstDay).Days + 1).Select(i => firstDay.AddDays(i))
                .Select(date => new TwContributionCount { Date = date, Count = daily.GetValueOrDefault(date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)) }).ToList();

            // The 10 namespaces with the most edits over the daily range, with ties broken by
            // name; pages without a namespace form one group.
            trends.TopNamespaces = (await connection.QueryAsync<TwNamespaceEdits>(
                @"SELECT Namespace, COUNT(*) AS Edits FROM PageRevision WHERE ModifiedDate >= @firstDay
                GROUP BY Namespace ORDER BY Edits DESC, Namespace LIMIT 10", parameters)).ToList();
            return trends;
        }
    }
}
