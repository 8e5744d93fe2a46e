/*
 * Builds the "other charges" section of a bill statement: one expandable row per account line,
 * each paired by index with a details view model that holds that line's valid monthly charges and
 * record-log context. NewInstance resolves the instance from the dependency container, stores the
 * callbacks and the statement, and then builds the rows, which read those stored values. When a
 * row expands, its details go out through OnDisplayAccountLineDetails, every other row is asked to
 * collapse, and the outer expanded handler and the focus callback are told. Collapsing a row sends
 * null details instead. Analytics events use the event IDs given to NewInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class BillingOtherChargesViewModel : BaseViewModel, IExpandableHandler
    {
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        /// <summary>
        /// Source statement. Its cycle dates and version go into each line's record-log
        /// information, so it must be set before the rows are built.
        /// </summary>
        private BillStatement _billStatement;

        // Analytics
        public string _analyticsSelectActionEventTrackingIDExpand;
        /// <summary>
        /// Event ID tracked when the user collapses a row.
        /// </summary>
        public string _analyticsSelectActionEventTrackingIDCollapse;
        /// <summary>
        /// Event ID tracked when a row is collapsed without the user starting it.
        /// </summary>
        public string _analyticsSelectActionEventTrackingIDAutoCollapse;

        /// <summary>
        /// Runs parallel to AccountLineViewModels: the entry at index i holds the details for the
        /// row at index i. OnExpanded relies on this when it looks up details by the row's index.
        /// </summary>
        private List<BillingOtherChargesDetailsViewModel> _billingOtherChargesDetailsViewModels;

        /// <summary>
        /// The tracking IDs default to null. billingCycleOffset is passed into each line's
        /// record-log information.
        /// </summary>
        public static BillingOtherChargesViewModel NewInstance(
            BillStatement billStatement,
            Action<RecordLogLineInformation, RecordLogActivityType, RecordLogPlanType> onShowRecordLogs,
            Action<RecordLogLineInformation, MonthlyCharge> onShowCharges,
            IExpandedHandler handler,
            IScrollHandler scrollHandler,
            int billingCycleOffset = 0,
            string analyticsEventTrackingIDExpand = null,
            string analyticsEventTrackingIDCollapse = null,
            string analyticsEventTrackingIDAutoCollapse = null)
        {
            // The container builds the instance and supplies its constructor dependencies. The
            // assignments below fill in the state for this statement.
            var instance = DependencyContainer.Get<BillingOtherChargesViewModel>();
            // Set before the rows are built, because building them reads the statement's cycle
            // dates and version.
            instance._billStatement = billStatement;

            // The callbacks and scroll handler are assigned before the rows are built, because
            // each details view model receives them when it is constructed. Assigning them later
            // would leave the details holding the earlier values.
            instance.OnShowRecordLogs = onShowRecordLogs;
            instance.OnShowCharges  = onShowCharges;
            instance.ScrollHandler = scrollHandler;
            // A null statement or a null account line list gives an empty row list.
            instance.AccountLineViewModels = instance.CreateAccountLineViewModels(billStatement?.AccountLines, billingCycleOffset);
            instance.ExpandedHandler = handler;
            instance._analyticsSelectActionEventTrackingIDExpand = analyticsEventTrackingIDExpand;
            instance._analyticsSelectActionEventTrackingIDCollapse = analyticsEventTrackingIDCollapse;
            instance._analyticsSelectActionEventTrackingIDAutoCollapse = analyticsEventTrackingIDAutoCollapse;
            instance.TitleText = LocalizedStrings.BillStatement_OtherCharges;
            return instance;
        }

        public BillingOtherChargesViewModel(
            IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
        }

        public string TitleText { get; set; }
        /// <summary>
        /// Rows in display order. Only NewInstance sets this list.
        /// </summary>
        public List<ExpandableViewModel> AccountLineViewModels { get; private set;}

        /// <summary>
        /// Called when an account line details are clicked
        /// </summary>
        public Action<int, BillingOtherChargesDetailsViewModel> OnDisplayAccountLineDetails { get; set; }
        public Action<RecordLogLineInformation, RecordLogActivityType, RecordLogPlanType> OnShowRecordLogs { get; private set; }
        public Action<RecordLogLineInformation, MonthlyCharge> OnShowCharges { get; private set; }
        /// <summary>
        /// Receives the row that was just expanded, after the outer expanded handler has been told.
        /// </summary>
        public Action<ExpandableViewModel> OnUpdateFocus { get; set; }

        /// <summary>
        /// Returns one row per remaining account line. The matching details view model is added to
        /// the parallel list in the same pass, so the indices stay aligned.
        /// </summary>
        private List<ExpandableViewModel> CreateAccountLineViewModels(List<AccountLine> accountLines, int billingCycleOffset)
        {
            // When the watches feature flag is off, lines with plan type SWAP001 are removed from
            // the passed list itself. That list is the statement's own AccountLines, so the
            // statement loses those lines too.
            var areAppleWatchesEnabled = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.AppleWatches);
            if (!areAppleWatchesEnabled)
            {
                accountLines?.RemoveAll(line => line.PlanType == PlanType.SWAP001);
            }
            var viewModels = new List<ExpandableViewModel>();
            // Reset on each call so the details list always matches the rows being returned.
            _billingOtherChargesDetailsViewModels = new List<BillingOtherChargesDetailsViewModel>();
            // Taken after the removal above, so the separator flag passed to each row is false
            // only for the last line actually shown.
            var lastAccountLine = accountLines?.LastOrDefault();
            foreach (var accountLine in accountLines ?? new List<AccountLine>())
            {
                // ToList makes a new list, so the promotion removal below changes only this copy
                // and leaves the line's MonthlyCharges as it is.
                var accountLineCharges = accountLine.MonthlyCharges?.Where(charge => charge.MonthlyChargeIsValid()).ToList();
                if (!DynamicConfigManager.GetFeatureFlag(FeatureFlagType.BillStatementPromotions))
                {
                    // Without the promotions flag, DEVFINDISC charges are dropped, which also
                    // keeps them out of the row total.
                    accountLineCharges?.RemoveAll(charge => charge.ChargeId == ChargeId.DEVFINDISC);
                }
                // Sum of the kept charge amounts, or zero when the line has no charges. For
                // example, charges of 10.00 and 5.50 give 15.50, which the row shows with a dollar
                // sign.
                var columnTotal = accountLineCharges?.Sum(charge => charge.ChargeAmount) ?? decimal.Zero;
                var analytics = new Dictionary<string, object>{ { AnalyticsConstants.Variables.Billing.ElementName, accountLine?.Name } };
                // The cycle dates are converted with ToEasternDateTime before they go into the
                // record-log information.
                var detailsViewModel = new BillingOtherChargesDetailsViewModel(accountLineCharges, new RecordLogLineInformation(_billStatement.BillCycleStartDate.ToEasternDateTime(), _billStatement.BillCycleEndDate.ToEasternDateTime(), accountLine, billingCycleOffset, _billStatement.StatementVersion), OnShowRecordLogs, ScrollHandler, OnShowCharges, analytics);

                // Empty when the watches flag is off, so no paired-device text is shown.
                var pairedDevicesText = areAppleWatchesEnabled  ? DeterminePairedDevices(accountLine) : string.Empty;

                _billingOtherChargesDetailsViewModels.Add(detailsViewModel);
                var expandableViewModel = new ExpandableViewModel(
                    accountLine.Name, 
                    this, 
                    columnTotal.ToAmountWithDollarSignString(false), 
                    _phoneNumberFormatProvider.Format(accountLine.LineNumber, false),
                    pairedDevicesText,
                    accountLine != lastAccountLine,
                    TextColorType.Black);
                // Smartwatch lines are rebuilt with the paired-device text in the slot other lines
                // use for the formatted line number, and with an empty third text. No phone number
                // is shown for them.
                if (accountLine.DeviceType == PhysicalDeviceType.Smartwatch)
                {
                    expandableViewModel = new ExpandableViewModel(
                        accountLine.Name,
                        this,
                        columnTotal.ToAmountWithDollarSignString(false),
                        pairedDevicesText,
                        string.Empty,
                        accountLine != lastAccountLine,
                        TextColorType.Black);
                }
                viewModels.Add(expandableViewModel);
            }
            return viewModels;
        }

        /// <summary>
        /// If the row is not in the list, analytics, details and the collapse of other rows are
        /// skipped, but the outer handler and the focus callback are still called.
        /// </summary>
        public void OnExpanded(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            var index = AccountLineViewModels.IndexOf(callingViewModel);
            if (index > -1)
            {
                // Track that the user expanded the element
                if (isUserInitiated)
                {
                    var cpsviAnalytics = new Dictionary<string, object>()
                    {
                        { AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, callingViewModel?.Title }
                    };
                    AnalyticsManager?.Track(_analyticsSelectActionEventTrackingIDExpand, cpsviAnalytics);
                }

                // The row's index picks its details from the parallel list.
                OnDisplayAccountLineDetails?.Invoke(index, _billingOtherChargesDetailsViewModels[index]);
                // Only one row stays open: every other row is asked to collapse.
                foreach (var viewModel in AccountLineViewModels)
                {
                    if (viewModel != callingViewModel)
                    {
                        viewModel.CollapseIfExpanded();
                    }
                }
            }

            ExpandedHandler?.OnExpanded(this);
            OnUpdateFocus?.Invoke(callingViewModel);
        }

        /// <summary>
        /// Rows not found in the list are ignored.
        /// </summary>
        public void OnCollapsed(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            var index = AccountLineViewModels.IndexOf(callingViewModel);
            if (index > -1)
            {
                // Track that the user collapsed the element
                if (isUserInitiated)
                {
                    var cpsviAnalytics = new Dictionary<string, object>()
                    {
                        { AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, callingViewModel?.Title }
                    };
                    AnalyticsManager?.Track(_analyticsSelectActionEventTrackingIDCollapse, cpsviAnalytics);
                }
                else // Track that this collapsed was automatically triggered because the user toggled another element
                {
                    var cpsviAnalytics = new Dictionary<string, object>()
                    {
                        { AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, callingViewModel?.Title }
                    };
                    AnalyticsManager?.Track(_analyticsSelectActionEventTrackingIDAutoCollapse, cpsviAnalytics);
                }
                // Null details tell the listener that this row's details are no longer shown.
                OnDisplayAccountLineDetails?.Invoke(index, null);
            }
        }

        /// <summary>
        /// The count is null when the line or its paired devices are null; every comparison below
        /// is then false, and the result is empty. Worked cases: 3 devices give the
        /// multiple-devices text with "3". One device on a SWAP001 line gives that device's
        /// formatted line number. One device on any other plan gives the device's LineName. Zero
        /// devices give empty.
        /// </summary>
        public string DeterminePairedDevices(AccountLine accountLine)
        {
            var accountLinePairedDevicesCount = (accountLine?.PairedDevices?.Count);
            if (accountLinePairedDevicesCount >= 2)
            {
                return string.Format(LocalizedStrings.BillStatement_PairedMultipleDevices, accountLinePairedDevicesCount.ToString());
            }
            if (accountLinePairedDevicesCount == 1 && accountLine.PlanType == PlanType.SWAP001)
            {
                return string.Format(LocalizedStrings.BillStatement_PairedDevice, _phoneNumberFormatProvider.Format(DetermineLineNumber(accountLine), false));
            }
            if (accountLinePairedDevicesCount == 1)
            {
                return string.Format(LocalizedStrings.BillStatement_PairedDevice, accountLine.PairedDevices.ElementAt(0).LineName);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the first paired device's line number. It returns empty when there are no paired
        /// devices or that number is blank.
        /// </summary>
        private string DetermineLineNumber(AccountLine line)
        {
            if (line?.PairedDevices != null && line.PairedDevices.Count > 0)
            {
                return !string.IsNullOrWhiteSpace(line.PairedDevices[0].LineNumber) ? line.PairedDevices[0].LineNumber : string.Empty;
            }

            return string.Empty;
        }
    }
}
