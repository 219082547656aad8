// Stand-in for the maker's unpublished helper library: only the member the program calls.
namespace NTDLS.Helpers
{
    public static class Extensions
    {
        /// <summary>
        /// Returns the value, or throws when it is null.
        /// </summary>
        public static T EnsureNotNull<T>(this T? value)
            => value ?? throw new InvalidOperationException($"A value of type {typeof(T).Name} was expected but was null.");
    }
}
