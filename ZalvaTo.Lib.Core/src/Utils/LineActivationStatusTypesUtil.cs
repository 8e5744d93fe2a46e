/*
 * Maps a line's activation status to its localized label. Five statuses have cases, and any other
 * value returns an empty string because the switch has no default.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class LineActivationStatusTypesUtil
    {
        public static string LineStatusText(ActivationStatusType lineActivationStatus)
        {
            string lineStatusText = string.Empty;

            switch (lineActivationStatus)
            {
                // Prospect is shown with the inactive label rather than a label of its own.
                case ActivationStatusType.Prospect:
                    lineStatusText = LocalizedStrings.AccountLine_Status_Inactive;
                    break;
                case ActivationStatusType.ActivationReady:
                    lineStatusText = LocalizedStrings.AccountLine_Status_ReadyToActivate;
                    break;
                case ActivationStatusType.ActivationPending:
                    lineStatusText = LocalizedStrings.AccountLine_Status_ActivationInProgress;
                    break;
                case ActivationStatusType.TemporarilyDeactivated:
                    lineStatusText = LocalizedStrings.AccountLine_Status_Temporarily_Deactivated;
                    break;
                case ActivationStatusType.DeactivationPending:
                    lineStatusText = LocalizedStrings.AccountLine_Status_DeactivationInProgress;
                    break;
            }

            // Still string.Empty here for any status without a case, so callers see empty text
            // instead of an exception.
            return lineStatusText;
        }
    }
}
