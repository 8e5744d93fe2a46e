/*
 * Passes campaign reads and updates straight to the campaigns repository, which is resolved from
 * DependencyContainer at construction, so the repository interface must be registered before the
 * service is built.
 */
using System.Threading.Tasks;

using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;

namespace ZalvaTo.Lib.Core.Services
{
    public class CampaignsService : ICampaignsService
    {
        private readonly ICampaignsRepository _campaignsRepository;

        public CampaignsService()
        {
            _campaignsRepository = DependencyContainer.Get<ICampaignsRepository>();
        }

        public Task<CampaignsDTO> GetCampaigns()
        {
            return _campaignsRepository.GetCampaigns();
        }

        /// <summary>
        /// Returns the repository task without awaiting it, so any failure surfaces only when the
        /// caller awaits.
        /// </summary>
        public Task UpdateCampaigns(CampaignsResponseDTO campaigns)
        {
            return _campaignsRepository.UpdateCampaigns(campaigns);
        }
    }
}
