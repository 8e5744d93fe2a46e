/*
 * Provides line activation data access: status and details by line id, activation and activation
 * updates, and carriers. It also covers porting eligibility for a port number and consent capture
 * status by order number, with general and consent-capture-only cache invalidation.
 */
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IActivationRepository
    {
        Task<LineActivationStatusDTO> GetLineActivationStatus(string lineId);

        Task<ActivationDetailsDTO> GetActivationDetailsByLineID(string lineId);

        /// <summary>
        /// Only ActivateLine takes a retry flag; ActivateLine and UpdateActivationLine also take
        /// different body types.
        /// </summary>
        Task ActivateLine(string lineId, ActivateLineBody activationBody, bool retry);

        Task ActivateNdelLine(string lineId);

        Task UpdateActivationLine(string lineId, ActivationBody activationBody);

        Task<CarrierDTO> GetActivationCarriers();

        Task<PortingEligibilityDTO> GetActivationPortingEligibility(string portNumber);

        Task<ConsentCaptureStatusDTO> GetConsentCaptureStatus(string orderNumber);

        void InvalidateCache();

        void InvalidateConsentCaptureStatusCache();

    }
}
