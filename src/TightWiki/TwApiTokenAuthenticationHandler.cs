/*
 * Authenticates API requests by looking up the hash of a Bearer token and turning it into a
 * principal that carries only the user's id. A request with no usable Bearer header, or one made
 * while the API is disabled, gets NoResult, so other schemes can still run. A token that is
 * present but fails any check gets Fail. Once the token resolves to a user id, the handler
 * requires, in this order, a basic profile, an Identity user that is not locked out, and either
 * permission to sign in or at least one external login.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text.Encodings.Web;
using TightWiki.Library.Security;
using TightWiki.Plugin;
using TightWiki.Plugin.Interfaces.Repository;
using TightWiki.Repository;

namespace TightWiki
{
    /// <summary>
    /// Resolves a requests bearer token to a user.
    /// </summary>
    public class TwApiTokenAuthenticationHandler : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        public const string SchemeName = "ApiToken";
        private const string BearerScheme = "Bearer";

        private readonly TwConfiguration _wikiConfiguration;
        private readonly ApiTokenRepository _apiTokenRepository;
        private readonly ITwUsersRepository _usersRepository;
        private readonly UserManager<IdentityUser> _userManager;
        private readonly SignInManager<IdentityUser> _signInManager;

        public TwApiTokenAuthenticationHandler(IOptionsMonitor<AuthenticationSchemeOptions> options,
            ILoggerFactory logger, UrlEncoder encoder, TwConfiguration wikiConfiguration,
            ApiTokenRepository apiTokenRepository, ITwUsersRepository usersRepository,
            UserManager<IdentityUser> userManager, SignInManager<IdentityUser> signInManager)
            : base(options, logger, encoder)
        {
            _wikiConfiguration = wikiConfiguration;
            _apiTokenRepository = apiTokenRepository;
            _usersRepository = usersRepository;
            _userManager = userManager;
            _signInManager = signInManager;
        }

        protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            // A disabled API gives NoResult rather than Fail, so the token is ignored rather than
            // rejected and other schemes may still authenticate the request.
            if (_wikiConfiguration.EnableApi == false)
            {
                return AuthenticateResult.NoResult();
            }

            // A missing or malformed Authorization header yields null and is treated like a
            // request with no token.
            var header = AuthenticationHeaderValue.TryParse(Request.Headers.Authorization, out var authorization)
                ? authorization : null;

            if (header == null
                || string.Equals(header.Scheme, BearerScheme, StringComparison.OrdinalIgnoreCase) == false
                || string.IsNullOrEmpty(header.Parameter))
            {
                return AuthenticateResult.NoResult();
            }

            // The repository is searched by the token's hash, not by the token as sent, and an
            // unknown hash fails authentication.
            var userId = await _apiTokenRepository.GetUserIdByApiTokenHash(ApiTokenUtility.HashToken(header.Parameter));
            if (userId == null)
            {
                return AuthenticateResult.Fail("Invalid API token.");
            }

            //A user without a profile, deleted, locked out, or unconfirmed has no identity at all.
            if (await _usersRepository.GetBasicProfileByUserId((Guid)userId) == null)
            {
                return AuthenticateResult.Fail("The user does not exist or has no profile.");
            }

            var user = await _userManager.FindByIdAsync(userId.ToString() ?? "");
            if (user == null || await _userManager.IsLockedOutAsync(user))
            {
                return AuthenticateResult.Fail("The user does not exist or is locked out.");
            }
            // CanSignInAsync is false when the Identity sign-in options require a confirmation the
            // user lacks. Such a user is still accepted if they have at least one external login.
            if (await _signInManager.CanSignInAsync(user) == false
                && (await _userManager.GetLoginsAsync(user)).Count == 0)
            {
                return AuthenticateResult.Fail("The account is not confirmed.");
            }

            // The principal carries only the user id as NameIdentifier, under the ApiToken
            // authentication type, so nothing else about the user is added here.
            var identity = new ClaimsIdentity(SchemeName);
            identity.AddClaim(new Claim(ClaimTypes.NameIdentifier, userId.ToString() ?? ""));

            return AuthenticateResult.Success(
                new AuthenticationTicket(new ClaimsPrincipal(identity), SchemeName));
        }
    }
}
