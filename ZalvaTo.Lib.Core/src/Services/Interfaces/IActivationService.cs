/*
 * Activation contract keyed by line ID. It covers reading details, activating (with a retry flag)
 * or activating as NDEL, reading status and updating. It also lists carriers, checks porting
 * eligibility for a number and reads an order's consent-capture status.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IActivationService
    {
        Task<ActivationDetailsDTO> GetActivationDetailsByLineID(string lineId);
        Task ActivateLine(string lineId, ActivateLineBody activationBody, bool retry);
        Task ActivateNdelLine(string lineId);
        Task<LineActivationStatusDTO> GetLineActivationStatus(string lineId);
        Task UpdateActivationLine(string lineId, ActivationBody activationBody);
        Task<List<Carriers>> GetActivationCarriers();
        Task<PortingEligibilityDTO> GetActivationPortingEligibility(string portNumber);
        Task<ConsentCaptureStatusDTO> GetConsentCaptureStatus(string orderNumber);
    }
}
