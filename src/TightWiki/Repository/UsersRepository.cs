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

        /// <summary>
        /// The account that the pages, revisions and comments of deleted accounts are attributed to.
        /// </summary>
        public static readonly Guid DeletedUserId = new("00000000-0000-0000-0000-000000000001");

        /// <summary>
        /// Saves the editable fields of a profile; the navigation follows the account name and is
        /// made unique by a number when another profile has it.
        /// </summary>
        public async Task UpdateProfile(TwAccountProfile profile)
        {
            using var connection = _databaseManager.CreateConnection();
            var navigation = Utility.CleanNavigation(profile.AccountName);
            for (int suffix = 2; await connection.ExecuteScalarAsync<long>(
                "SELECT COUNT(*) FROM Profile WHERE Navigation = @navigation AND UserId <> @UserId", new { navigation, profile.UserId }) > 0; suffix++)
            {
                navigation = Utility.CleanNavigation($"{profile.AccountName}_{suffix}");
            }

            await connection.ExecuteAsync(@"UPDATE Profile SET AccountName = @AccountName, Navigation = @navigation, FirstName = @FirstName,
                LastName = @LastName, Country = @Country, Language = @Language, TimeZone = @TimeZone, Biography = @Biography,
                ModifiedDate = @now WHERE UserId = @UserId",
                new { profile.AccountName, navigation, profile.FirstName, profile.LastName, profile.Country, profile.Language,
                    profile.TimeZone, profile.Biography, now = DateTime.UtcNow, profile.UserId });
        }

        public async Task UpdateProfileAvatar(Guid userId, byte[] avatar, string contentType)
        {
            using var connection = _databaseManager.CreateConnection();
            await connection.ExecuteAsync("UPDATE Profile SET Avatar = @avatar, AvatarContentType = @contentType WHERE UserId = @userId",
                new { avatar, contentType, userId });
        }

        /// <summary>
        /// The avatar image of a profile and its content type, or nulls when there is none.
        /// </summary>
        public async Task<(byte[]? Avatar, string? ContentType)> GetProfileAvatarByNavigation(string navigation)
        {
            using var connection = _databaseManager.CreateConnection();
            return await connection.QuerySingleOrDefaultAsync<(byte[]?, string?)>(
                "SELECT Avatar, AvatarContentType FROM Profile WHERE Navigation = @navigation AND Avatar IS NOT NULL", new { navigation });
        }

        /// <summary>
        /// Deletes a profile with its tokens, memberships and rules, and gives its pages, revisions
        /// and comments to the deleted-user account, which is made when first needed.
        /// </summary>
        public async Task DeleteProfile(Guid userId)
        {
            using var connection = _databaseManager.CreateConnection();
            using var transaction = connection.BeginTransaction();
            var now = DateTime.UtcNow;
            await connection.ExecuteAsync(@"INSERT OR IGNORE INTO Profile (UserId, AccountName, Navigation, CreatedDate, ModifiedDate)
                VALUES (@standIn, 'Deleted User', 'deleted_user', @now, @now);
                UPDATE Page SET CreatedByUserId = @standIn WHERE CreatedByUserId = @userId;
                UPDATE Page SET ModifiedByUserId = @standIn WHERE ModifiedByUserId = @userId;
                UPDATE PageRevision SET ModifiedByUserId = @standIn WHERE ModifiedByUserId = @userId;
                UPDATE PageComment SET UserId = @standIn WHERE UserId = @userId;
                DELETE FROM ApiToken WHERE UserId = @userId;
                DELETE FROM AccountRole WHERE UserId = @userId;
                DELETE FROM AccountPermission WHERE UserId = @userId;
                DELETE FROM Profile WHERE UserId = @userId;",
                new { standIn = DeletedUserId, userId, now }, transaction);
            transaction.Commit();
        }
    }
}
