using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Utils
{
    /// <summary>
    /// Orders a customer's devices for activation: activation errors first, then failed retries,
    /// swap-ready, not-started lines, prospects (only after manual delivery confirmation),
    /// BYOD-ready, pending, porting-pending and claim-started last.
    /// </summary>
    public class DeviceActivationUtil
    {
        public static List<DeviceV2> GetEligibleDevicesListForActivation(IList<DeviceV2> listOfDevices, bool hasManualDeliveryConfirmed, IList<LineSummary> lineSummaries)
        {
            if (listOfDevices == null)
            {
                throw new System.NullReferenceException("listOfDevices is null");
            }

            if (lineSummaries == null)
            {
                throw new System.NullReferenceException("lineSummaries is null");
            }

            /* Group the devices of each line into notStarted, claimStarted and
             * failedPreviousActivationAttempt, based on the activation status
             * ("NotStarted", "Started" and "Failed") of the line's ProspectDevice.
             */
            var notStarted = new List<DeviceV2>();
            var claimStarted = new List<DeviceV2>();
            var failedPreviousActivationAttempt = new List<DeviceV2>();

            // A device whose line is listed with a known ProspectDevice status can land in one of
            // these lists and again in a LineStatus list below, so it may appear twice in the
            // result. Duplicate line summaries add the same devices again.
            foreach (var lineSummary in lineSummaries)
            {
                // A null summary, a null ProspectDevice or any other status matches no case, and
                // that line's devices are not grouped here.
                switch (lineSummary?.ProspectDevice?.ActivationStatus)
                {
                    case NdelProspectDeviceActivationStatus.NotStarted:
                        var notStartedDevices = listOfDevices?.Where(device => device.LineId == lineSummary.LineId).ToList();
                        notStarted.AddRange(notStartedDevices);
                        break;
                    case NdelProspectDeviceActivationStatus.Failed:
                        // Provisioning retry
                        var failedPreviousActivationAttemptDevices = listOfDevices?.Where(device => device.LineId == lineSummary.LineId).ToList();
                        failedPreviousActivationAttempt.AddRange(failedPreviousActivationAttemptDevices);
                        break;
                    case NdelProspectDeviceActivationStatus.Started:
                        // Device level "Claim Started" filter
                        var claimStartedDevices = listOfDevices?.Where(device => device.LineId == lineSummary.LineId).ToList();
                        claimStarted.AddRange(claimStartedDevices);
                        break;
                }
            }

            /* The devices where LineStatus == Prospect, ordered by their
             * line name and assigned to the variable listOfProspects.
             */
            var listOfProspects = listOfDevices?.Where(device => device.LineStatus == LineStatusType.Prospect).OrderBy(lineName => lineName.LineName).ToList();

            /* The devices where LineStatus == ActivationReady, ordered by their
             * line name and assigned to the variable orderedListOfActivationReady.
             * Since the devices have a flag called "BYOD" it can be used to compartmentalize
             * the list into 2: a byodListOfActivationReady and a
             * swapListOfActivationReady.
             */
            var orderedListOfActivationReady = listOfDevices?.Where(device => device.LineStatus == LineStatusType.ActivationReady).OrderBy(lineName => lineName.LineName).ToList();
            // A device with IsBYOD null is neither true nor false, so it is dropped from both
            // lists.
            var byodListOfActivationReady = orderedListOfActivationReady?.Where(device => device.IsBYOD == true).ToList();
            var swapListOfActivationReady = orderedListOfActivationReady?.Where(device => device.IsBYOD == false).ToList();

            /* The devices where LineStatus == ActivationPending are split by their
             * "ActivationStatusType", and each sub-list is ordered by line name.
             */
            var listOfActivationPending = listOfDevices?.Where(device => device.LineStatus == LineStatusType.ActivationPending).ToList();

            // Filtering out by "ActivationStatusType"
            var orderedListOfActivationError = listOfActivationPending?.Where(device => device.ActivationStatus == ActivationStatusType.Error).OrderBy(lineName => lineName.LineName).ToList();
            var orderedListOfActivationPending = listOfActivationPending?.Where(device => device.ActivationStatus == ActivationStatusType.Pending).OrderBy(lineName => lineName.LineName).ToList();
            var orderedListOfPortingPending = listOfActivationPending?.Where(device => device.ActivationStatus == ActivationStatusType.PortingPending).OrderBy(lineName => lineName.LineName).ToList();

            // Each call builds and returns its own list, so results are not shared between
            // callers or between concurrent calls.
            // Order of these AddRange calls is the priority order of the result; moving a line
            // changes which device is offered first.
            var listOfdevicesEligibleForActivation = new List<DeviceV2>();
            listOfdevicesEligibleForActivation.AddRange(orderedListOfActivationError);
            listOfdevicesEligibleForActivation.AddRange(failedPreviousActivationAttempt);
            listOfdevicesEligibleForActivation.AddRange(swapListOfActivationReady);
            listOfdevicesEligibleForActivation.AddRange(notStarted);
            // Prospect lines are offered only once delivery has been confirmed manually; otherwise
            // they are left out entirely.
            if (hasManualDeliveryConfirmed)
            {
                listOfdevicesEligibleForActivation.AddRange(listOfProspects);
            }
            listOfdevicesEligibleForActivation.AddRange(byodListOfActivationReady);
            listOfdevicesEligibleForActivation.AddRange(orderedListOfActivationPending);
            listOfdevicesEligibleForActivation.AddRange(orderedListOfPortingPending);
            // Devices whose claim already started go last, after everything still awaiting action.
            listOfdevicesEligibleForActivation.AddRange(claimStarted);

            return listOfdevicesEligibleForActivation;
        }
    }
}
