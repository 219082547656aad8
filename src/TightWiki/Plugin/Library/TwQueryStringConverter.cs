using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;

namespace TightWiki.Plugin.Library
{
    /// <summary>
    /// Reads and writes the sort and page keys of the query string. A table's keys are
    /// "OrderBy", "OrderByDirection" and "Page", each followed by "_" and the table's group name
    /// when the screen has several tables.
    /// </summary>
    public static class TwQueryStringConverter
    {
        /// <summary>
        /// The current query string with the sort set to the column, ascending, or descending when
        /// it is already sorted ascending by that column.
        /// </summary>
        public static string OrderHelper(TwSessionState state, string column)
            => OrderHelper(state, column, string.Empty);

        public static string OrderHelper(TwSessionState state, string column, string group)
        {
            var suffix = string.IsNullOrEmpty(group) ? string.Empty : $"_{group}";
            var query = state.QueryString.ToDictionary(pair => pair.Key, pair => pair.Value, StringComparer.OrdinalIgnoreCase);
            var ascending = query.GetValueOrDefault("OrderBy" + suffix) == column
                && string.Equals(query.GetValueOrDefault("OrderByDirection" + suffix), "asc", StringComparison.OrdinalIgnoreCase);

            query["OrderBy" + suffix] = column;
            query["OrderByDirection" + suffix] = ascending ? "desc" : "asc";
            return QueryString.Create(query).ToString().TrimStart('?');
        }

        /// <summary>
        /// The page number of a table, 1 when the query string has none.
        /// </summary>
        public static int PageNumber(IQueryCollection query, string group = "")
            => int.TryParse(query[string.IsNullOrEmpty(group) ? "Page" : $"Page_{group}"], out var page) && page > 0 ? page : 1;

        /// <summary>
        /// The ORDER BY text of a table: the caller's text for the column the query string names,
        /// or the default. Only the caller's fixed texts are ever returned.
        /// </summary>
        public static string SqlOrder(IQueryCollection query, string group, Dictionary<string, string> columns, string defaultOrder)
        {
            var suffix = string.IsNullOrEmpty(group) ? string.Empty : $"_{group}";
            if (columns.TryGetValue(query["OrderBy" + suffix].ToString(), out var column) == false)
            {
                return defaultOrder;
            }
            return string.Equals(query["OrderByDirection" + suffix], "desc", StringComparison.OrdinalIgnoreCase)
                ? $"{column} DESC" : $"{column} ASC";
        }
    }
}
