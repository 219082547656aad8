/*
 * A user's wiki profile as pages and forms use it, joined with its sign-in account's e-mail
 * address and whether that address was confirmed. The data annotations require the display name,
 * give it its form label, and cap it and the first and last names at 100 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace TightWiki.Plugin.Models
{
    /// <summary>
    /// A wiki profile, with the e-mail data of its sign-in account.
    /// </summary>
    public class TwAccountProfile
    {
        public Guid UserId { get; set; }

        [Display(Name = "Display Name")]
        [Required]
        [StringLength(100)]
        public string AccountName { get; set; } = string.Empty;
        public string? Navigation { get; set; }
        public string? EmailAddress { get; set; }
        public bool EmailConfirmed { get; set; }

        [StringLength(100)]
        public string? FirstName { get; set; }

        [StringLength(100)]
        public string? LastName { get; set; }
        public string? Country { get; set; }
        public string? Language { get; set; }
        public string? TimeZone { get; set; }
        public string? Biography { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
