/*
 * Shows one mobile-only service charge with its text, its cost and a tooltip button. Reading
 * ShowMobileServiceInfo yields a command that builds alert options through AlertUtil and shows
 * them through the alert handler passed to the constructor.
 */
using System;
using ReactiveUI;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class MobileOnlyServicesViewModel : BaseViewModel
    {
        readonly string _analyticsSelectActionEventIDMobileOnlyChargeHelp;

        public MobileOnlyServicesViewModel(string mobileOnlyServiceText, string mobileOnlyServiceCost, string analyticsSelectActionEventIDMobileOnlyChargeHelp, IAlertHandler alertHandler)
        {
            MobileOnlyServiceText = mobileOnlyServiceText;
            MobileOnlyServiceCost = mobileOnlyServiceCost;
            _analyticsSelectActionEventIDMobileOnlyChargeHelp = analyticsSelectActionEventIDMobileOnlyChargeHelp;

            // Computed once from the constructor arguments, so later changes to the text or cost
            // properties do not update it.
            AccessibilityText = $"{mobileOnlyServiceText}, {mobileOnlyServiceCost}";

            AlertHandler = alertHandler;
        }

        public string MobileOnlyServiceText { get; set; }

        public string MobileOnlyServiceToolTipImage => "ki_question_circle";

        public string MobileOnlyServiceCost { get; set; }

        public string ToolTipAccessibilityHint => LocalizedStrings.Accessibility_Hint_ToolTip;

        public string AccessibilityText { get; set; }

        public string ToolTipAccessibilityText => LocalizedStrings.Accessibility_ToolTip_Label;

        public Action ReturnFocusToButton { get; set; }

        /// <summary>
        /// The getter creates a new command on every read.
        /// </summary>
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ShowMobileServiceInfo => ReactiveCommand.Create(SetupShowMobileServiceInfo);

        private void SetupShowMobileServiceInfo()
        {
            // ReturnFocusToButton, assigned by the view, goes into the alert options together with
            // the analytics manager.
            var options = AlertUtil.CreateShowMobileServiceInfoAlertOptions(ReturnFocusToButton, AnalyticsManager);

            AlertHandler.ShowAlert(options, false);
        }
    }
}
