using Dapper;
using Microsoft.Data.Sqlite;
using System.Data;
using TightWiki.Plugin.Interfaces;

namespace TightWiki.Repository
{
    /// <summary>
    /// The wiki's SQLite database: opens connections and, at start, creates the tables and
    /// writes the built-in data into a new database.
    /// </summary>
    public class DatabaseManager : ITwDatabaseManager
    {
        private readonly string _connectionString;

        public DatabaseManager(string connectionString)
        {
            _connectionString = connectionString;
        }

        public SqliteConnection CreateConnection()
        {
            var connection = new SqliteConnection(_connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Runs the schema, and the seed when the database has not had it yet.
        /// </summary>
        public void Initialize()
        {
            // User ids are stored as text, the way the sign-in accounts store them.
            SqlMapper.RemoveTypeMap(typeof(Guid));
            SqlMapper.RemoveTypeMap(typeof(Guid?));
            SqlMapper.AddTypeHandler(new GuidTypeHandler());

            using var connection = CreateConnection();
            connection.Execute(ReadScript("Schema.sql"));
            if (connection.ExecuteScalar<long>("PRAGMA user_version") == 0)
            {
                connection.Execute(ReadScript("Seed.sql"));
            }
        }

        private static string ReadScript(string name)
        {
            using var stream = typeof(DatabaseManager).Assembly.GetManifestResourceStream($"TightWiki.Repository.{name}")
                ?? throw new InvalidOperationException($"The script {name} is not embedded.");
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        private class GuidTypeHandler : SqlMapper.TypeHandler<Guid>
        {
            public override Guid Parse(object value) => Guid.Parse((string)value);

            public override void SetValue(IDbDataParameter parameter, Guid value)
            {
                parameter.DbType = DbType.String;
                parameter.Value = value.ToString();
            }
        }
    }
}
