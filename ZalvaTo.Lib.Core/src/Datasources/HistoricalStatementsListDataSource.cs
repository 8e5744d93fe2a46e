/*
 * Groups historic bill statements into overdue, scheduled and paid sections and builds the header
 * and row view models that a list shows. Setup must run first: it keeps only the non-empty groups
 * in that fixed order, clears earlier results, and fills either one flat list (Android, with
 * headers interleaved between rows) or one list per section whose element 0 is the header. The
 * getters index into whichever structure was built and return null or 0 when an index is past the
 * end. Row taps go to one of two public callbacks, depending on whether the statement is a plan
 * upgrade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.Datasources
{
    public class HistoricalStatementsListDataSource
    {
        /// <summary>
        /// Each nested section stores its header at index 0, so row indexes are shifted by one when
        /// a section is read.
        /// </summary>
        private const int _headerViewModelOffset = 1;
        private readonly List<BaseViewModel> _flatStatementOverviewsViewModels = new List<BaseViewModel>();
        private readonly List<List<BaseViewModel>> _nestedStatementOverviewsViewModels = new List<List<BaseViewModel>>();
        /// <summary>
        /// Resolved from the dependency container when the instance is created; Setup reads its
        /// Platform to pick the layout.
        /// </summary>
        private readonly IDeviceManager _deviceManager = DependencyContainer.Get<IDeviceManager>();
        private List<IList<HistoricBillStatementOverview>> _statementOverviews = new List<IList<HistoricBillStatementOverview>>();
        /// <summary>
        /// These fields are kept so DetermineStatementStatusTypeAndHeaderText can identify a group
        /// by reference rather than by content.
        /// </summary>
        private IList<HistoricBillStatementOverview> _overDueBillStatementOverviews;
        private IList<HistoricBillStatementOverview> _openedBillStatementOverviews;
        private IList<HistoricBillStatementOverview> _paidBillStatementOverviews;

        public int FlatViewModelCount => _flatStatementOverviewsViewModels?.Count ?? 0;

        public int NestedSectionCount => _nestedStatementOverviewsViewModels?.Count ?? 0;

        public Action<HistoricBillStatementOverview> OnMonthlyRecurringChargeElementSelected { get; set; }

        public Action<HistoricBillStatementOverview> OnPlanUpgradeElementSelected { get; set; }

        /// <summary>
        /// Each argument must be non-null, because ValidStatementOverviews calls ToList on all
        /// three. Calling Setup again rebuilds everything from the new lists.
        /// </summary>
        public void Setup(IList<HistoricBillStatementOverview> overDueBillStatementOverviews,
                          IList<HistoricBillStatementOverview> openedBillStatementOverviews,
                          IList<HistoricBillStatementOverview> paidBillStatementOverviews)
        {
            _overDueBillStatementOverviews = overDueBillStatementOverviews;
            _openedBillStatementOverviews = openedBillStatementOverviews;
            _paidBillStatementOverviews = paidBillStatementOverviews;

            _statementOverviews = ValidStatementOverviews();

            _nestedStatementOverviewsViewModels?.Clear();
            _flatStatementOverviewsViewModels?.Clear();

            // Only one structure is filled per Setup: Android gets the flat list and every other
            // platform gets nested sections, so the other set of getters returns null or 0.
            if (_deviceManager.Platform == DeviceOSType.Android)
            {
                SetupFlatMapViewModels(_statementOverviews);
                return;
            }

            SetupNestedViewModels(_statementOverviews);
        }

        public BaseViewModel GetFlatMapHeaderOrCellViewModel(int index)
        {
            // Example: with one overdue header and two rows the flat list has 3 entries, so index
            // 3 returns null.
            if (_flatStatementOverviewsViewModels?.Count <= index)
            {
                return null;
            }

            return _flatStatementOverviewsViewModels.ElementAt(index);
        }

        public int GetNestedRowViewModelCount(int sectionIndex)
        {
            if (_nestedStatementOverviewsViewModels?.Count <= sectionIndex)
            {
                return 0;
            }

            // The header is excluded: a section holding a header and four statements reports 4
            // rows.
            return _nestedStatementOverviewsViewModels.ElementAt(sectionIndex).Count - _headerViewModelOffset;
        }

        public BaseViewModel GetNestedCellViewModel(int sectionIndex, int rowIndex)
        {
            if (_nestedStatementOverviewsViewModels?.Count <= sectionIndex)
            {
                return null;
            }

            var viewModels = _nestedStatementOverviewsViewModels.ElementAt(sectionIndex);

            // rowIndex 0 maps to element 1, the first statement after the header.
            if (viewModels.Count <= rowIndex + _headerViewModelOffset)
            {
                return null;
            }

            return viewModels.ElementAt(rowIndex + _headerViewModelOffset);
        }

        public BaseViewModel GetNestedHeaderViewModel(int sectionIndex)
        {
            if (_nestedStatementOverviewsViewModels?.Count <= sectionIndex)
            {
                return null;
            }

            // Element 0 always exists because every section is built with its header first.
            return _nestedStatementOverviewsViewModels.ElementAt(sectionIndex).ElementAt(0); // Header Viewmodel
        }

        private void MonthlyRecurringChargeElementSelected(HistoricBillStatementOverview overview)
        {
            OnMonthlyRecurringChargeElementSelected?.Invoke(overview);
        }
        
        private void PlanUpgradeElementSelected(HistoricBillStatementOverview overview)
        {
            OnPlanUpgradeElementSelected?.Invoke(overview);
        }

        /// <summary>
        /// Matches by reference, since == on IList compares object identity, so only the exact
        /// lists passed to Setup are recognised and any other list throws. If one list object was
        /// passed for two groups, the earlier check wins.
        /// </summary>
        private (string headerCellText, StatementStatusType statementStatusType) DetermineStatementStatusTypeAndHeaderText(IList<HistoricBillStatementOverview> historicBillStatementOverviews)
        {
            if (_overDueBillStatementOverviews != null && historicBillStatementOverviews == _overDueBillStatementOverviews)
            {
                return (LocalizedStrings.BillStatement_HistoricalList_PastDue, StatementStatusType.Overdue);
            }

            if (_openedBillStatementOverviews != null && historicBillStatementOverviews == _openedBillStatementOverviews)
            {
                return (LocalizedStrings.BillStatement_HistoricalList_Scheduled, StatementStatusType.Opened);
            }

            if (_paidBillStatementOverviews != null && historicBillStatementOverviews == _paidBillStatementOverviews)
            {
                return (LocalizedStrings.BillStatement_HistoricalList_Paid, StatementStatusType.Paid);
            }

            throw new Exception($"{nameof(DetermineStatementStatusTypeAndHeaderText)}() - Invalid {nameof(IList<HistoricBillStatementOverview>)} Passed");
        }

        /// <summary>
        /// Preserves the overdue, opened, paid order and drops empty groups, so no section gets a
        /// header without rows. ToList copies each list only to count it.
        /// </summary>
        private List<IList<HistoricBillStatementOverview>> ValidStatementOverviews()
        {
            var statementOverviews = new List<IList<HistoricBillStatementOverview>>();

            if (_overDueBillStatementOverviews.ToList().Count > 0)
            {
                statementOverviews.Add(_overDueBillStatementOverviews);
            }

            if (_openedBillStatementOverviews.ToList().Count > 0)
            {
                statementOverviews.Add(_openedBillStatementOverviews);
            }

            if (_paidBillStatementOverviews.ToList().Count > 0)
            {
                statementOverviews.Add(_paidBillStatementOverviews);
            }

            return statementOverviews;
        }

        /// <summary>
        /// Builds one inner list per group: the header first, then one cell per statement.
        /// </summary>
        private void SetupNestedViewModels(List<IList<HistoricBillStatementOverview>> listOfStatementOverviews)
        {
            foreach (var statementOverviews in listOfStatementOverviews)
            {
                var statementOverviewsViewModels = new List<BaseViewModel>();

                var (headerCellText, statementStatusType) = DetermineStatementStatusTypeAndHeaderText(statementOverviews);

                AddHeadingCellViewModel(headerCellText, statementOverviewsViewModels);
                AddStatementsCellViewModels(statementOverviews, statementStatusType, statementOverviewsViewModels);

                _nestedStatementOverviewsViewModels.Add(statementOverviewsViewModels);
            }
        }

        /// <summary>
        /// Headers and cells are appended to the shared flat list in sequence, for example [overdue
        /// header, 2 cells, paid header, 1 cell].
        /// </summary>
        private void SetupFlatMapViewModels(List<IList<HistoricBillStatementOverview>> listOfStatementOverviews)
        {
            foreach (var statementOverviews in listOfStatementOverviews)
            {
                var (headerCellText, statementStatusType) = DetermineStatementStatusTypeAndHeaderText(statementOverviews);

                AddHeadingCellViewModel(headerCellText);
                AddStatementsCellViewModels(statementOverviews, statementStatusType);
            }
        }

        /// <summary>
        /// A null target list means the flat list; the nested path passes its own section list.
        /// </summary>
        private void AddHeadingCellViewModel(string headerText = null, List<BaseViewModel> nestedHeadingviewModels = null)
        {
            (nestedHeadingviewModels ?? _flatStatementOverviewsViewModels).Add(new SingleHeadingCellViewModel(headerText));
        }

        private void AddStatementsCellViewModels(IList<HistoricBillStatementOverview> historicBillStatementOverviews,
                                                 StatementStatusType statementStatusType,
                                                 List<BaseViewModel> nestedCellviewModels = null )
        {
            // Cells are collected first and then added with one AddRange to the chosen target.
            var tpl = new List<StatementsCellViewModel>();

            foreach (var o in historicBillStatementOverviews)
            {
                // The first statement gets top spacing and the last gets a bottom divider; a
                // one-item group gets both.
                var needTopCellSpace = o == historicBillStatementOverviews.First();
                var needBottomCellDivider = o == historicBillStatementOverviews.Last();

                var vm = new StatementsCellViewModel(o, statementStatusType, needTopCellSpace, needBottomCellDivider);

                // Plan-upgrade statements raise OnPlanUpgradeElementSelected, and every other type
                // raises OnMonthlyRecurringChargeElementSelected. The handlers read the public
                // actions at tap time, so callbacks assigned after Setup still fire.
                if (o.Type == StatementType.PlanUpgrade)
                {
                    vm.OnElementSelected = PlanUpgradeElementSelected;
                }
                else
                {
                    vm.OnElementSelected = MonthlyRecurringChargeElementSelected;
                }

                tpl.Add(vm);
            }

            (nestedCellviewModels ?? _flatStatementOverviewsViewModels).AddRange(tpl);
        }
    }
}
