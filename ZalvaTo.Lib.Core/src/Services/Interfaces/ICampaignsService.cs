/*
 * Reads campaigns as one DTO and sends updates back as a response DTO.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface ICampaignsService
    {
        Task<CampaignsDTO> GetCampaigns();

        Task UpdateCampaigns(CampaignsResponseDTO campaigns);
    }
}
