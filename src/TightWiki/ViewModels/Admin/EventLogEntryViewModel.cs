/*
 * Holds the one log entry that a detail view shows, and starts with an empty entry instead of
 * null.
 */
using TightWiki.Plugin.Models;

namespace TightWiki.ViewModels.Admin
{
    public class EventLogEntryViewModel : TwViewModel
    {
        public TwLogEntry LogEntry { get; set; } = new();
    }
}
