using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Security.Claims;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;
using TightWiki.Plugin.Models;
using TightWiki.Repository;

namespace TightWiki
{
    /// <summary>
    /// What one request knows of its user: the profile, roles and permission rules, the query
    /// string, and the page being shown.
    /// </summary>
    public class TwSessionState
    {
        public bool IsAuthenticated { get; private set; }
        public TwAccountProfile? Profile { get; private set; }
        public List<TwRole> Roles { get; private set; } = new();
        public List<TwAssignedPermission> Rules { get; private set; } = new();
        public IQueryCollection QueryString { get; private set; } = new QueryCollection();
        public TwConfiguration Configuration { get; private set; } = new();
        public ITwDatabaseManager DatabaseManager { get; private set; } = default!;

        /// <summary>
        /// The page the request is about, set by the page screens.
        /// </summary>
        public TwPage? Page { get; set; }
        public string? PageNavigation { get; set; }

        /// <summary>
        /// Builds the session of a controller's request and hands it to the controller's views.
        /// </summary>
        public async Task<TwSessionState> Hydrate(ILogger<ITwEngine> logger, SignInManager<IdentityUser> signInManager,
            Controller controller, TwConfiguration configuration, ITwDatabaseManager databaseManager)
        {
            await Hydrate(logger, signInManager, controller.HttpContext, configuration, databaseManager);
            controller.ViewData["SessionState"] = this;
            return this;
        }

        /// <summary>
        /// Builds the session from the request's user. A signed-in account without a profile gets
        /// one, named from its e-mail, in the role that the settings name.
        /// </summary>
        public async Task<TwSessionState> Hydrate(ILogger<ITwEngine> logger, SignInManager<IdentityUser> signInManager,
            HttpContext httpContext, TwConfiguration configuration, ITwDatabaseManager databaseManager)
        {
            Configuration = configuration;
            DatabaseManager = databaseManager;
            QueryString = httpContext.Request.Query;
            Profile = null;

            if (httpContext.User.Identity?.IsAuthenticated == true
                && Guid.TryParse(httpContext.User.FindFirstValue(ClaimTypes.NameIdentifier), out var userId))
            {
                var usersRepository = new UsersRepository(databaseManager);
                Profile = await usersRepository.GetBasicProfileByUserId(userId);
                if (Profile == null && await signInManager.UserManager.FindByIdAsync(userId.ToString()) is { } user)
                {
                    var email = user.Email ?? user.UserName ?? userId.ToString();
                    Profile = await usersRepository.CreateProfile(userId, email.Split('@')[0], configuration.DefaultRole);
                    logger.LogInformation("Created the profile of {Email}", email);
                }
            }

            IsAuthenticated = Profile != null;
            var securityRepository = new SecurityRepository(databaseManager);
            Roles = await securityRepository.GetRolesOfUser(Profile?.UserId);
            Rules = await securityRepository.GetRulesOfUser(Profile?.UserId, Roles.Select(role => role.Id));
            return this;
        }

        /// <summary>
        /// Whether the user holds the permission on the page being shown.
        /// </summary>
        public Task<bool> HoldsPermission(TwPermission permission)
            => Task.FromResult(HoldsPermission(permission, Page?.Namespace, Page?.Id));

        /// <summary>
        /// Whether the user holds the permission on a page of the namespace (null: none), or on the
        /// page itself when its id is given. A rule matches on "*", the namespace or the page; a
        /// matching Deny beats any Allow, and with no matching rule the permission is not held.
        /// </summary>
        public bool HoldsPermission(TwPermission permission, string? pageNamespace, int? pageId)
        {
            var matching = Rules.Where(rule => rule.Permission == permission.ToString()
                && (rule.Namespace == "*" || rule.PageId == "*"
                    || (rule.Namespace != null && string.Equals(rule.Namespace, pageNamespace, StringComparison.OrdinalIgnoreCase))
                    || (rule.PageId != null && pageId != null && rule.PageId == pageId.ToString()))).ToList();

            return matching.Any(rule => rule.PermissionDisposition == "Allow")
                && !matching.Any(rule => rule.PermissionDisposition == "Deny");
        }

        /// <summary>
        /// Converts a time stored in UTC into the user's time zone, or the wiki's default one.
        /// </summary>
        public DateTime LocalizeDateTime(DateTime dateTime)
        {
            var timeZoneId = string.IsNullOrWhiteSpace(Profile?.TimeZone) ? Configuration.DefaultTimeZone : Profile.TimeZone;
            return TimeZoneInfo.TryFindSystemTimeZoneById(timeZoneId, out var timeZone)
                ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc), timeZone)
                : dateTime;
        }
    }
}
