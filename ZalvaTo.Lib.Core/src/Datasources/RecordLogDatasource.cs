/*
 * Builds and pages the cell view models for a list of usage records, in one of two shapes chosen
 * at construction: a flat list or a list of day groups. Each Update appends a page to the stored
 * records, regroups every stored record by calendar day and rebuilds the chosen shape from
 * scratch, newest day and newest record first. While fewer records have arrived than the reported
 * total, a show-more cell is appended. Tapping it calls PaginationAction with the running offset,
 * and the next Update strips that cell before adding more.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Datasources
{
    public class RecordLogDatasource
    {
        /// <summary>
        /// Chooses the shape: true fills only the flat list, false only the nested list, and the
        /// other list stays empty.
        /// </summary>
        private readonly bool _needsFlatmap;

        /// <summary>
        /// Running count of records received since the last Initialize. It is both the offset
        /// handed to PaginationAction and the value compared with TotalCount to decide whether more
        /// pages exist.
        /// </summary>
        private int _recordOffset;
        /// <summary>
        /// Every record received so far; each rebuild regroups this whole list, not just the latest
        /// page.
        /// </summary>
        private List<UsageDetailRecord> _records;
        private List<List<BaseViewModel>> _nestedRecordLogCellViewModels;
        private List<BaseViewModel> _flatMappedRecordLogCellElementsViewModels;

        public RecordLogDatasource(RecordLogActivityType activityType, bool needsFlatmap = true)
        {
            _needsFlatmap = needsFlatmap;
            ActivityType = activityType;
            // The offset, record list and view model lists are reset here; view model lists are
            // rebuilt on the next Update that carries records.
            Initialize();
        }

        #region Public

        public void Reset()
        {
            Initialize();
        }

        // Constants

        public RecordLogActivityType ActivityType { get; private set; }
        public RecordLogPlanType PlanType { get; set; }

        // Pagination

        public Func<int, Task> PaginationAction { get; set; }

        // View Model Accessors

        // Flat Map
        public int CellViewModelCount => _flatMappedRecordLogCellElementsViewModels?.Count ?? 0;

        // Nested
        public int CellModelGroupCount => _nestedRecordLogCellViewModels?.Count ?? 0;
        /// <summary>
        /// When the list is non-empty, an out-of-range groupIndex makes ElementAt throw rather than
        /// return 0.
        /// </summary>
        public int CellModelCountForGroup(int groupIndex)
        {
            // Returns 0 while no records have arrived, because the nested list stays empty until
            // the first non-empty page.
            if (_nestedRecordLogCellViewModels.Count > 0)
            {
                return _nestedRecordLogCellViewModels?.ElementAt(groupIndex)?.Count() ?? 0;
            }
            return 0;
        }

        // Update

        public BaseViewModel GetNestedCellViewModel(int groupIndex, int cellIndex)
        {
            if (CellModelCountForGroup(groupIndex) > 0)
            {
                return _nestedRecordLogCellViewModels?.ElementAt(groupIndex)?.ElementAt(cellIndex);
            }
            return null;
        }

        /// <summary>
        /// There is no bounds check: an index at or past CellViewModelCount throws, and in nested
        /// mode the flat list is empty, so any index throws.
        /// </summary>
        public BaseViewModel GetFlatMappedCellViewModel(int cellIndex)
        {
            return _flatMappedRecordLogCellElementsViewModels.ElementAt(cellIndex);
        }

        public void Update(UsageDetails details)
        {
            // Once an earlier page has brought records, the trailing show-more cell is removed
            // here, before new cells are built and before the show-more check runs again.
            if (_recordOffset > 0)
            {
                RemoveShowMoreViewModel();
            }

            if (details.CycleDetailRecords == null)
            {
                throw new InvalidOperationException("details.CycleDetailRecords is null");
            }

            // Example: TotalCount 50 with pages of 20, 20 and 10 moves the offset to 20, 40 and
            // 50, so show-more cells follow only the first two pages.
            _recordOffset += details.CycleDetailRecords.Count;

            // An empty page leaves the records and cells untouched, and only the show-more check
            // below runs.
            if (details.CycleDetailRecords.Count > 0)
            {
                details.CycleDetailRecords.ForEach(_records.Add);
                CreateRecordLogCellViewModels();
            }
            HandleShowMoreViewModel(details);
        }

        #endregion Public

        #region Private

        private void Initialize()
        {
            _recordOffset = 0;
            _records = new List<UsageDetailRecord>();
            _nestedRecordLogCellViewModels = new List<List<BaseViewModel>>();
            _flatMappedRecordLogCellElementsViewModels = new List<BaseViewModel>();
        }

        private void HandleShowMoreViewModel(UsageDetails usageDetails)
        {
            if (_recordOffset < usageDetails.TotalCount)
            {
                ShowMoreCellViewModel showMoreViewModel = new ShowMoreCellViewModel()
                {
                    ShowMoreAction = FetchMoreRecords
                };
                if (_needsFlatmap)
                {
                    _flatMappedRecordLogCellElementsViewModels.Add(showMoreViewModel);
                }
                else
                {
                    _nestedRecordLogCellViewModels.Add(new List<BaseViewModel> { showMoreViewModel });
                }
            }
        }
        
        private void CreateRecordLogCellViewModels()
        {
            // Days are sorted ascending and then reversed, so the newest calendar day comes first.
            var groupings = _records.GroupBy(@record => @record.ActivityTimestamp.Date)
                                    .OrderBy(grouping => grouping.Key)
                                    .Reverse()
                                    .ToList();
            if (_needsFlatmap)
            {
                _flatMappedRecordLogCellElementsViewModels = new List<BaseViewModel>();
                for (var i = 0; i <= groupings.Count - 1; i++)
                {
                    var grouping = groupings.ElementAt(i);
                    // Only the last grouping, which is the oldest day, may mark its final record
                    // as the end of the whole list.
                    AddOrderedFlatMappedViewModelsForGrouping(grouping, i == groupings.Count - 1);
                }
            }
            else
            {
                _nestedRecordLogCellViewModels = new List<List<BaseViewModel>>();
                groupings.ForEach(AddOrderedNestedViewModelsForGrouping);
            }
        }

        private void AddOrderedNestedViewModelsForGrouping(IGrouping<DateTime, UsageDetailRecord> grouping)
        {
            var maxCount = grouping.Count() - 1;
            var orderedItems = grouping.OrderBy(@record => @record.ActivityTimestamp).Reverse();

            var nestedGroupingViewModels = new List<BaseViewModel>();
            for (var i = 0; i <= maxCount; i++)
            {
                var viewModel = RecordLogCellViewModel.NewInstance(orderedItems.ElementAt(i));
                if (i == 0)
                {
                    viewModel.IsFirstInGroup = true;
                }
                // The |= keeps any true value already set on the new view model and adds one for
                // the last item, so a one-record day is both first and last.
                viewModel.IsLastInGroup |= (i == maxCount);
                nestedGroupingViewModels.Add(viewModel);
            }
            _nestedRecordLogCellViewModels.Add(nestedGroupingViewModels);
        }

        private void AddOrderedFlatMappedViewModelsForGrouping(IGrouping<DateTime, UsageDetailRecord> grouping, bool isLastGroupingInList)
        {
            var maxCount = grouping.Count() - 1;
            var orderedItems = grouping.OrderBy(@record => @record.ActivityTimestamp).Reverse().ToList();

            for (var i = 0; i <= maxCount; i++)
            {
                var isLastInGroup = i == maxCount;
                if (i == 0)
                {
                    // Each day starts with a date header cell built from its first, newest
                    // record's timestamp, so the flat list interleaves header cells and record
                    // cells.
                    var singleElementViewModel = new SingleElementCellViewModel(orderedItems[i].ActivityTimestamp.ToShortMonthAndDayNumericString(),
                                                                                orderedItems[i].ActivityTimestamp.ToFullMonthAndDayString());
                    _flatMappedRecordLogCellElementsViewModels.Add(singleElementViewModel);
                }
                // The flags are first in day, last in day, and last in the whole list; the last
                // one is true only for the final record of the oldest day.
                var viewModel = RecordLogCellViewModel.NewInstance(orderedItems[i], i == 0, isLastInGroup, isLastGroupingInList && isLastInGroup);
                _flatMappedRecordLogCellElementsViewModels.Add(viewModel);
            }
        }

        /// <summary>
        /// This reads _recordOffset at tap time, so the offset is the count received so far.
        /// Nothing happens when PaginationAction is unset, and the returned Task is not awaited.
        /// </summary>
        private void FetchMoreRecords()
        {
            PaginationAction?.Invoke(_recordOffset);
        }

        private void RemoveShowMoreViewModel()
        {
            if (_needsFlatmap)
            {
                _flatMappedRecordLogCellElementsViewModels.RemoveAt(CellViewModelCount - 1);
            }
            else
            {
                var lastGroupingIndex = CellModelGroupCount - 1;
                var lastGroupingLastItemIndex = CellModelCountForGroup(lastGroupingIndex) - 1;
                if (lastGroupingIndex > 0 && lastGroupingLastItemIndex > 0)
                {
                    _nestedRecordLogCellViewModels?.ElementAt(lastGroupingIndex)?.RemoveAt(lastGroupingLastItemIndex);
                }
            }
        }

        #endregion

    }
}
