using System.Security.Cryptography;
using System.Text;

namespace TightWiki.Library.Security
{
    public static class ApiTokenUtility
    {
        /// <summary>
        /// A new random token. It is shown to its owner once and stored only as its hash.
        /// </summary>
        public static string GenerateToken()
            => Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();

        public static string HashToken(string token)
            => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(token)));
    }
}
