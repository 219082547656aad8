/*
 * Reads and writes the EventLog table that database logging fills. WriteLogEntry adds a row
 * synchronously, and PurgeEventLog empties the table. GetLogEntries and GetLogEntryCount apply the
 * same severity filter, so page counts agree with the rows returned. Every call opens and disposes
 * its own connection.
 */
using Dapper;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Models;

namespace TightWiki.Repository
{
    /// <summary>
    /// The entries of the event log, which the program's logging writes.
    /// </summary>
    public class EventLogRepository
    {
        /// <summary>
        /// Shared by both reads so that each maps the same columns onto TwLogEntry.
        /// </summary>
        private const string EntryColumns = "Id, Severity, Text, ExceptionText, StackTrace, CreatedDate";

        private readonly ITwDatabaseManager _databaseManager;

        public EventLogRepository(ITwDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        /// <summary>
        /// Writes one entry. Synchronous, since a logger's Log is.
        /// </summary>
        public void WriteLogEntry(string severity, string text, string? exceptionText, string? stackTrace)
        {
            using var connection = _databaseManager.CreateConnection();
            // Times are stored in UTC.
            connection.Execute(@"INSERT INTO EventLog (Severity, Text, ExceptionText, StackTrace, CreatedDate)
                VALUES (@severity, @text, @exceptionText, @stackTrace, @now)",
                new { severity, text, exceptionText, stackTrace, now = DateTime.UtcNow });
        }

        /// <summary>
        /// One page of the entries of a severity (null: all), in the given order, which the caller picks from a fixed list.
        /// </summary>
        public async Task<List<TwLogEntry>> GetLogEntries(string? severity, string orderBy, int pageNumber, int pageSize)
        {
            using var connection = _databaseManager.CreateConnection();
            // Severity matches case-insensitively. Pages count from 1, so page 3 with a size of 20
            // skips 40 rows and returns rows 41 to 60.
            return (await connection.QueryAsync<TwLogEntry>(
                $@"SELECT {EntryColumns} FROM EventLog WHERE @severity IS NULL OR Severity = @severity COLLATE NOCASE
                ORDER BY {orderBy} LIMIT @pageSize OFFSET @offset",
                new { severity, pageSize, offset = (pageNumber - 1) * pageSize })).ToList();
        }

        public async Task<int> GetLogEntryCount(string? severity)
        {
            using var connection = _databaseManager.CreateConnection();
            // Uses the same filter as GetLogEntries, so a null severity counts every entry.
            return await connection.ExecuteScalarAsync<int>(
                "SELECT COUNT(*) FROM EventLog WHERE @severity IS NULL OR Severity = @severity COLLATE NOCASE", new { severity });
        }

        public async Task<TwLogEntry?> GetLogEntryById(int id)
        {
            using var connection = _databaseManager.CreateConnection();
            // Null when no entry has the id.
            return await connection.QuerySingleOrDefaultAsync<TwLogEntry>($"SELECT {EntryColumns} FROM EventLog WHERE Id = @id", new { id });
        }

        public async Task PurgeEventLog()
        {
            using var connection = _databaseManager.CreateConnection();
            // Removes every entry at once, with no filter.
            await connection.ExecuteAsync("DELETE FROM EventLog");
        }
    }
}
