/*
 * Forwards campaign reads and updates straight to the app client with no caching; UpdateCampaigns
 * sends the given response DTO through the client's PutCampaign call.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class CampaignsRepository : ICampaignsRepository
    {
        private readonly IAppClient _appClient;

        public CampaignsRepository(IAppClient appClient)
        {
            _appClient = appClient;
        }
        public Task<CampaignsDTO> GetCampaigns()
        {
            return _appClient.GetCampaigns();
        }

        public Task UpdateCampaigns(CampaignsResponseDTO campaigns)
        {
            return _appClient.PutCampaign(campaigns);
        }
    }
}
