/*
 * Turns a bill statement into one collapsible section per plan group that has lines on the
 * account, and keeps at most one of those sections expanded at a time. The constructor stores the
 * analytics event IDs and alert handler first, then builds LineItemsDictionary through
 * SetupLinesDictionary. That method pairs each section header with a details view model and gives
 * it a charge-type subtitle. Afterwards the expandable headers call back into OnExpanded and
 * OnCollapsed. These methods collapse the other sections, log analytics and pass the chosen pair,
 * or a pair with a null details value, to OnDisplayExpandableViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class BillingDataViewModel : BaseViewModel, IExpandableHandler
    {
        /// <summary>
        /// Plan-group keys that DetermineChargeType matches exactly. Any other key falls through to
        /// ChargeType.UTD_PLUS.
        /// </summary>
        private const string _btg = "BTG";
        private const string _unl = "UTD";
        private const string _swap = "SWAP";

        /// <summary>
        /// Analytics event IDs all default to null when the caller omits them, and they are passed
        /// to AnalyticsManager.Track unchanged.
        /// </summary>
        private readonly string _analyticsActionEventExpand;
        private readonly string _analyticsActionEventCollapse;
        private readonly string _analyticsActionEventAutoCollapse;
        private readonly string _analyticsActionEventIDMobileOnlyCharges;
        private readonly bool _isFinalizedStatement;
        private readonly IAlertHandler _alertHandler;

        public BillingDataViewModel
        (BillStatement billStatement,
            Dictionary<string, List<PlanType>> planGroups,
            Dictionary<PlanType, string> plannedGroupCopyText,
            List<string> planGroupSortOrder,
            bool isFinalizedStatement,
            IExpandedHandler handler,
            IAlertHandler alertHandler,
            string analyticsActionEventIDMobileOnlyCharges = null,
            string analyticsActionEventExpand = null,
            string analyticsActionEventCollapse = null,
            string analyticsActionEventAutoCollapse = null)
        {
            _analyticsActionEventExpand = analyticsActionEventExpand;
            _analyticsActionEventCollapse = analyticsActionEventCollapse;
            _analyticsActionEventAutoCollapse = analyticsActionEventAutoCollapse;
            _analyticsActionEventIDMobileOnlyCharges = analyticsActionEventIDMobileOnlyCharges;
            _isFinalizedStatement = isFinalizedStatement;
            _alertHandler = alertHandler;
            ExpandedHandler = handler;
            // This must stay last, because SetupLinesDictionary hands _isFinalizedStatement,
            // _alertHandler and the mobile-only charges event ID to each details view model. If it
            // ran earlier, those would still be default values.
            LineItemsDictionary = SetupLinesDictionary(billStatement, planGroups, plannedGroupCopyText, planGroupSortOrder);
        }

        public string DataText
        {
            get
            {
                return LocalizedStrings.BillStatement_Data;
            }
        }

        public Dictionary<ExpandableViewModel, BillingDataDetailsViewModel> LineItemsDictionary { get; set; }

        public Action<KeyValuePair<ExpandableViewModel, BillingDataDetailsViewModel>> OnDisplayExpandableViewModel { get; set; }

        /// <summary>
        /// Only groups with at least one plan type present on the account get a section. Each key
        /// is an ExpandableViewModel that reports back to this instance, and the final order comes
        /// from PlansDTOUtil.SortLineOverviewDictionary, not from the iteration order of
        /// planGroups.
        /// </summary>
        private Dictionary<ExpandableViewModel, BillingDataDetailsViewModel> SetupLinesDictionary(
            BillStatement billStatement,
            Dictionary<string, List<PlanType>> planGroups,
            Dictionary<PlanType, string> plannedGroupCopyText,
            List<string> planGroupSortOrder)
        {
            Dictionary<ExpandableViewModel, BillingDataDetailsViewModel> lineItems = new Dictionary<ExpandableViewModel, BillingDataDetailsViewModel>();

            // Distinct leaves each plan type in the list once, so the single Remove call below
            // takes SWAP001 out completely.
            List<PlanType> distinctAccountPlans = billStatement.AccountLines.Select(line => line.PlanType).Distinct().ToList();

            // With the AppleWatches flag off, a group whose only plan type is SWAP001 gets no
            // section. A mixed group still counts its SWAP001 lines in lineCount, because that
            // count reads AccountLines directly.
            if (!DynamicConfigManager.GetFeatureFlag(FeatureFlagType.AppleWatches))
            {
                distinctAccountPlans.Remove(PlanType.SWAP001);
            }

            foreach (KeyValuePair<string, List<PlanType>> entry in planGroups)
            {
                if (entry.Value.Any(item => distinctAccountPlans.Contains(item)))
                {
                    ChargeType chargeType = DetermineChargeType(entry.Key);
                    // FirstOrDefault cannot get an empty list here, because Any above already
                    // required at least one plan type. The header copy is therefore looked up by
                    // the group's first plan type.
                    string planTypeGroupHeader = plannedGroupCopyText.GetValue(entry.Value.FirstOrDefault());
                    int lineCount = billStatement.AccountLines.Count(line => entry.Value.Contains(line.PlanType));
                    // For example, a header of "X" with three account lines whose plan type is in
                    // this group gives the id "X (3)".
                    string id = $"{planTypeGroupHeader} ({lineCount})";
                    string subtitle = DetermineSubtitle(chargeType, billStatement);

                    ExpandableViewModel expandable = new ExpandableViewModel(id, this, subtitle)
                    {
                        FRPSortOrder = planGroupSortOrder.IndexOf(entry.Key)
                    };
                    BillingDataDetailsViewModel detailsViewModel =
                        BillingDataDetailsViewModel.NewInstance(
                            billStatement,
                            entry.Value,
                            _isFinalizedStatement,
                            _alertHandler,
                            _analyticsActionEventIDMobileOnlyCharges,
                            chargeType);

                    lineItems.Add(expandable, detailsViewModel);
                }
            }
            return PlansDTOUtil.SortLineOverviewDictionary(lineItems);
        }

        private ChargeType DetermineChargeType(string planGroup)
        {
            switch (planGroup)
            {
                case _btg:
                    return ChargeType.BTG;
                case _unl:
                    return ChargeType.UTD;
                case _swap:
                    return ChargeType.SWAP;
                default:
                    return ChargeType.UTD_PLUS;
            }
        }

        private string DetermineSubtitle(ChargeType chargeType, BillStatement billStatement)
        {
            switch (chargeType)
            {
                case ChargeType.BTG:
                    return GenerateByTheGigSubtitle(billStatement);
                case ChargeType.SWAP:
                    return GenerateWatchesSubtitle(billStatement);
                default:
                    return GenerateUnlimitedSubtitle(billStatement, chargeType);
            }
        }

        /// <summary>
        /// Adds the statement-level BTG service usage charge to the sum of BTG monthly charges on
        /// the lines. Either part becomes 0 when its lookup returns null. For example, usage 10.00
        /// plus monthly charges of 5.00 and 7.00 formats 22.00.
        /// </summary>
        private string GenerateByTheGigSubtitle(BillStatement billStatement)
        {
            IEnumerable<MonthlyCharge> btgCharges = AccountLineUtil.GetMonthlyChargesByType(billStatement.AccountLines, ChargeType.BTG);
            decimal dataFromAccount = BillStatementUtil.GetServiceUsageChargeByType(billStatement, ChargeType.BTG)?.ChargeAmount ?? 0M;
            decimal dataFromMonthlyCharges = btgCharges?.Sum(c => c.ChargeAmount) ?? 0M;

            return (dataFromAccount + dataFromMonthlyCharges).ToAmountWithDollarSignString();
        }

        /// <summary>
        /// Only UTD selects the UTD charges. Every other charge type that reaches here sums the
        /// UTD_PLUS monthly charges.
        /// </summary>
        private string GenerateUnlimitedSubtitle(BillStatement billStatement, ChargeType chargeType)
        {
            IEnumerable<MonthlyCharge> monthlyCharges = chargeType == ChargeType.UTD ? AccountLineUtil.GetMonthlyChargesByType(billStatement.AccountLines, ChargeType.UTD) : AccountLineUtil.GetMonthlyChargesByType(billStatement.AccountLines, ChargeType.UTD_PLUS);
            decimal totalGetMonthlyChargesByType = monthlyCharges?.Sum(c => c.ChargeAmount) ?? 0M;

            return totalGetMonthlyChargesByType.ToAmountWithDollarSignString();
        }

        private string GenerateWatchesSubtitle(BillStatement billStatement)
        {
            IEnumerable<MonthlyCharge> watchCharges = AccountLineUtil.GetMonthlyChargesByType(billStatement.AccountLines, ChargeType.SWAP);
            decimal totalGetMonthlyChargesByType = watchCharges?.Sum(c => c.ChargeAmount) ?? 0M;

            return totalGetMonthlyChargesByType.ToAmountWithDollarSignString();
        }

        /// <summary>
        /// Expanding one section collapses every other entry, so at most one stays expanded.
        /// Analytics fire only for user-initiated expansions. Any section whose details are not
        /// IsByTheGig is logged under the Unlimited page-section value.
        /// OnDisplayExpandableViewModel is invoked without a null check, so it must be assigned
        /// before any section can expand.
        /// </summary>
        public void OnExpanded(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            foreach (var item in LineItemsDictionary)
            {
                if (callingViewModel == item.Key)
                {
                    if (isUserInitiated)
                    {
                        string currentPageSectionName = item.Value.IsByTheGig ? AnalyticsConstants.Values.Billing.Statements.ByTheGig : AnalyticsConstants.Values.Billing.Statements.Unlimited;
                        var customDataVariables = new Dictionary<string, object>
                        {
                            { AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, currentPageSectionName }
                        };
                        AnalyticsManager.Track(_analyticsActionEventExpand, customDataVariables);
                    }
                    OnDisplayExpandableViewModel(item);
                }
                else
                {
                    // CollapseIfExpanded can lead back into OnCollapsed as a collapse that the
                    // user did not start, which then logs the auto-collapse event for that
                    // section.
                    item.Key.CollapseIfExpanded();
                }
            }
            // The parent handler is told after the inner sections are updated, and it receives
            // this whole view model, not the section that was clicked.
            ExpandedHandler?.OnExpanded(this);
        }

        /// <summary>
        /// Logs the collapse or auto-collapse event depending on isUserInitiated, then sends the
        /// section paired with a null details value so the view can clear the shown details. The
        /// parent ExpandedHandler is not notified here.
        /// </summary>
        public void OnCollapsed(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            foreach (var item in LineItemsDictionary)
            {
                if (callingViewModel == item.Key)
                {
                    if (isUserInitiated)
                    {
                        string currentPageSectionName = item.Value.IsByTheGig ? AnalyticsConstants.Values.Billing.Statements.ByTheGig : AnalyticsConstants.Values.Billing.Statements.Unlimited;
                        var customDataVariables = new Dictionary<string, object>
                        {
                            { AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, currentPageSectionName }
                        };
                        AnalyticsManager.Track(_analyticsActionEventCollapse, customDataVariables);
                    }
                    else
                    {
                        string currentPageSectionName = item.Value.IsByTheGig ? AnalyticsConstants.Values.Billing.Statements.ByTheGig : AnalyticsConstants.Values.Billing.Statements.Unlimited;
                        var customDataVariables = new Dictionary<string, object>
                        {
                            { AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, currentPageSectionName }
                        };
                        AnalyticsManager.Track(_analyticsActionEventAutoCollapse, customDataVariables);
                    }
                    KeyValuePair<ExpandableViewModel, BillingDataDetailsViewModel>
                        value = new KeyValuePair<ExpandableViewModel, BillingDataDetailsViewModel>(item.Key, null);
                    OnDisplayExpandableViewModel?.Invoke(value);
                }
            }
        }
    }
}
