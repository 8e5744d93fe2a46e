/*
 * Builds the current-usage view model from an activity summary. It produces the statement total
 * text, a CurrentBillViewModel, and a dictionary in Lines that maps each plan row to the line rows
 * shown under it. An account with exactly one line gets a single row with no chevron and no child
 * lines. Other accounts get one PlanExpandableViewModel per plan group that has lines on the
 * account, and the result is passed through PlansDTOUtil.SortLineOverviewDictionary. Each
 * expandable row receives this object as its handler, so OnExpanded and OnCollapsed run when it
 * opens or closes. Those methods track analytics and hand the row's lines, or an empty list, to
 * OnDisplayExpandableViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class CurrentUsageViewModel : BaseViewModel, Handlers.Interfaces.IExpandableHandler
    {
        #region Properties

        public string DollarSign { get; set; }
        public string TotalCostSoFarText { get; set; }
        public string TotalCostSoFarValue { get; set; }
        public string TotalSoFarAccessibilityLabel { get; set; }
        public CurrentBillViewModel CurrentBillViewModel { get; set; }
        public string DataUsageTitle { get; set; }
        public string DataUsageDescription { get; set; }

        /// <summary>
        /// Keys are row view models: a SingleElementViewModel for a one-line account, otherwise
        /// PlanExpandableViewModel instances. Values are the line rows under each key; the one-line
        /// row's value is null.
        /// </summary>
        public Dictionary<BaseViewModel, List<LineOverviewViewModel>> Lines { get; set; }
        /// <summary>
        /// Set by the view to display a row's children. A pair with an empty list means the lines
        /// under that row should be hidden.
        /// </summary>
        public Action<KeyValuePair<BaseViewModel, List<LineOverviewViewModel>>> OnDisplayExpandableViewModel { get; set; }
        #endregion

        #region Constructor

        public CurrentUsageViewModel(ActivitySummaryDTO summary, Dictionary<string, List<PlanType>> planGroups,
            Dictionary<PlanType, string> plannedGroupCopyText, List<string> planGroupSortOrder)
        {
            DollarSign = LocalizedStrings.DollarSign;
            TotalCostSoFarText = LocalizedStrings.Activity_MobileTotalSoFar;
            // The total is converted with its default ToString and no currency formatting. The
            // dollar sign is kept separately in DollarSign.
            TotalCostSoFarValue = summary.StatementTotal.ToString();
            // For example, with text "Total so far", sign "$" and value "42.5", the label reads
            // "Total so far $42.5".
            TotalSoFarAccessibilityLabel = $"{TotalCostSoFarText} {DollarSign}{TotalCostSoFarValue}";
            Lines = SetupLinesDictionary(summary, planGroups, plannedGroupCopyText, planGroupSortOrder);
            CurrentBillViewModel = new CurrentBillViewModel(summary, false);
            DataUsageTitle = LocalizedStrings.Usage_Title;
            DataUsageDescription = LocalizedStrings.Usage_Description;
        }

        #endregion

        #region Create ViewModels

        /// <summary>
        /// Keeps only the summaries with the given plan type and wraps each in a
        /// LineOverviewViewModel with both flags false. Returns an empty list when no line has that
        /// type.
        /// </summary>
        private List<LineOverviewViewModel> CreateLineUsageViewModels(PlanType planType, List<LineSummary> summaries)
        {
            return summaries
                    .ToList()
                    .Where(usage => usage.PlanType == planType)
                    .ToList()
                    .Select((LineSummary, index) => new LineOverviewViewModel(LineSummary, false, false))
                    .ToList();
        }

        /// <summary>
        /// Gathers the lines of every plan type in a group, then sorts them by LineName across the
        /// whole group, so the types end up interleaved. For example, "Zed" (type A) and "Amy"
        /// (type B) become ["Amy", "Zed"]: Amy gets top spacing and Zed gets bottom spacing. With a
        /// single line, both flags land on that one item.
        /// </summary>
        private List<LineOverviewViewModel> CreateLineUsageViewModels(List<PlanType> planTypes, List<LineSummary> lineSummaries)
        {
            var linesToReturn = new List<LineOverviewViewModel>();
            foreach (var type in planTypes)
            {
                linesToReturn.AddRange(CreateLineUsageViewModels(type, lineSummaries));
            }
            // First and Last throw on an empty sequence, so an empty group is returned without any
            // spacing flags.
            if (linesToReturn.Count > 0)
            {
                linesToReturn = linesToReturn.OrderBy(x => x.LineName).ToList();
                linesToReturn.First().HasTopSpacingView = true;
                linesToReturn.Last().HasBottomSpacingView = true;
            }
            return linesToReturn;
        }

        #endregion

        #region Helpers

        private Dictionary<BaseViewModel, List<LineOverviewViewModel>> SetupLinesDictionary(ActivitySummaryDTO summary,
            Dictionary<string, List<PlanType>> planGroups, Dictionary<PlanType, string> plannedGroupCopyText, List<string> planGroupSortOrder)
        {
            // Exactly one line summary takes the single-row path, which is left unsorted. Zero
            // lines or two or more lines take the grouped path and are sorted.
            return summary.LineSummaries.Count == 1 ? SetupOneLineAccount(summary, planGroups, plannedGroupCopyText) :
                PlansDTOUtil.SortLineOverviewDictionary(SetupMultiLineAccount(summary, planGroups, plannedGroupCopyText, planGroupSortOrder));
        }

        /// <summary>
        /// Builds the single row from two parts. The title is the copy text for the only line's
        /// plan type. The size is the total usage of the whole summary, from CalculateTotalUsage.
        /// The row hides its chevron and is stored with a null list because it has nothing to
        /// expand.
        /// </summary>
        private Dictionary<BaseViewModel, List<LineOverviewViewModel>> SetupOneLineAccount(ActivitySummaryDTO summary,
            Dictionary<string, List<PlanType>> planGroups, Dictionary<PlanType, string> plannedGroupCopyText)
        {
            var linesDictionary = new Dictionary<BaseViewModel, List<LineOverviewViewModel>>();
            var oneLine = summary.LineSummaries.FirstOrDefault();
            // Looks up the copy text with null as the fallback argument, then drops its last
            // character through TrimLastCharacter. The multi-line path does not trim.
            var planName = plannedGroupCopyText.GetValue(oneLine.PlanType, null).TrimLastCharacter();
            var size = LineUsageUtil.PrettyPrintUsage(UsageSummaryUtil.CalculateTotalUsage(summary));
            var lineViewModel = new SingleElementViewModel(planName, size, false, false, false, false, "") { HidesChevron = true };
            linesDictionary.Add(lineViewModel, null);
            return linesDictionary;
        }

        /// <summary>
        /// Walks planGroups in its enumeration order and builds one expandable row for each group
        /// that has at least one of the account's plan types. The title comes from the copy text of
        /// the group's first plan type. FRPSortOrder is the group key's position in
        /// planGroupSortOrder, or -1 when the key is absent.
        /// </summary>
        private Dictionary<BaseViewModel, List<LineOverviewViewModel>> SetupMultiLineAccount(ActivitySummaryDTO summary,
            Dictionary<string, List<PlanType>> planGroups, Dictionary<PlanType, string> plannedGroupCopyText, List<string> planGroupSortOrder)
        {
            var linesDictionary = new Dictionary<BaseViewModel, List<LineOverviewViewModel>>();
            // The distinct plan types present on the account, used to skip groups with no lines.
            var distinctAccountPlans = summary.LineSummaries.Select(line => line.PlanType).Distinct().ToList();
            foreach (KeyValuePair<string, List<PlanType>> entry in planGroups)
            {
                if (entry.Value.Any(item => distinctAccountPlans.Contains(item)))
                {
                    var planName = plannedGroupCopyText.GetValue(entry.Value.FirstOrDefault(), null);
                    var count = summary.LineSummaries.Count(line => entry.Value.Contains(line.PlanType));
                    // For example, title "Unlimited" with 3 matching lines gives "Unlimited (3)".
                    var planLineCount = string.Format("{0} ({1})", planName, count);
                    // Data usage is totalled only over the plan types in this group.
                    var planTotalUsageInMB = LineUsageUtil.PrettyPrintUsage(UsageSummaryUtil.CalculateTotalDataUsage(summary, entry.Value));
                    // Passing this as the handler routes the row's expand and collapse events to
                    // OnExpanded and OnCollapsed.
                    var expandableViewModel = new PlanExpandableViewModel(planName, planLineCount, this, planTotalUsageInMB)
                    {
                        FRPSortOrder = planGroupSortOrder.IndexOf(entry.Key)
                    };
                    var linesInPlan = CreateLineUsageViewModels(entry.Value, summary.LineSummaries);
                    linesDictionary.Add(expandableViewModel, linesInPlan);
                }
            }
            return linesDictionary;
        }
        #endregion

        #region Expandable Delegate Implementation
        /// <summary>
        /// Loops over every row. The row matching the caller tracks an expand event (only when the
        /// user initiated it) and sends its stored lines to the view. Every other row is asked to
        /// collapse if it is expanded, so at most one group stays open.
        /// </summary>
        public void OnExpanded(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            foreach (KeyValuePair<BaseViewModel, List<LineOverviewViewModel>> item in Lines)
            {
                // The as cast yields null for any key that is not a PlanExpandableViewModel, so
                // such keys never match the caller.
                if (callingViewModel == item.Key as PlanExpandableViewModel)
                {
                    if (isUserInitiated)
                    {
                        Dictionary<string, object> analyticsData = new Dictionary<string, object>() {
                            { AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, (callingViewModel as PlanExpandableViewModel).PlanSectionName }
                        };
                        AnalyticsManager.Track(
                            AnalyticsConstants.EventNames.Activity.ActivityExpandAction, analyticsData);
                    }

                    OnDisplayExpandableViewModel?.Invoke(item);
                }
                else
                {
                    (item.Key as ExpandableViewModel).CollapseIfExpanded();
                }
            }
        }
        /// <summary>
        /// Tracks a collapse for the matching row in both cases, with a different event name for
        /// user and automatic collapses. It then tells the view to show no lines for that row.
        /// </summary>
        public void OnCollapsed(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            foreach (KeyValuePair<BaseViewModel, List<LineOverviewViewModel>> item in Lines)
            {
                if (callingViewModel == item.Key as PlanExpandableViewModel)
                {
                    Dictionary<string, object> analyticsData = new Dictionary<string, object>() {
                        { AnalyticsConstants.Variables.PageSection.CurrentPageSectionName, (callingViewModel as PlanExpandableViewModel).PlanSectionName }
                    };

                    var eventName = isUserInitiated
                        ? AnalyticsConstants.EventNames.Activity.ActivityCollapseAction
                        : AnalyticsConstants.EventNames.Activity.ActivityAutoCollapseAction;
                    AnalyticsManager.Track(eventName, analyticsData);

                    // A new pair with an empty list is sent so the lines stored in Lines stay
                    // intact for the next expand.
                    KeyValuePair<BaseViewModel, List<LineOverviewViewModel>> kvp = new KeyValuePair<BaseViewModel, List<LineOverviewViewModel>>(item.Key, new List<LineOverviewViewModel>());
                    OnDisplayExpandableViewModel?.Invoke(kvp);
                }
            }
        }

        /// <summary>
        /// For each key whose exact runtime type is PlanExpandableViewModel, it first clears the
        /// row's lines in the view, then marks the row not expanded. Nothing is tracked in
        /// analytics here.
        /// </summary>
        public void CollapseAllExpandableViews()
        {
            foreach (KeyValuePair<BaseViewModel, List<LineOverviewViewModel>> item in Lines)
            {
                if (item.Key.GetType() == typeof(PlanExpandableViewModel))
                {
                    KeyValuePair<BaseViewModel, List<LineOverviewViewModel>> kvp = new KeyValuePair<BaseViewModel, List<LineOverviewViewModel>>(item.Key, new List<LineOverviewViewModel>());
                    OnDisplayExpandableViewModel?.Invoke(kvp);
                    (item.Key as ExpandableViewModel).SetExpanded(false);
                }
            }
        }

        #endregion
    }
}
