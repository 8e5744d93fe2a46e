/*
 * Formats a single bill line, a name with an amount or data usage, for display and screen readers.
 * It chooses green text for negative amounts and can open a mobile-service info alert. Both
 * constructors derive every text field from the raw value in the same order. Only the overload
 * that takes an IAlertHandler sets AlertHandler and can mark the line as having mobile-only
 * service.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views {
    public class BillingLineItemViewModel : BaseViewModel
    {
        /// <summary>
        /// This overload sets no AlertHandler and always sets HasMobileOnlyService to false, so the
        /// ShowMobileServiceInfo command needs the other overload.
        /// </summary>
        public BillingLineItemViewModel(BillingLineItemType billingItemType,
            string name,
            decimal value,
            string lineNumberOrDescription,
            string analyticsSelectActionEventIDMobileOnlyChargesHelp = null,
            bool useMobileOnlyServiceAccessibilityText = false,
            bool splitAccessibilityFocus = false,
            bool shouldCheckForGreen = true)
        {
            Name = name;
            ValueText = DetermineValueText(billingItemType, value);
            ValueTextColor = DetermineValueTextColor(value, shouldCheckForGreen);
            LineNumberOrDescription = lineNumberOrDescription;
            // A description of only whitespace counts as none here, but the raw string is still
            // kept and used in AccessibilityText.
            HasLineNumberOrDescription = !string.IsNullOrWhiteSpace(lineNumberOrDescription);
            AnalyticsSelectActionEventMobileOnlyChargesHelp = analyticsSelectActionEventIDMobileOnlyChargesHelp;
            HasMobileOnlyService = false;
            // This must follow the assignments of Name, LineNumberOrDescription and ValueText,
            // because DetermineAccessibilityText reads those properties and would otherwise see
            // nulls.
            AccessibilityText = DetermineAccessibilityText(useMobileOnlyServiceAccessibilityText);
            TitleAndValueAccessibilityText = $"{name}, {ValueText}";
            SplitAccessibilityFocus = splitAccessibilityFocus;
        }

        public BillingLineItemViewModel(BillingLineItemType billingItemType,
            string name,
            decimal value,
            string lineNumberOrDescription,
            IAlertHandler alertHandler,
            bool isStandalone = false,
            string analyticsSelectActionEventIDMobileOnlyChargesHelp = null,
            bool useMobileOnlyServiceAccessibilityText = false,
            bool splitAccessibilityFocus = false,
            bool shouldCheckForGreen = true)
        {
            AlertHandler = alertHandler;
            Name = name;
            ValueText = DetermineValueText(billingItemType, value);
            ValueTextColor = DetermineValueTextColor(value, shouldCheckForGreen);
            LineNumberOrDescription = lineNumberOrDescription;
            HasLineNumberOrDescription = !string.IsNullOrWhiteSpace(lineNumberOrDescription);
            // isStandalone is the only input that turns on HasMobileOnlyService.
            HasMobileOnlyService = isStandalone;
            AnalyticsSelectActionEventMobileOnlyChargesHelp = analyticsSelectActionEventIDMobileOnlyChargesHelp;
            AccessibilityText = DetermineAccessibilityText(useMobileOnlyServiceAccessibilityText);
            TitleAndValueAccessibilityText = $"{name}, {ValueText}";
            SplitAccessibilityFocus = splitAccessibilityFocus;
        }

        #region Public Properties

        public string Name { get; private set; }

        public string AnalyticsSelectActionEventMobileOnlyChargesHelp { get; private set; }

        public string ValueText { get; private set; }

        public string LineNumberOrDescription { get; private set; }

        public bool HasLineNumberOrDescription { get; private set; }

        public bool HasMobileOnlyService { get; private set; }

        public bool SplitAccessibilityFocus { get; set; }

        public string MobileOnlyServiceText
        {
            get
            {
                return LocalizedStrings.BillStatement_MobileService;
            }
        }

        public string MobileOnlyServiceToolTipImage
        {
            get
            {
                return "ki_question_circle";
            }
        }

        public string AccessibilityText { get; set; }

        public string TitleAndValueAccessibilityText { get; set; }

        public string MobileOnlyServiceInfoAccessibilityHint
        {
            get
            {
                return LocalizedStrings.Accessibility_Hint_ToolTip;
            }
        }

        public string ToolTipAccessibilityText
        {
            get
            {
                return LocalizedStrings.Accessibility_ToolTip_Label;
            }
        }

        public TextColorType ValueTextColor { get; set; }

        public Action ReturnFocusToButton { get; set; }

        /// <summary>
        /// Each read builds a new ReactiveCommand, so a binding gets its own instance. The alert
        /// reads ReturnFocusToButton and AlertHandler only when the command runs.
        /// </summary>
        public ReactiveCommand<Unit,Unit> ShowMobileServiceInfo
        {
            get
            {
                return ReactiveCommand.Create(SetupShowMobileServiceInfo);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the useMobileOnlyServiceAccessibilityText flag, and when it is true appends the
        /// localized mobile-service text. A null description interpolates as empty, which leaves
        /// two spaces between name and value.
        /// </summary>
        private string DetermineAccessibilityText(bool isIncludedDataSection)
        {
            if (!isIncludedDataSection)
            {
                return $"{Name} {LineNumberOrDescription} {ValueText}";
            }
            else
            {
                return $"{Name} {LineNumberOrDescription} {ValueText} {MobileOnlyServiceText}";
            }
        }

        private void SetupShowMobileServiceInfo()
        {
            AlertOptions alertOptions = AlertUtil.CreateShowMobileServiceInfoAlertOptions(ReturnFocusToButton, AnalyticsManager);
            AlertHandler.ShowAlert(alertOptions, false);
        }

        /// <summary>
        /// DATA_USED values go into the localized gigabytes format string. Every other item type is
        /// formatted as a dollar amount by ToNegativeAmountWithDollarSignString.
        /// </summary>
        private string DetermineValueText(BillingLineItemType billingItemType, decimal value)
        {
            if (billingItemType == BillingLineItemType.DATA_USED)
            {
                return string.Format(LocalizedStrings.BillStatement_GigabytesUsedFormat, value);
            }
            else
            {
                return value.ToNegativeAmountWithDollarSignString();
            }
        }

        /// <summary>
        /// Green needs both a negative value and shouldCheckForGreen. For example, -5 with the flag
        /// on gives Green, while -5 with it off, or 0, gives Black.
        /// </summary>
        private TextColorType DetermineValueTextColor(decimal value, bool shouldCheckForGreen)
        {
            if (value < 0 && shouldCheckForGreen)
            {
                return TextColorType.Green;
            }
            else
            {
                return TextColorType.Black;
            }
        }
        #endregion
    }
}
