/*
 * Backs a caution notice that offers a line the switch to an unlimited plan. The constructor fills
 * in the fixed localized texts and the icon name, and wires a single-element button. Selecting
 * that button tracks an analytics event and then passes the stored line id and next cycle start
 * date to OnSwitchToUnlimtedPlan, which the owner assigns after construction.
 */
using System;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class BTGPolicyViewModel : BaseViewModel
    {
        public BTGPolicyViewModel(string lineId, DateTime nextCycleStartDate)
        {
            _lineId = lineId;
            _nextCycleStartDate = nextCycleStartDate;

            BTGPolicyHeader = LocalizedStrings.BtgPolicy_HeaderText;
            BTGPolicyDescription = LocalizedStrings.BtgPolicy_DescriptionText;
            BTGPolicyImageName = "ki_caution_circle_f";
            BTGPolicySwitchToUnlimitedViewModel = new SingleElementViewModel(
                LocalizedStrings.BtgPolicy_SwitchToUnlimited, "")
            {
                OnElementSelected = OnSwitchToUnlimited
            };

            // The screen reader hears the localized caution word and the description joined by a
            // comma, as "Caution, description text".
            AccessibilityLabel = string.Format("{0}, {1}", LocalizedStrings.Caution, BTGPolicyDescription);
        }

        #region Public Members

        public string BTGPolicyHeader { get; set; }
        public string BTGPolicyDescription { get; set; }
        public string BTGPolicyImageName { get; set; }
        public string AccessibilityLabel { get; set; }

        public Action<string, DateTime> OnSwitchToUnlimtedPlan { get; set; }
        public SingleElementViewModel BTGPolicySwitchToUnlimitedViewModel { get; set; }

        #endregion

        #region Private Members

        string _lineId;
        DateTime _nextCycleStartDate;

        /// <summary>
        /// Tracking runs before the callback, so the event is recorded even when no handler is
        /// assigned.
        /// </summary>
        void OnSwitchToUnlimited()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.ChangePlan.BTGPolicyChangePlanButtonAction);
            OnSwitchToUnlimtedPlan?.Invoke(_lineId, _nextCycleStartDate);
        }

        #endregion
    }
}
