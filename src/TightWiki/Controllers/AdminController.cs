/*
 * Serves the administrator screens for the event log and the contribution report. Each action
 * builds a repository over the shared DatabaseManager, reads sort and page from the query string,
 * shifts stored UTC dates into the session's time zone, and fills a view model. The contribution
 * report first builds a filter from the raw query values, then uses it for every query, so the
 * filter's dates must be settled before anything is read. PageCount turns row totals into page
 * counts with the configured page size.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Library;
using TightWiki.Plugin.Models;
using TightWiki.Repository;
using TightWiki.Repository.Models;
using TightWiki.ViewModels.Admin;

namespace TightWiki.Controllers
{
    /// <summary>
    /// The admin screens: the event log and the contribution report, for members of Administrator.
    /// </summary>
    [Route("Admin")]
    public class AdminController : TwController<AdminController>
    {
        /// <summary>
        /// The periods up to this many days are charted per day, longer ones per month.
        /// </summary>
        private const int MaxDaysChartedByDay = 62;

        public AdminController(ILogger<ITwEngine> logger, SignInManager<IdentityUser> signInManager,
            UserManager<IdentityUser> userManager, ITwSharedLocalizationText localizer,
            TwConfiguration wikiConfiguration, ITwDatabaseManager databaseManager)
            : base(logger, signInManager, userManager, localizer, wikiConfiguration, databaseManager)
        {
        }

        protected override bool AdministratorsOnly => true;

        #region Event log.

        [HttpGet("EventLog/{severity?}")]
        public async Task<IActionResult> EventLog(string? severity)
        {
            var repository = new EventLogRepository(DatabaseManager);
            // Only the names in the map can be sorted on, and the default puts the newest entries
            // first.
            var orderBy = TwQueryStringConverter.SqlOrder(Request.Query, "", new() { ["CreatedDate"] = "CreatedDate" }, "CreatedDate DESC");
            var entries = await repository.GetLogEntries(severity, orderBy, TwQueryStringConverter.PageNumber(Request.Query), WikiConfiguration.PaginationSize);
            // Entries are stored in UTC and shown in the session's time zone.
            entries.ForEach(entry => entry.CreatedDate = SessionState.LocalizeDateTime(entry.CreatedDate));

            return View(new EventLogViewModel
            {
                SelectedSeverityName = severity,
                // The levels that the event log's logger writes.
                Severities = new[] { LogLevel.Warning, LogLevel.Error, LogLevel.Critical }
                    .Select(level => new TwLookupItem { Id = (int)level, Name = level.ToString() }).ToList(),
                LogEntries = entries,
                PaginationPageCount = PageCount(await repository.GetLogEntryCount(severity))
            });
        }

        [HttpGet("EventLogEntry/{id}")]
        public async Task<IActionResult> EventLogEntry(int id)
        {
            var entry = await new EventLogRepository(DatabaseManager).GetLogEntryById(id);
            if (entry == null)
            {
                return NotFound();
            }
            entry.CreatedDate = SessionState.LocalizeDateTime(entry.CreatedDate);
            return View(new EventLogEntryViewModel { LogEntry = entry });
        }

        /// <summary>
        /// Empties the event log, then goes back to the page the purge button was on.
        /// </summary>
        [HttpPost("PurgeEventLog")]
        public async Task<IActionResult> PurgeEventLog(string? redirectUrl)
        {
            await new EventLogRepository(DatabaseManager).PurgeEventLog();
            // A null or non-local redirectUrl falls back to the event log page under the
            // configured base path.
            return LocalRedirect(Url.IsLocalUrl(redirectUrl) ? redirectUrl : $"{WikiConfiguration.BasePath}/Admin/EventLog");
        }

        #endregion

        #region Contribution report.

        /// <summary>
        /// The report of the selected roles and users (comma separated ids) from one day to another
        /// (the last 30 days by default) in a namespace ("(none)": pages without one; empty: all).
        /// </summary>
        [HttpGet("ContributionReport")]
        public async Task<IActionResult> ContributionReport(string? roleId, string? userId, DateTime? from, DateTime? to, string? @namespace)
        {
            // Today is taken in the session's time zone, so the default period ends on the user's
            // current day.
            var today = SessionState.LocalizeDateTime(DateTime.UtcNow).Date;
            // Ids that do not parse are dropped without an error. An empty namespace becomes null,
            // meaning all namespaces, and "(none)" becomes "", meaning pages without one.
            var filter = new TwContributionReportFilter
            {
                RoleIds = Ids(roleId).Select(id => int.TryParse(id, out var value) ? value : (int?)null).OfType<int>().ToList(),
                UserIds = Ids(userId).Select(id => Guid.TryParse(id, out var value) ? value : (Guid?)null).OfType<Guid>().ToList(),
                To = to?.Date ?? today,
                Namespace = string.IsNullOrEmpty(@namespace) ? null : (@namespace == "(none)" ? "" : @namespace)
            };
            // This is set after To because it depends on it: To minus 29 days makes the default
            // period 30 days, both ends included.
            filter.From = from?.Date ?? filter.To.AddDays(-29);

            var repository = new StatisticsRepository(DatabaseManager);
            var model = new ContributionReportViewModel
            {
                Filter = filter,
                SelectedRoles = await repository.GetRolesByIds(filter.RoleIds),
                SelectedUsers = await repository.GetProfilesByIds(filter.UserIds),
                Namespaces = await repository.GetNamespaces(),
                Report = await repository.GetContributionReport(filter),
                ChartByDay = (filter.To - filter.From).Days < MaxDaysChartedByDay,
                // The heatmap shows the 12 months that end with the period's last day.
                HeatmapFirstDay = filter.To.AddYears(-1).AddDays(1)
            };
            // This is the position of From among the heatmap's days, or 0 when From is earlier.
            // With no leap day, the heatmap starts at To minus 364 days, and the default From is
            // To minus 29 days, so the index is 335.
            model.HeatmapFirstSelectedIndex = Math.Max(0, (filter.From - model.HeatmapFirstDay).Days);
            // DefaultIfEmpty gives 0 when there are no namespaces, where Max alone would throw on
            // an empty sequence.
            model.MaxNamespaceEdits = model.Report.TopNamespaces.Select(ns => ns.Edits).DefaultIfEmpty().Max();

            // A single query covers both the heatmap and the chart, starting from whichever of the
            // two begins earlier.
            var firstDay = filter.From < model.HeatmapFirstDay ? filter.From : model.HeatmapFirstDay;
            // Counts are keyed by calendar day, and ToDictionary rejects duplicate keys, so this
            // expects at most one row per day.
            var daily = (await repository.GetDailyEdits(filter, firstDay, filter.To)).ToDictionary(day => day.Date.Date, day => day.Count);
            // Days with no row count as 0 edits.
            int EditsOn(DateTime day) => daily.GetValueOrDefault(day);

            // One value per day from the heatmap start through To: 365 values, or 366 across a
            // leap day.
            model.HeatmapValues = Days(model.HeatmapFirstDay, filter.To).Select(EditsOn).ToList();
            model.ChartEdits = model.ChartByDay
                ? Days(filter.From, filter.To).Select(day => new TwContributionCount { Date = day, Count = EditsOn(day) }).ToList()
                : Days(filter.From, filter.To).GroupBy(day => new DateTime(day.Year, day.Month, 1))
                    .Select(month => new TwContributionCount { Date = month.Key, Count = month.Sum(EditsOn) }).ToList();

            var orderBy = TwQueryStringConverter.SqlOrder(Request.Query, "", new()
            {
                ["Edits"] = "Edits",
                ["PagesCreated"] = "PagesCreated",
                ["ActiveDays"] = "ActiveDays",
                ["LastEditDate"] = "LastEditDate"
            }, "Edits DESC");
            model.Users = await repository.GetContributionReportUsers(filter, orderBy, TwQueryStringConverter.PageNumber(Request.Query), WikiConfiguration.PaginationSize);
            // The page count comes from the report's total of active users, not from the page of
            // users just read.
            model.PaginationPageCount = PageCount(model.Report.ActiveUsers);

            return View(model);
        }

        /// <summary>
        /// A null value gives no ids. Blank entries are removed and spaces trimmed, so "1, ,2"
        /// gives "1" and "2".
        /// </summary>
        private static string[] Ids(string? commaSeparated)
            => (commaSeparated ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        /// <summary>
        /// Both ends are included, so from equal to to gives one day. If from is after to, the
        /// count is clamped to 0 and the sequence is empty.
        /// </summary>
        private static IEnumerable<DateTime> Days(DateTime from, DateTime to)
            => Enumerable.Range(0, Math.Max(0, (to - from).Days + 1)).Select(day => from.AddDays(day));

        #endregion

        /// <summary>
        /// Rounds up: 45 rows at 20 per page give (45 + 19) / 20 = 3 pages, and 0 rows give 0
        /// pages.
        /// </summary>
        private int PageCount(int rows)
            => (rows + WikiConfiguration.PaginationSize - 1) / WikiConfiguration.PaginationSize;
    }
}
