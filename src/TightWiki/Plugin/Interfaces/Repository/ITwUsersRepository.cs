using TightWiki.Plugin.Models;

namespace TightWiki.Plugin.Interfaces.Repository
{
    public interface ITwUsersRepository
    {
        /// <summary>
        /// The profile of the user, or null when the user has none.
        /// </summary>
        Task<TwAccountProfile?> GetBasicProfileByUserId(Guid userId);
    }
}
