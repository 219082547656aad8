/*
 * Carries one page of log entries, the severity choices with the selected one, and the total page
 * count for pagination.
 */
using TightWiki.Plugin.Models;

namespace TightWiki.ViewModels.Admin
{
    public class EventLogViewModel : TwViewModel
    {
        public string? SelectedSeverityName { get; set; }
        public List<TwLookupItem> Severities { get; set; } = new();
        public List<TwLogEntry> LogEntries { get; set; } = new();
        public int PaginationPageCount { get; set; }
    }
}
