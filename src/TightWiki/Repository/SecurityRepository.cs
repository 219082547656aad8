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

        public async Task<TwRole?> GetRoleByName(string name)
        {
            using var connection = _databaseManager.CreateConnection();
            return await connection.QuerySingleOrDefaultAsync<TwRole>(
                "SELECT Id, Name, Description, IsBuiltIn FROM Role WHERE Name = @name", new { name });
        }

        /// <summary>
        /// The roles whose name holds the text, for the lookups.
        /// </summary>
        public async Task<List<TwRole>> GetRoles(string? search)
        {
            using var connection = _databaseManager.CreateConnection();
            return (await connection.QueryAsync<TwRole>(
                "SELECT Id, Name, Description, IsBuiltIn FROM Role WHERE Name LIKE '%' || @search || '%' ORDER BY Name",
                new { search = search ?? string.Empty })).ToList();
        }

        public async Task<List<TwLookupItem>> GetPermissions()
        {
            using var connection = _databaseManager.CreateConnection();
            return (await connection.QueryAsync<TwLookupItem>("SELECT Id, Name FROM Permission ORDER BY Id")).ToList();
        }

        public async Task<List<TwLookupItem>> GetPermissionDispositions()
        {
            using var connection = _databaseManager.CreateConnection();
            return (await connection.QueryAsync<TwLookupItem>("SELECT Id, Name FROM PermissionDisposition ORDER BY Id")).ToList();
        }

        /// <summary>
        /// One page of the rules of a role (its id) or of an account (its user id as text), in the
        /// given order, with the number of pages.
        /// </summary>
        public async Task<(List<TwAssignedPermission> Rules, int PageCount)> GetRules(bool ofRole, object ownerId,
            string orderBy, int pageNumber, int pageSize)
        {
            var (table, owner) = ofRole ? ("RolePermission", "RoleId") : ("AccountPermission", "UserId");
            using var connection = _databaseManager.CreateConnection();
            var rules = await connection.QueryAsync<TwAssignedPermission>(
                $@"SELECT {RuleColumns} FROM {table} R {RuleJoins} WHERE R.{owner} = @ownerId
                ORDER BY {orderBy} LIMIT @pageSize OFFSET @offset",
                new { ownerId, pageSize, offset = (pageNumber - 1) * pageSize });
            var count = await connection.ExecuteScalarAsync<int>($"SELECT COUNT(*) FROM {table} WHERE {owner} = @ownerId", new { ownerId });
            return (rules.ToList(), (count + pageSize - 1) / pageSize);
        }

        /// <summary>
        /// Adds a rule to a role or an account, unless it has the same one; returns the new rule,
        /// or null when it was already there.
        /// </summary>
        public async Task<TwAssignedPermission?> AddRule(bool ofRole, object ownerId, int permissionId,
            int permissionDispositionId, string? nameSpace, string? pageId)
        {
            var (table, owner) = ofRole ? ("RolePermission", "RoleId") : ("AccountPermission", "UserId");
            var values = new { ownerId, permissionId, permissionDispositionId, nameSpace, pageId };
            using var connection = _databaseManager.CreateConnection();
            if (await connection.ExecuteScalarAsync<long>($@"SELECT COUNT(*) FROM {table} WHERE {owner} = @ownerId
                AND PermissionId = @permissionId AND PermissionDispositionId = @permissionDispositionId
                AND Namespace IS @nameSpace AND PageId IS @pageId", values) > 0)
            {
                return null;
            }
            var id = await connection.ExecuteScalarAsync<int>($@"INSERT INTO {table} ({owner}, PermissionId, PermissionDispositionId, Namespace, PageId)
                VALUES (@ownerId, @permissionId, @permissionDispositionId, @nameSpace, @pageId); SELECT last_insert_rowid();", values);
            return await connection.QuerySingleAsync<TwAssignedPermission>(
                $"SELECT {RuleColumns} FROM {table} R {RuleJoins} WHERE R.Id = @id", new { id });
        }

        public async Task RemoveRule(bool ofRole, int id)
        {
            using var connection = _databaseManager.CreateConnection();
            await connection.ExecuteAsync(ofRole ? "DELETE FROM RolePermission WHERE Id = @id" : "DELETE FROM AccountPermission WHERE Id = @id", new { id });
        }

        /// <summary>
        /// One page of the members of a role, in the given order, with the number of pages.
        /// </summary>
        public async Task<(List<TwAccountProfile> Members, int PageCount)> GetRoleMembers(int roleId, string orderBy, int pageNumber, int pageSize)
        {
            using var connection = _databaseManager.CreateConnection();
            var members = await connection.QueryAsync<TwAccountProfile>(
                $@"SELECT {UsersRepository.ProfileColumns} FROM AccountRole AR INNER JOIN Profile P ON P.UserId = AR.UserId
                LEFT JOIN AspNetUsers U ON U.Id = P.UserId WHERE AR.RoleId = @roleId
                ORDER BY {orderBy} LIMIT @pageSize OFFSET @offset",
                new { roleId, pageSize, offset = (pageNumber - 1) * pageSize });
            var count = await connection.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM AccountRole WHERE RoleId = @roleId", new { roleId });
            return (members.ToList(), (count + pageSize - 1) / pageSize);
        }

        /// <summary>
        /// One page of the roles of an account, in the given order, with the number of pages.
        /// </summary>
        public async Task<(List<TwRoleMembership> Memberships, int PageCount)> GetMemberships(Guid userId, string orderBy, int pageNumber, int pageSize)
        {
            using var connection = _databaseManager.CreateConnection();
            var memberships = await connection.QueryAsync<TwRoleMembership>(
                $@"SELECT R.Id AS RoleId, R.Name, AR.UserId FROM AccountRole AR INNER JOIN Role R ON R.Id = AR.RoleId
                WHERE AR.UserId = @userId ORDER BY {orderBy} LIMIT @pageSize OFFSET @offset",
                new { userId, pageSize, offset = (pageNumber - 1) * pageSize });
            var count = await connection.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM AccountRole WHERE UserId = @userId", new { userId });
            return (memberships.ToList(), (count + pageSize - 1) / pageSize);
        }

        /// <summary>
        /// Makes the account a member of the role; false when it already was one.
        /// </summary>
        public async Task<bool> AddRoleMember(int roleId, Guid userId)
        {
            using var connection = _databaseManager.CreateConnection();
            return await connection.ExecuteAsync("INSERT OR IGNORE INTO AccountRole (UserId, RoleId) VALUES (@userId, @roleId)", new { userId, roleId }) > 0;
        }

        public async Task RemoveRoleMember(int roleId, Guid userId)
        {
            using var connection = _databaseManager.CreateConnection();
            await connection.ExecuteAsync("DELETE FROM AccountRole WHERE RoleId = @roleId AND UserId = @userId", new { roleId, userId });
        }

        /// <summary>
        /// Deletes a role that is not built in, with its rules and memberships.
        /// </summary>
        public async Task DeleteRole(int id)
        {
            using var connection = _databaseManager.CreateConnection();
            await connection.ExecuteAsync(@"DELETE FROM RolePermission WHERE RoleId IN (SELECT Id FROM Role WHERE Id = @id AND IsBuiltIn = 0);
                DELETE FROM AccountRole WHERE RoleId IN (SELECT Id FROM Role WHERE Id = @id AND IsBuiltIn = 0);
                DELETE FROM Role WHERE Id = @id AND IsBuiltIn = 0;", new { id });
        }
    }
}
