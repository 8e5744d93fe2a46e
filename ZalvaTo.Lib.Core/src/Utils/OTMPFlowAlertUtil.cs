/*
 * Builds an action-type AlertOptions for cancelling the one-time payment flow: the primary button
 * runs onCancelPayment and the secondary runs onGoBack, each wrapped in analytics tracking. The
 * analytics manager and both callbacks may be null, since each is used through ?.; each handler
 * returns an already completed Task. The alert's titles and button texts come from localized
 * resources.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.Utils
{
    public class OTMPFlowAlertUtil
    {
        public static AlertOptions OTMPFlowCancelAlertOptions(IAnalyticsManager analyticsManager, System.Action onCancelPayment, System.Action onGoBack = null)
        {
            AlertOptions options = new AlertOptions()
            {
                AlertType = AlertType.Action,
                Title = LocalizedStrings.OTMP_FlowCancel_SpeedBumpTitle,
                Message = LocalizedStrings.OTMP_FlowCancel_SpeedBumpDescription,
                PrimaryButtonCallToActionText = LocalizedStrings.OTMP_FlowCancel_CancelCTAText,
                SecondaryButtonCallToActionText = LocalizedStrings.OTMP_FlowCancel_GoBackCTAText,
                OnPrimaryButtonCallToAction = () =>
                {
                    // This context dictionary goes only with the ModalCancel event, not with the
                    // two events sent before it.
                    Dictionary<string, object> values = new Dictionary<string, object>
                    {
                        [AnalyticsVariables.OTMP.MsgContext] = AnalyticsValues.OTMP.BillPay,
                        [AnalyticsVariables.OTMP.MsgFeatureName] = AnalyticsValues.OTMP.OneTimePayment,
                    };

                    // The cancel-button event is sent, then the caller's callback runs, then the
                    // abandon and modal-cancel events; if onCancelPayment throws, those last two
                    // are not sent.
                    analyticsManager?.Track(AnalyticsEvents.OTMP.CancelPaymentButton);
                    onCancelPayment?.Invoke();
                    analyticsManager?.Track(AnalyticsFeatures.OTMP.OneTimePaymentAbandon);
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, values);

                    return Task.CompletedTask;
                },
                OnSecondaryButtonCallToAction = () =>
                {
                    Dictionary<string, object> values = new Dictionary<string, object>
                    {
                        [AnalyticsVariables.OTMP.MsgContext] = AnalyticsValues.OTMP.BillPay,
                        [AnalyticsVariables.OTMP.MsgFeatureName] = AnalyticsValues.OTMP.OneTimePayment,
                    };

                    // Unlike the primary path, the go-back event carries the context values
                    // itself, and the same dictionary is reused for ModalCancel.
                    analyticsManager?.Track(AnalyticsEvents.CommonActions.GenericGoBackButton, values);
                    onGoBack?.Invoke();
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, values);

                    return Task.CompletedTask;
                }
            };

            return options;
        }
    }
}
