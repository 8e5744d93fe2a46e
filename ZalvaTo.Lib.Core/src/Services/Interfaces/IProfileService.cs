/*
 * Reads a profile by username and records whether the terms were accepted.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IProfileService
    {
        Task<Profile> GetProfile(string username);
        Task UpdateTermsAndConditions(bool hasAcceptedTermsAndConditions);
    }
}
