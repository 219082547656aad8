/*
 * Serves the signed-in user's own account screens, plus the public avatar and leaderboard. The
 * session's profile is the gate: actions that need an account return Challenge when it is null.
 * The user id for every write comes from the session, never from posted data. On the invalid path
 * the profile form is rebuilt through WithLists, because the posted model carries no option lists.
 * The token screens go through WithTokens, which reads the session profile, so it must only run
 * after the null check.
 */
using System.Globalization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Logging;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Library;
using TightWiki.Repository;
using TightWiki.ViewModels.Profile;

namespace TightWiki.Controllers
{
    /// <summary>
    /// The user's own profile, avatars, API tokens and the leaderboard.
    /// </summary>
    [Route("Profile")]
    public class ProfileController : TwController<ProfileController>
    {
        /// <summary>
        /// Shown for a profile without an avatar.
        /// </summary>
        private const string PlaceholderAvatar = "<svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 24 24\"><circle cx=\"12\" cy=\"12\" r=\"12\" fill=\"#dee2e6\"/></svg>";

        public ProfileController(ILogger<ITwEngine> logger, SignInManager<IdentityUser> signInManager,
            UserManager<IdentityUser> userManager, ITwSharedLocalizationText localizer,
            TwConfiguration wikiConfiguration, ITwDatabaseManager databaseManager)
            : base(logger, signInManager, userManager, localizer, wikiConfiguration, databaseManager)
        {
        }

        /// <summary>
        /// Shows the session's own profile with the option lists filled in.
        /// </summary>
        [HttpGet("My")]
        public IActionResult My()
        {
            if (SessionState.Profile == null)
            {
                return Challenge();
            }
            return View(WithLists(new AccountProfileViewModel { AccountProfile = SessionState.Profile }));
        }

        /// <summary>
        /// Saves the profile and the uploaded avatar; the user id, navigation and e-mail come from
        /// the session, not the form.
        /// </summary>
        [HttpPost("My")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> My(AccountProfileViewModel model, IFormFile? avatar)
        {
            if (SessionState.Profile == null)
            {
                return Challenge();
            }

            // These values are overwritten before validation, so a posted form cannot aim the
            // update at another account or change the e-mail address.
            model.AccountProfile.UserId = SessionState.Profile.UserId;
            model.AccountProfile.Navigation = SessionState.Profile.Navigation;
            model.AccountProfile.EmailAddress = SessionState.Profile.EmailAddress;
            // On an invalid form nothing is saved, and the form is shown again with its option
            // lists refilled.
            if (!ModelState.IsValid)
            {
                return View(WithLists(model));
            }

            var usersRepository = new UsersRepository(DatabaseManager);
            await usersRepository.UpdateProfile(model.AccountProfile);
            // The avatar is saved only when the file is non-empty and its declared content type
            // starts with "image/", compared case-insensitively. Otherwise the profile is still
            // saved and the old avatar is kept.
            if (avatar != null && avatar.Length > 0 && avatar.ContentType.StartsWith("image/", StringComparison.OrdinalIgnoreCase))
            {
                // The whole upload is buffered in memory before it is handed to the repository as
                // a byte array.
                using var stream = new MemoryStream();
                await avatar.CopyToAsync(stream);
                await usersRepository.UpdateProfileAvatar(model.AccountProfile.UserId, stream.ToArray(), avatar.ContentType);
            }
            return Redirect($"{WikiConfiguration.BasePath}/Profile/My");
        }

        /// <summary>
        /// The avatar of a profile, or a blank circle when it has none. The size hints are left to the browser.
        /// </summary>
        [HttpGet("{navigation}/Avatar")]
        public async Task<IActionResult> Avatar(string navigation)
        {
            var (image, contentType) = await new UsersRepository(DatabaseManager).GetProfileAvatarByNavigation(navigation);
            // With no image the inline SVG placeholder is sent. A stored image with no content
            // type is sent as "application/octet-stream".
            return image == null ? Content(PlaceholderAvatar, "image/svg+xml") : File(image, contentType ?? "application/octet-stream");
        }

        /// <summary>
        /// Deletes the signed-in account; its pages, revisions and comments go to the deleted-user account.
        /// </summary>
        [HttpPost("Delete")]
        public async Task<IActionResult> Delete(string? redirectUrl)
        {
            if (SessionState.Profile == null)
            {
                return Challenge();
            }

            // The identity user is deleted first. If that fails, the exception stops the method
            // before the wiki profile is removed. If no identity user is found, only the profile
            // is deleted.
            if (await UserManager.FindByIdAsync(SessionState.Profile.UserId.ToString()) is { } user)
            {
                var result = await UserManager.DeleteAsync(user);
                if (!result.Succeeded)
                {
                    throw new InvalidOperationException(string.Join(" ", result.Errors.Select(error => error.Description)));
                }
            }
            await new UsersRepository(DatabaseManager).DeleteProfile(SessionState.Profile.UserId);
            // The account name is read from the session's profile while it is still in memory,
            // before sign-out.
            Logger.LogInformation("Deleted the account {AccountName}", SessionState.Profile.AccountName);
            await SignInManager.SignOutAsync();

            // The redirect goes to redirectUrl only when it is local; a null or outside address
            // falls back to the base path.
            return Redirect(Url.IsLocalUrl(redirectUrl) ? redirectUrl : $"{WikiConfiguration.BasePath}/");
        }

        /// <summary>
        /// Where the account deletion ends; the visitor is signed out by then.
        /// </summary>
        [HttpGet("Deleted")]
        public IActionResult Deleted() => View();

        /// <summary>
        /// Lists the signed-in user's tokens; anonymous visitors are challenged.
        /// </summary>
        [HttpGet("ApiTokens")]
        public async Task<IActionResult> ApiTokens()
        {
            if (SessionState.Profile == null)
            {
                return Challenge();
            }
            return View(await WithTokens(new ApiTokensViewModel()));
        }

        /// <summary>
        /// Makes a token with the given name and shows it this once.
        /// </summary>
        [HttpPost("ApiTokens")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> ApiTokens(ApiTokensViewModel model)
        {
            if (SessionState.Profile == null)
            {
                return Challenge();
            }

            // On success the new token is kept on the model for this render only. The name is
            // emptied, and ModelState is cleared so the form does not show the posted value again.
            if (ModelState.IsValid)
            {
                model.NewToken = await new ApiTokenRepository(DatabaseManager).CreateApiToken(SessionState.Profile.UserId, model.Name);
                model.Name = string.Empty;
                ModelState.Clear();
            }
            return View(await WithTokens(model));
        }

        /// <summary>
        /// The contributors ranked by the column of the header link (total revisions by default), and the trends.
        /// </summary>
        [HttpGet("Leaderboard")]
        public async Task<IActionResult> Leaderboard()
        {
            // Needs no profile, so anonymous visitors can view it.
            var repository = new LeaderboardRepository(DatabaseManager);
            var pageNumber = TwQueryStringConverter.PageNumber(Request.Query);
            // Only these three columns can be sorted on; the default is "TotalRevisions DESC".
            var orderBy = TwQueryStringConverter.SqlOrder(Request.Query, string.Empty, new()
            {
                ["TotalRevisions"] = "TotalRevisions",
                ["PagesCreated"] = "PagesCreated",
                ["RecentEdits"] = "RecentEdits"
            }, "TotalRevisions DESC");

            // FirstRank numbers the first row of the page: page 3 at 20 a page starts at (3 - 1) *
            // 20 + 1 = 41. The page count is the same rounding-up division as the revision list.
            var model = new LeaderboardViewModel
            {
                Entries = await repository.GetLeaderboard(orderBy, pageNumber, WikiConfiguration.PaginationSize),
                FirstRank = (pageNumber - 1) * WikiConfiguration.PaginationSize + 1,
                PaginationPageCount = (await repository.GetLeaderboardCount() + WikiConfiguration.PaginationSize - 1) / WikiConfiguration.PaginationSize,
                LinkToProfiles = WikiConfiguration.EnablePublicProfiles,
                Trends = await repository.GetTrends()
            };
            // One heatmap value is added for each daily entry, in the order the trends return
            // them.
            model.HeatmapValues = model.Trends.DailyEdits.Select(day => day.Count).ToList();
            model.HeatmapTotal = model.HeatmapValues.Sum();
            // DefaultIfEmpty(1) keeps Max from throwing when there are no namespace rows, and
            // yields 1 in that case.
            model.MaxNamespaceEdits = model.Trends.TopNamespaces.Select(row => row.Edits).DefaultIfEmpty(1).Max();
            return View(model);
        }

        /// <summary>
        /// The countries, languages and time zones the profile form offers.
        /// </summary>
        private static AccountProfileViewModel WithLists(AccountProfileViewModel model)
        {
            // Countries come from the regions of all specific cultures. They are de-duplicated by
            // region code, sorted by English name and use the region code as the value.
            var specificCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            model.Countries = specificCultures.Select(culture => new RegionInfo(culture.Name))
                .DistinctBy(region => region.Name).OrderBy(region => region.EnglishName)
                .Select(region => new SelectListItem(region.EnglishName, region.Name)).ToList();
            // The invariant culture, whose name is empty, is left out of the neutral languages.
            model.Languages = CultureInfo.GetCultures(CultureTypes.NeutralCultures).Where(culture => culture.Name != string.Empty)
                .OrderBy(culture => culture.EnglishName).Select(culture => new SelectListItem(culture.EnglishName, culture.Name)).ToList();
            // The time zone ids come from the host system, so the list depends on the machine the
            // site runs on.
            model.TimeZones = TimeZoneInfo.GetSystemTimeZones()
                .Select(zone => new SelectListItem(zone.DisplayName, zone.Id)).ToList();
            return model;
        }

        /// <summary>
        /// Uses the null-forgiving operator on the session profile, so callers must have confirmed
        /// a signed-in user.
        /// </summary>
        private async Task<ApiTokensViewModel> WithTokens(ApiTokensViewModel model)
        {
            model.Tokens = await new ApiTokenRepository(DatabaseManager).GetApiTokensByUserId(SessionState.Profile!.UserId);
            return model;
        }
    }
}
