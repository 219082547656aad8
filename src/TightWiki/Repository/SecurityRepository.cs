using Dapper;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Models;

namespace TightWiki.Repository
{
    /// <summary>
    /// Roles, memberships and the permission rules of roles and accounts.
    /// </summary>
    public class SecurityRepository
    {
        /// <summary>
        /// The columns of a rule, from a rule table aliased R.
        /// </summary>
        public const string RuleColumns = @"R.Id, D.Name AS PermissionDisposition, P.Name AS Permission, R.Namespace, R.PageId,
            COALESCE(R.Namespace, Pg.Name, R.PageId, '') AS ResourceName";

        /// <summary>
        /// The joins that the rule columns read.
        /// </summary>
        public const string RuleJoins = @"INNER JOIN Permission P ON P.Id = R.PermissionId
            INNER JOIN PermissionDisposition D ON D.Id = R.PermissionDispositionId
            LEFT JOIN Page Pg ON CAST(Pg.Id AS TEXT) = R.PageId";

        private readonly ITwDatabaseManager _databaseManager;

        public SecurityRepository(ITwDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        /// <summary>
        /// The roles of an account, or the Anonymous role for a visitor (null).
        /// </summary>
        public async Task<List<TwRole>> GetRolesOfUser(Guid? userId)
        {
            using var connection = _databaseManager.CreateConnection();
            return (await connection.QueryAsync<TwRole>(userId == null
                ? "SELECT Id, Name, Description, IsBuiltIn FROM Role WHERE Name = 'Anonymous'"
                : @"SELECT R.Id, R.Name, R.Description, R.IsBuiltIn FROM Role R
                    INNER JOIN AccountRole AR ON AR.RoleId = R.Id WHERE AR.UserId = @userId ORDER BY R.Name",
                new { userId })).ToList();
        }

        /// <summary>
        /// The rules of the given roles and of the account itself.
        /// </summary>
        public async Task<List<TwAssignedPermission>> GetRulesOfUser(Guid? userId, IEnumerable<int> roleIds)
        {
            using var connection = _databaseManager.CreateConnection();
            return (await connection.QueryAsync<TwAssignedPermission>(
                $@"SELECT {RuleColumns} FROM RolePermission R {RuleJoins} WHERE R.RoleId IN @roleIds
                UNION ALL
                SELECT {RuleColumns} FROM AccountPermission R {RuleJoins} WHERE R.UserId = @userId",
                new { userId, roleIds })).ToList();
        }
    }
}
