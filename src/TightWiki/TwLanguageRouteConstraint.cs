/*
 * Accepts a route only when its lang value equals the Name of one of the supported cultures. The
 * value is always read from the "lang" key, whatever routeKey names, and a missing key fails the
 * match.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using NTDLS.Helpers;
using TightWiki.Library;

namespace TightWiki
{
    /// <summary>
    /// Route constraint to ensure the lang parameter is one of the supported cultures.
    /// </summary>
    public class TwLanguageRouteConstraint : IRouteConstraint
    {
        private SupportedCultures _cultures;
        public TwLanguageRouteConstraint(SupportedCultures cultures)
        {
            _cultures = cultures;
        }

        public bool Match(HttpContext? httpContext, IRouter? route, string routeKey, RouteValueDictionary values, RouteDirection routeDirection)
        {
            if (!values.ContainsKey("lang"))
            {
                return false;
            }

            var lang = values["lang"].EnsureNotNull().ToString();
            // The comparison is case-sensitive, so a value that differs from a culture Name only
            // in letter case does not match.
            return _cultures.AllCultures.Any(x => x.Name == lang);
        }
    }
}
