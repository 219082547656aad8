/*
 * Holds an account search: the search text, one page of matching profiles and the total page
 * count.
 */
using TightWiki.Plugin.Models;

namespace TightWiki.ViewModels.AdminSecurity
{
    public class AccountsViewModel : TwViewModel
    {
        public string SearchString { get; set; } = string.Empty;
        public List<TwAccountProfile> Users { get; set; } = new();
        public int PaginationPageCount { get; set; }
    }
}
