/*
 * Gives activation callers one entry point over an activation repository passed in through the
 * constructor. Every method except GetActivationCarriers returns the repository's task unchanged,
 * so its results and exceptions reach the caller as they are. GetActivationCarriers awaits the
 * list and adjusts it before returning.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Managers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;

namespace ZalvaTo.Lib.Core.Services
{
    public class ActivationService : Base.BaseService, IActivationService
    {
        /// <summary>
        /// Set once by the constructor; no method replaces it.
        /// </summary>
        private readonly IActivationRepository _activationRepository;

        public ActivationService(IActivationRepository activationRepository)
        {
            _activationRepository = activationRepository;
        }

        /// <summary>
        /// The line id is passed through without checks here.
        /// </summary>
        public Task<LineActivationStatusDTO> GetLineActivationStatus(string lineId)
        {
            return _activationRepository.GetLineActivationStatus(lineId);
        }

        public Task<ActivationDetailsDTO> GetActivationDetailsByLineID(string lineId)
        {
            return _activationRepository.GetActivationDetailsByLineID(lineId);
        }

        /// <summary>
        /// The retry flag is forwarded as given.
        /// </summary>
        public Task ActivateLine(string lineId, ActivateLineBody activationBody, bool retry)
        {
            return _activationRepository.ActivateLine(lineId, activationBody, retry);
        }

        public Task ActivateNdelLine(string lineId)
        {
            return _activationRepository.ActivateNdelLine(lineId);
        }

        public Task UpdateActivationLine(string lineId, ActivationBody activationBody)
        {
            return _activationRepository.UpdateActivationLine(lineId, activationBody);
        }

        /// <summary>
        /// Builds the carrier list sorted by name, with "Albeto Voice" added if the repository
        /// list lacks it. If the repository returns null, the result is an empty list with no
        /// Albeto Voice entry.
        /// </summary>
        public async Task<List<Carriers>> GetActivationCarriers()
        {
            var albetoVoice = new Carriers() { Name = "Albeto Voice", Value = "Albeto Voice" };
            var activationCarriers = await _activationRepository.GetActivationCarriers();
            var carriers = new List<Carriers>();

            if (activationCarriers != null)
            {
                carriers.Clear();
                // This is the repository's own list object, so adding Albeto Voice below changes
                // that list, not a copy.
                carriers = activationCarriers?.Carriers;
                // The match is by exact, case-sensitive Name, so an entry spelled differently
                // still gets a second Albeto Voice added.
                if (!carriers.Select(carrierName => carrierName.Name).ToList().Contains(albetoVoice.Name))
                    carriers.Add(albetoVoice);
            }

            // OrderBy returns a new list in ascending name order. Example: a repository list of
            // Zeta and Beta gains Albeto Voice at its end, then sorts to Albeto Voice, Beta, Zeta.
            carriers = carriers.OrderBy(a => a.Name).ToList();

            return carriers;
        }

        public Task<PortingEligibilityDTO> GetActivationPortingEligibility(string portNumber)
        {
            return _activationRepository.GetActivationPortingEligibility(portNumber);
        }

        public Task<ConsentCaptureStatusDTO> GetConsentCaptureStatus(string orderNumber)
        {
            return _activationRepository.GetConsentCaptureStatus(orderNumber);
        }
    }
}
