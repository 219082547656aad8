/*
 * One event log entry as EventLogRepository reads it: severity, message, and any exception text
 * and stack trace.
 */
namespace TightWiki.Plugin.Models
{
    public class TwLogEntry
    {
        public int Id { get; set; }
        public string? Severity { get; set; }
        public string? Text { get; set; }
        public string? ExceptionText { get; set; }
        public string? StackTrace { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
