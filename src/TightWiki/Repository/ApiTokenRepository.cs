/*
 * Stores API tokens only as hashes. CreateApiToken makes a token, saves its hash with the user and
 * name, and hands the plain token back once. Later, a presented token is hashed and looked up with
 * GetUserIdByApiTokenHash to find its user.
 */
using Dapper;
using TightWiki.Library.Security;
using TightWiki.Plugin.Interfaces;
using TightWiki.Repository.Models;

namespace TightWiki.Repository
{
    /// <summary>
    /// The users' API tokens, stored only as their hashes.
    /// </summary>
    public class ApiTokenRepository
    {
        private readonly ITwDatabaseManager _databaseManager;

        public ApiTokenRepository(ITwDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        /// <summary>
        /// Expects a hash made the same way as in CreateApiToken; gives null when no token matches.
        /// </summary>
        public async Task<Guid?> GetUserIdByApiTokenHash(string hash)
        {
            using var connection = _databaseManager.CreateConnection();
            return await connection.QuerySingleOrDefaultAsync<Guid?>("SELECT UserId FROM ApiToken WHERE TokenHash = @hash", new { hash });
        }

        public async Task<List<TwApiToken>> GetApiTokensByUserId(Guid userId)
        {
            using var connection = _databaseManager.CreateConnection();
            // Newest first, and the hash is not selected.
            return (await connection.QueryAsync<TwApiToken>(
                "SELECT Id, UserId, Name, CreatedDate FROM ApiToken WHERE UserId = @userId ORDER BY CreatedDate DESC", new { userId })).ToList();
        }

        /// <summary>
        /// Makes a token for the user and returns it; only its hash is kept.
        /// </summary>
        public async Task<string> CreateApiToken(Guid userId, string name)
        {
            var token = ApiTokenUtility.GenerateToken();
            using var connection = _databaseManager.CreateConnection();
            await connection.ExecuteAsync("INSERT INTO ApiToken (UserId, Name, TokenHash, CreatedDate) VALUES (@userId, @name, @hash, @now)",
                new { userId, name, hash = ApiTokenUtility.HashToken(token), now = DateTime.UtcNow });
            // Only the caller ever sees this text; the database holds no way to give it back.
            return token;
        }
    }
}
