/*
 * Holds the form field for naming a new API token, an optional newly issued token value, and the
 * account's existing tokens.
 */
using System.ComponentModel.DataAnnotations;
using TightWiki.Repository.Models;

namespace TightWiki.ViewModels.Profile
{
    public class ApiTokensViewModel : TwViewModel
    {
        /// <summary>
        /// Model validation rejects a missing name or one longer than 100 characters.
        /// </summary>
        [Display(Name = "Token Name")]
        [Required]
        [StringLength(100)]
        public string Name { get; set; } = string.Empty;

        public string? NewToken { get; set; }

        public List<TwApiToken> Tokens { get; set; } = new();
    }
}
