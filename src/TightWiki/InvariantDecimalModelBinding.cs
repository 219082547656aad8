/*
 * Makes decimal and nullable decimal parameters accept either a comma or a point as the decimal
 * separator, whatever the request culture. The provider hands this binder out only for those two
 * simple types. The binder tries its own invariant parse first. When there is no value, or that
 * parse fails, it passes the whole context to the framework's SimpleTypeModelBinder, so the usual
 * conversion and error handling still apply.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ModelBinding.Binders;
using Microsoft.Extensions.Logging;
using NTDLS.Helpers;
using System.Globalization;

namespace TightWiki
{
    /// <summary>
    /// A decimal model binding provider that uses InvariantCulture for parsing.
    /// </summary>
    public class TwInvariantDecimalModelBinderProvider : IModelBinderProvider
    {
        /// <summary>
        /// Provides model binder for decimal that use InvariantCulture for parsing.
        /// </summary>
        public IModelBinder? GetBinder(ModelBinderProviderContext context)
        {
            ArgumentNullException.ThrowIfNull(context);

            var modelType = context.Metadata.ModelType;
            // Any other type returns null below, which leaves the choice of binder to the next
            // provider in the list.
            if (context.Metadata.IsComplexType == false
                && (modelType == typeof(decimal) || modelType == typeof(decimal?)))
            {
                var loggerFactory = context.Services.GetService(typeof(ILoggerFactory)) as ILoggerFactory;
                return new TwInvariantDecimalModelBinder(modelType, loggerFactory.EnsureNotNull());
            }

            return null;
        }
    }

    /// <summary>
    /// A decimal model binder that uses InvariantCulture for parsing.
    /// </summary>
    public class TwInvariantDecimalModelBinder : IModelBinder
    {
        private readonly SimpleTypeModelBinder _baseBinder;

        public TwInvariantDecimalModelBinder(Type modelType, ILoggerFactory loggerFactory)
        {
            _baseBinder = new SimpleTypeModelBinder(modelType, loggerFactory);
        }

        public Task BindModelAsync(ModelBindingContext context)
        {
            ArgumentNullException.ThrowIfNull(context);

            var valueProviderResult = context.ValueProvider.GetValue(context.ModelName);
            if (valueProviderResult != ValueProviderResult.None)
            {
                // Recording the raw value in ModelState lets a redisplayed form show exactly what
                // was typed, whether or not the parse succeeds.
                context.ModelState.SetModelValue(context.ModelName, valueProviderResult);

                // Commas become points before parsing, so "1,5" and "1.5" both give 1.5. Only a
                // leading sign and a decimal point are allowed, so "1,234.5" turns into "1.234.5",
                // fails here and goes to the base binder.
                if (decimal.TryParse(valueProviderResult.FirstValue.EnsureNotNull().Replace(",", "."), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var val))
                {
                    context.Result = ModelBindingResult.Success(val);
                    return Task.CompletedTask;
                }
            }

            return _baseBinder.BindModelAsync(context);
        }
    }
}
