/*
 * Holds the list of cultures, as CultureInfo objects, that a page's language choice offers.
 */
using System.Globalization;

namespace TightWiki.ViewModels.Page
{
    public class PageLocalizationViewModel : TwViewModel
    {
        public List<CultureInfo> Languages { get; set; } = new();
    }
}
