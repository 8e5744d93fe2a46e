/*
 * Gets campaigns as a CampaignsDTO but updates them from a different type, CampaignsResponseDTO.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface ICampaignsRepository
    {
        Task<CampaignsDTO> GetCampaigns();

        Task UpdateCampaigns(CampaignsResponseDTO campaigns);
    }
}
