/*
 * Maps a line's activation state to user-facing status text. GetActivationErrorType derives an
 * error kind from a LineSummary, and LineStatusText uses that kind to refine the
 * pending-activation message. A failed activation is classed as unable-to-activate when the
 * customer must call, or as unable-to-transfer when it was a transfer.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class ActivationStatusUtil
    {
        /// <summary>
        /// Returns an empty string for any status without a case here. activationErrorType is read
        /// only for ActivationPending, where null or None falls through to the in-progress text.
        /// </summary>
        public static string LineStatusText(LineStatusType lineActivationStatus, ActivationErrorType? activationErrorType = null)
        {
            var text = string.Empty;

            switch (lineActivationStatus)
            {
                case LineStatusType.Prospect:
                    text = LocalizedStrings.AccountLine_Status_Inactive;
                    break;
                case LineStatusType.ActivationReady:
                    text = LocalizedStrings.AccountLine_Status_ReadyToActivate;
                    break;
                case LineStatusType.ActivationPending:
                    if (activationErrorType == ActivationErrorType.UnableToActivate)
                    {
                        text = LocalizedStrings.AccountLine_UnableToActivate;
                    }
                    else if (activationErrorType == ActivationErrorType.UnableToTransfer)
                    {
                        text = LocalizedStrings.AccountLine_UnableToTransfer;
                    }
                    else
                    {
                        text = LocalizedStrings.AccountLine_Status_ActivationInProgress;
                    }
                    break;
                case LineStatusType.TemporarilyDeactivated:
                    text = LocalizedStrings.AccountLine_Status_Temporarily_Deactivated;
                    break;
                case LineStatusType.DeactivationPending:
                    text = LocalizedStrings.AccountLine_Status_DeactivationInProgress;
                    break;
            }

            return text;
        }

        public static ActivationErrorType GetActivationErrorType(LineSummary lineSummary)
        {
            var activationErrorType = ActivationErrorType.None;
            // Only an Error activation status can yield an error type; any other status returns
            // None.
            var isFailedActivation = lineSummary.ActivationStatus == ActivationStatusType.Error;
            if (isFailedActivation)
            {
                // CallToActivate takes precedence, so a failed transfer that needs a call is
                // reported as UnableToActivate. A failed activation that is neither a call case
                // nor a transfer stays None.
                if (lineSummary.CallToActivate)
                {
                    activationErrorType = ActivationErrorType.UnableToActivate;
                }
                else if (lineSummary.ActivationType == ActivationType.Transfer && !lineSummary.CallToActivate)
                {
                    activationErrorType = ActivationErrorType.UnableToTransfer;
                }
            }

            return activationErrorType;
        }
    }
}
