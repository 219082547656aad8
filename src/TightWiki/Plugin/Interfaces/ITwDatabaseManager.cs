using Microsoft.Data.Sqlite;

namespace TightWiki.Plugin.Interfaces
{
    /// <summary>
    /// Opens connections to the wiki's database.
    /// </summary>
    public interface ITwDatabaseManager
    {
        SqliteConnection CreateConnection();
    }
}
