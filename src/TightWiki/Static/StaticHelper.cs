using Microsoft.Extensions.Localization;

namespace TightWiki.Static
{
    /// <summary>
    /// Provides static access to localization and translation services.
    /// </summary>
    public class StaticHelper
    {
        /// <summary>
        /// Null until Initialize runs, so Localizer throws rather than returning null.
        /// </summary>
        private static IStringLocalizer? _localizer;

        /// <summary>
        /// Gets the  <see cref="IStringLocalizer"/> instances, which can be used for translations in static classes.
        /// </summary>
        /// <exception cref="InvalidOperationException">StaticHelper has not been initialized. Call StaticHelper.Initializer() with a valid IStringLocalizer instance.</exception>
        public static IStringLocalizer Localizer => _localizer
        ?? throw new InvalidOperationException("StaticHelper has not been initialized. Call StaticHelper.Initializer() with a valid IStringLocalizer instance.");

        /// <summary>
        /// Initializes the static helper with an  <see cref="IStringLocalizer"/> instance.
        /// </summary>
        /// <param name="localizer">IStringLocalizer instance to use for translations.</param>
        public static void Initialize(IStringLocalizer localizer)
        {
            // Passing null puts the helper back in its uninitialized state, and any later call
            // replaces the localizer for every caller in the process.
            _localizer = localizer;
        }
    }
}
