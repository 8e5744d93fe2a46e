/*
 * Gets a profile by username and updates terms-and-conditions acceptance with one boolean.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IProfileRepository
    {
        Task<Profile> GetProfile(string username);

        Task UpdateTermsAndConditions(bool hasAcceptedTermsAndConditions);
    }
}
