using System.Globalization;
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Html;

namespace TightWiki.Library
{
    /// <summary>
    /// Draws small charts as inline SVG, so no script library is needed to show them.
    /// </summary>
    public static class SvgChartHelper
    {
        private const double BarChartWidth = 240;
        private const double BarChartHeight = 80;
        private const int HeatmapCell = 10;
        private const int HeatmapPitch = 12;

        /// <summary>
        /// Colours of the heatmap steps, from no activity (light grey) to the most.
        /// </summary>
        private static readonly string[] HeatmapColours = { "#ebedf0", "#9be9a8", "#40c463", "#30a14e", "#216e39" };

        /// <summary>
        /// A bar chart with one bar per item, the bar's height proportional to its value over the largest value.
        /// </summary>
        public static IHtmlContent BarChart<T>(IEnumerable<T> series, Func<T, string> label, Func<T, int> value, string ariaLabel)
        {
            var items = series.Select(o => new { Label = label(o), Value = value(o) }).ToList();
            if (items.Count == 0)
            {
                return EmptySvg(ariaLabel);
            }

            int max = Math.Max(1, items.Max(o => o.Value));
            double slot = BarChartWidth / items.Count;
            double barWidth = slot * 0.8;

            var sb = new StringBuilder();
            sb.Append(SvgStart(BarChartWidth, BarChartHeight, ariaLabel));
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                double height = Math.Max(0, item.Value) * BarChartHeight / max;
                double x = i * slot + (slot - barWidth) / 2;
                double y = BarChartHeight - height;

                sb.Append($"<rect x=\"{Num(x)}\" y=\"{Num(y)}\" width=\"{Num(barWidth)}\" height=\"{Num(height)}\" fill=\"#0d6efd\">");
                sb.Append($"<title>{Encode($"{item.Label}: {item.Value}")}</title></rect>");
            }
            sb.Append("</svg>");

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// A calendar heatmap with one square per day from firstDay on, one column per week (Sunday at the top).
        /// The days before firstSelectedIndex are drawn outlined, as outside the selected period.
        /// </summary>
        public static IHtmlContent Heatmap(List<int> values, DateTime firstDay, string ariaLabel, int firstSelectedIndex = 0, string? outsideLabel = null)
        {
            if (values.Count == 0)
            {
                return EmptySvg(ariaLabel);
            }

            int offset = (int)firstDay.DayOfWeek;
            int columns = (values.Count + offset + 6) / 7;
            int max = Math.Max(1, values.Max());

            var sb = new StringBuilder();
            sb.Append(SvgStart(columns * HeatmapPitch, 7 * HeatmapPitch, ariaLabel));
            for (int i = 0; i < values.Count; i++)
            {
                int column = (i + offset) / 7;
                int row = (i + offset) % 7;
                int level = values[i] <= 0 ? 0 : Math.Clamp((int)Math.Ceiling(values[i] * 4.0 / max), 1, 4);
                string colour = HeatmapColours[level];

                string title = $"{firstDay.AddDays(i).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}: {values[i]}";
                bool outside = i < firstSelectedIndex;
                if (outside && !string.IsNullOrEmpty(outsideLabel))
                {
                    title += " " + outsideLabel;
                }

                int x = column * HeatmapPitch;
                int y = row * HeatmapPitch;
                if (outside)
                {
                    string stroke = level == 0 ? "#ced4da" : colour;
                    // Outlined and lighter: the day is shown for context only.
                    sb.Append($"<rect x=\"{Num(x + 0.5)}\" y=\"{Num(y + 0.5)}\" width=\"{HeatmapCell - 1}\" height=\"{HeatmapCell - 1}\" rx=\"2\" fill=\"{colour}\" fill-opacity=\"0.35\" stroke=\"{stroke}\" stroke-width=\"1\">");
                }
                else
                {
                    sb.Append($"<rect x=\"{x}\" y=\"{y}\" width=\"{HeatmapCell}\" height=\"{HeatmapCell}\" rx=\"2\" fill=\"{colour}\">");
                }
                sb.Append($"<title>{Encode(title)}</title></rect>");
            }
            sb.Append("</svg>");

            return new HtmlString(sb.ToString());
        }

        private static IHtmlContent EmptySvg(string ariaLabel)
        {
            return new HtmlString(SvgStart(BarChartWidth, BarChartHeight, ariaLabel) + "</svg>");
        }

        private static string SvgStart(double width, double height, string ariaLabel)
        {
            return $"<svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 {Num(width)} {Num(height)}\" width=\"100%\" role=\"img\" aria-label=\"{Encode(ariaLabel)}\">";
        }

        private static string Num(double value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static string Encode(string? text)
        {
            return WebUtility.HtmlEncode(text ?? "");
        }
    }
}
