using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces;

namespace TightWiki.Controllers
{
    /// <summary>
    /// The base of the wiki's controllers: each action runs with the session of its request,
    /// which the views find in ViewData["SessionState"].
    /// </summary>
    public class TwController<T> : Controller
    {
        public TwSessionState SessionState { get; } = new();
        public ILogger<ITwEngine> Logger { get; }
        public SignInManager<IdentityUser> SignInManager { get; }
        public UserManager<IdentityUser> UserManager { get; }
        public ITwSharedLocalizationText Localizer { get; }
        public TwConfiguration WikiConfiguration { get; }
        public ITwDatabaseManager DatabaseManager { get; }

        public TwController(ILogger<ITwEngine> logger, SignInManager<IdentityUser> signInManager,
            UserManager<IdentityUser> userManager, ITwSharedLocalizationText localizer,
            TwConfiguration wikiConfiguration, ITwDatabaseManager databaseManager)
        {
            Logger = logger;
            SignInManager = signInManager;
            UserManager = userManager;
            Localizer = localizer;
            WikiConfiguration = wikiConfiguration;
            DatabaseManager = databaseManager;
        }

        /// <summary>
        /// Whether only members of Administrator may run the controller's actions.
        /// </summary>
        protected virtual bool AdministratorsOnly => false;

        /// <summary>
        /// Builds the session; where only administrators are let in, a visitor is sent to sign in
        /// and anyone else gets 403.
        /// </summary>
        [NonAction]
        public override async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            await SessionState.Hydrate(Logger, SignInManager, this, WikiConfiguration, DatabaseManager);
            if (AdministratorsOnly && SessionState.Roles.Any(role => role.Name == "Administrator") == false)
            {
                context.Result = SessionState.IsAuthenticated ? StatusCode(403) : Challenge();
                return;
            }
            await next();
        }

        /// <summary>
        /// The localized text, formatted with the arguments.
        /// </summary>
        [NonAction]
        public string Localize(string text, params object[] args)
            => Localizer.Format(text, args);
    }
}
