using Microsoft.Extensions.Logging;
using TightWiki.Plugin.Interfaces;
using TightWiki.Repository;

namespace TightWiki
{
    /// <summary>
    /// Writes the program's log entries of Warning and above into the event log table.
    /// </summary>
    public class TwEventLogLoggerProvider : ILoggerProvider
    {
        /// <summary>
        /// Set on the thread that is writing an entry, so that anything logged meanwhile is dropped
        /// instead of being written in turn.
        /// </summary>
        [ThreadStatic]
        private static bool _writing;

        private readonly EventLogRepository _repository;

        /// <summary>
        /// False until the schema exists: entries logged before then are not written.
        /// </summary>
        public bool Enabled { get; set; }

        public TwEventLogLoggerProvider(ITwDatabaseManager databaseManager)
        {
            _repository = new EventLogRepository(databaseManager);
        }

        public ILogger CreateLogger(string categoryName) => new EventLogLogger(this);

        public void Dispose()
        {
        }

        private class EventLogLogger : ILogger
        {
            private readonly TwEventLogLoggerProvider _provider;

            public EventLogLogger(TwEventLogLoggerProvider provider)
            {
                _provider = provider;
            }

            public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

            public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Warning && logLevel != LogLevel.None;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
            {
                if (!IsEnabled(logLevel) || !_provider.Enabled || _writing)
                {
                    return;
                }

                _writing = true;
                try
                {
                    _provider._repository.WriteLogEntry(logLevel.ToString(), formatter(state, exception), exception?.Message, exception?.StackTrace);
                }
                catch
                {
                    // An entry that cannot be written is lost: logging the failure could fail the same way.
                }
                finally
                {
                    _writing = false;
                }
            }
        }
    }
}
