using Dapper;
using TightWiki.Library;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Interfaces.Repository;
using TightWiki.Plugin.Models;

namespace TightWiki.Repository
{
    /// <summary>
    /// The wiki profiles of the sign-in accounts.
    /// </summary>
    public class UsersRepository : ITwUsersRepository
    {
        /// <summary>
        /// The columns of a profile, with the e-mail data of its sign-in account (alias U).
        /// </summary>
        public const string ProfileColumns = @"P.UserId, P.AccountName, P.Navigation, P.FirstName, P.LastName, P.Country,
            P.Language, P.TimeZone, P.Biography, P.CreatedDate, P.ModifiedDate,
            U.Email AS EmailAddress, COALESCE(U.EmailConfirmed, 0) AS EmailConfirmed";

        private readonly ITwDatabaseManager _databaseManager;

        public UsersRepository(ITwDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        public async Task<TwAccountProfile?> GetBasicProfileByUserId(Guid userId)
        {
            using var connection = _databaseManager.CreateConnection();
            return await connection.QuerySingleOrDefaultAsync<TwAccountProfile>(
                $"SELECT {ProfileColumns} FROM Profile P LEFT JOIN AspNetUsers U ON U.Id = P.UserId WHERE P.UserId = @UserId",
                new { UserId = userId });
        }

        /// <summary>
        /// Makes the profile of a sign-in account and makes it a member of the given role. The
        /// navigation is made unique by a number when another profile has it.
        /// </summary>
        public async Task<TwAccountProfile> CreateProfile(Guid userId, string accountName, string roleName)
        {
            using var connection = _databaseManager.CreateConnection();
            var navigation = Utility.CleanNavigation(accountName);
            for (int suffix = 2; await connection.ExecuteScalarAsync<long>(
                "SELECT COUNT(*) FROM Profile WHERE Navigation = @navigation", new { navigation }) > 0; suffix++)
            {
                navigation = Utility.CleanNavigation($"{accountName}_{suffix}");
            }

            var now = DateTime.UtcNow;
            await connection.ExecuteAsync(@"INSERT INTO Profile (UserId, AccountName, Navigation, CreatedDate, ModifiedDate)
                VALUES (@userId, @accountName, @navigation, @now, @now);
                INSERT OR IGNORE INTO AccountRole (UserId, RoleId) SELECT @userId, Id FROM Role WHERE Name = @roleName;",
                new { userId, accountName, navigation, now, roleName });

            return (await GetBasicProfileByUserId(userId))!;
        }

        /// <summary>
        /// One page of the accounts whose names or e-mail hold the text (all when null), in the
        /// given order, with the number of pages.
        /// </summary>
        public async Task<(List<TwAccountProfile> Accounts, int PageCount)> GetAccounts(string? search, string orderBy, int pageNumber, int pageSize)
        {
            const string from = @"FROM Profile P LEFT JOIN AspNetUsers U ON U.Id = P.UserId
                WHERE @search IS NULL OR P.AccountName LIKE '%' || @search || '%' OR P.FirstName LIKE '%' || @search || '%'
                OR P.LastName LIKE '%' || @search || '%' OR U.Email LIKE '%' || @search || '%'";
            using var connection = _databaseManager.CreateConnection();
            var accounts = await connection.QueryAsync<TwAccountProfile>(
                $"SELECT {ProfileColumns} {from} ORDER BY {orderBy} LIMIT @pageSize OFFSET @offset",
                new { search, pageSize, offset = (pageNumber - 1) * pageSize });
            var count = await connection.ExecuteScalarAsync<int>($"SELECT COUNT(*) {from}", new { search });
            return (accounts.ToList(), (count + pageSize - 1) / pageSize);
        }

        public async Task<TwAccountProfile?> GetAccountByNavigation(string navigation)
        {
            using var connection = _databaseManager.CreateConnection();
            return await connection.QuerySingleOrDefaultAsync<TwAccountProfile>(
                $"SELECT {ProfileColumns} FROM Profile P LEFT JOIN AspNetUsers U ON U.Id = P.UserId WHERE P.Navigation = @navigation",
                new { navigation });
        }
    }
}
