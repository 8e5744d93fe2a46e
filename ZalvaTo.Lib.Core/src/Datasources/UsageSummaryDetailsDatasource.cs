/*
 * Turns per-country usage summaries into cell view models, either as one flat list or as one
 * section per country, depending on the constructor flag. For international long distance plans,
 * countries without voice usage are dropped and the rest keep only their voice entries before any
 * view model is built. Each country yields a header cell followed by one charges cell per summary
 * entry, ordered by activity type. In nested mode the header is element 0 of its section, and the
 * row accessors skip it using _headerViewModelOffset.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Collections.Generic;
using System.Linq;

namespace ZalvaTo.Lib.Core.Datasources
{
    public class UsageSummaryDetailsDatasource
    {
        private readonly bool _requiresFlatMap;
        private readonly UsagePlanType _usagePlanType;
        private List<BaseViewModel> _flatUsageSummaryDetailViewModels;
        private List<List<BaseViewModel>> _nestedUsageSummaryDetailViewModels;
        
        public UsageSummaryDetailsDatasource(IList<SummaryDataByCountry> dataByCountry, bool requiresFlatMap, UsagePlanType usagePlanType)
        {
            _requiresFlatMap = requiresFlatMap;
            _usagePlanType = usagePlanType;
            if (_usagePlanType == UsagePlanType.InternationalLongDistance)
            {
                dataByCountry = dataByCountry
                    .Where(usageSummary => usageSummary.SummaryData.Any(SummaryData => SummaryData.ActivitySummaryType == SummaryActivityType.Voice))
                    .ToList();
                // This replaces SummaryData on the items of the list that was passed in, so the
                // caller's objects also see the trimmed data.
                foreach (var countrySummary in dataByCountry)
                {
                    countrySummary.SummaryData = countrySummary.SummaryData.Where(summary => summary.ActivitySummaryType == SummaryActivityType.Voice)
                        .ToList();
                }
            }

            // Only one list is created and the other stays null; the accessors that use ?. return
            // null or 0 for it, because a comparison with a null count is false.
            if (_requiresFlatMap)
            {
                SetupFlatMapViewModels(dataByCountry);
            }
            else
            {
                SetupNestedViewModels(dataByCountry);
            }
        }

        #region Public

        public BaseViewModel GetViewModel(int index)
        {
            // Example: in nested mode the flat list is null, so null > index is false and null is
            // returned; an index past the end also gives null.
            return _flatUsageSummaryDetailViewModels?.Count > index ? _flatUsageSummaryDetailViewModels.ElementAt(index) : null;
        }

        public BaseViewModel GetChargesCellViewModel(int sectionIndex, int rowIndex)
        {
            if (sectionIndex >= _nestedUsageSummaryDetailViewModels?.Count)
            {
                return null;
            }
            var viewModels = _nestedUsageSummaryDetailViewModels.ElementAt(sectionIndex);

            // Row 0 is the first charges cell, which is element 1 of the section, because element
            // 0 is the country header.
            var index = rowIndex + _headerViewModelOffset;
            return viewModels.Count > index ? viewModels.ElementAt(index) : null;
        }

        public BaseViewModel GetCountryHeaderViewModel(int sectionIndex)
        {
            return _nestedUsageSummaryDetailViewModels?.Count > sectionIndex ? _nestedUsageSummaryDetailViewModels.ElementAt(sectionIndex).ElementAt(0) : null;
        }

        public int NestedRowViewModelCount(int sectionIndex)
        {
            // Example: a section holding a header and three charges cells reports 3 rows.
            return _nestedUsageSummaryDetailViewModels?.Count > sectionIndex ? _nestedUsageSummaryDetailViewModels.ElementAt(sectionIndex).Count - _headerViewModelOffset : 0;
        }

        // View Model Accessors

        public int FlatViewModelCount => _flatUsageSummaryDetailViewModels.Count;
        public int NestedSectionCount => _nestedUsageSummaryDetailViewModels.Count;

        #endregion

        #region Private

        // Setup

        private void SetupFlatMapViewModels(IList<SummaryDataByCountry> countryUsageSummaries)
        {
            _flatUsageSummaryDetailViewModels = new List<BaseViewModel>();
            foreach (var usageSummary in countryUsageSummaries)
            {
                // Entries are ordered by the enum value of their activity type, so the rows keep
                // the same type order in every country.
                var orderedSummaryData = usageSummary.SummaryData.OrderBy(d => d.ActivitySummaryType).ToList();
                AddCountryHeaderViewModel(usageSummary.Country);
                AddCountryChargesSummaryViewModels(orderedSummaryData);
            }
        }

        private void SetupNestedViewModels(IList<SummaryDataByCountry> countryUsageSummaries)
        {
            _nestedUsageSummaryDetailViewModels = new List<List<BaseViewModel>>();
            foreach (var usageSummary in countryUsageSummaries)
            {
                var countryViewModels = new List<BaseViewModel>();
                var orderedSummaryData = usageSummary.SummaryData.OrderBy(d => d.ActivitySummaryType).ToList();
                AddCountryHeaderViewModel(usageSummary.Country, countryViewModels);
                AddCountryChargesSummaryViewModels(orderedSummaryData, countryViewModels);
                _nestedUsageSummaryDetailViewModels.Add(countryViewModels);
            }
        }

        /// <summary>
        /// A null list means flat mode and appends to the shared flat list; nested setup passes the
        /// section list instead. The header's second text is empty.
        /// </summary>
        private void AddCountryHeaderViewModel(string countryName, List<BaseViewModel> viewModels = null)
        {
            var countryHeaderViewModel = new SingleElementCellViewModel(countryName, string.Empty);
            if (viewModels != null)
            {
                viewModels.Add(countryHeaderViewModel);
            }
            else
            {
                _flatUsageSummaryDetailViewModels.Add(countryHeaderViewModel);
            }
        }

        private void AddCountryChargesSummaryViewModels(List<SummaryData> countrySummaryData, List<BaseViewModel> viewModels = null)
        {
            foreach (var summaryData in countrySummaryData)
            {
                // The header text, detail text and cost string all come from UsageSummaryUtil, and
                // the activity type is passed along as well.
                var lineHeader = UsageSummaryUtil.DetermineLineHeader(summaryData.ActivitySummaryType);
                var lineInformationText = UsageSummaryUtil.DetermineLineInformationText(summaryData);
                var cost = UsageSummaryUtil.DetermineLineCost(summaryData.TotalCost);

                var viewModel = new ChargesSummaryCellViewModel(lineHeader, lineInformationText, cost,
                                                                summaryData.ActivitySummaryType);

                if (viewModels != null)
                {
                    viewModels.Add(viewModel);
                }
                else
                {
                    _flatUsageSummaryDetailViewModels.Add(viewModel);
                }
            }
        }

        /// <summary>
        /// The number of header cells at the start of each nested section; row indexes are shifted
        /// by this amount.
        /// </summary>
        private static int _headerViewModelOffset = 1;
        #endregion
    }
}
