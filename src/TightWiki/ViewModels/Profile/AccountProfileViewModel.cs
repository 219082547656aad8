/*
 * Pairs an account profile with the country, language and time zone choices, as select-list items,
 * that its edit form offers.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using TightWiki.Plugin.Models;

namespace TightWiki.ViewModels.Profile
{
    public class AccountProfileViewModel : TwViewModel
    {
        public TwAccountProfile AccountProfile { get; set; } = new();
        public List<SelectListItem> Countries { get; set; } = new();
        public List<SelectListItem> Languages { get; set; } = new();
        public List<SelectListItem> TimeZones { get; set; } = new();
    }
}
