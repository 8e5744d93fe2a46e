/*
 * Runs a type-ahead country search. Edits to SearchQuery are throttled and de-duplicated, then fed
 * to a ReactiveCommand that queries ICountryService. The service is called only when the query has
 * at least three characters and is not all whitespace. Results are sorted by name, wrapped in cell
 * view models wired to OnCountrySelected, and delivered with a result-count message through
 * OnSearchCompleted. Each search that reaches the service is timed with IDateProvider and reported
 * to analytics with up to five result entries.
 */
using System;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Helpers;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class CountrySearchViewModel : ScreenViewModel
    {
        private static readonly string TAG = typeof(CountrySearchViewModel).Name;

        const double SearchThrottleSeconds = 0.5;

        readonly ICountryService _countryService;
        readonly IDateProvider _dateProvider;

        public CountrySearchViewModel(ICountryService countryService, IDateProvider dateProvider)
        {
            _countryService = countryService;
            _dateProvider = dateProvider;
            // The pipeline is wired here, so query changes are observed from construction on.
            SetupSearch();
        }

        string _searchQuery;
        public string SearchQuery
        {
            get { return _searchQuery; }
            set { SetProperty(ref _searchQuery, value); }
        }

        public string SearchHint { get { return LocalizedStrings.Countries_SearchHint; } }

        public Action<string, IList<CountryCellViewModel>> OnSearchCompleted { get; set; }

        public Action<string> OnCountrySelected { get; set; }

        public string UpAccessibilityLabel { get { return LocalizedStrings.Country_UpIndicator; } }

        public string Title { get { return LocalizedStrings.Countries_SearchHint; } }

        CountryCellViewModel _countryCellViewModel;
        public CountryCellViewModel CountryCellViewModel
        {
            get { return _countryCellViewModel; }
            set { SetProperty(ref _countryCellViewModel, value); }
        }

        void SetupSearch()
        {
            var searchCommand = ReactiveCommand.CreateFromTask<string>(query => Search(query));

			// Exceptions thrown by Search surface on ThrownExceptions. Subscribing here logs them,
			// so they are not left to ReactiveUI's default exception handler.
			searchCommand.ThrownExceptions.Subscribe(ex =>
			{
				Logger.Error(TAG, "SetupSearch() Failed: ", ex);
			});

            // A value reaches the command only after 0.5 seconds with no further change. A settled
            // value equal to the previous one is dropped. For example, deleting and retyping the
            // last letter of "fra" within the window starts no new search.
            this.WhenAnyValue(vm => vm.SearchQuery)
                .Throttle(TimeSpan.FromSeconds(SearchThrottleSeconds), RxApp.MainThreadScheduler)
                .DistinctUntilChanged()
                .InvokeCommand(searchCommand);
        }

        async Task Search(string query)
        {
            IList<Country> countries = new List<Country>();

            DateTime? startTimestamp = null;
            // Length is measured before trimming. "ab" skips the service and yields an empty
            // message, while "  a" passes and searches for "a".
            var showResults = (query?.Length ?? 0) > 2;

            if (!string.IsNullOrWhiteSpace(query) && showResults)
            {
                startTimestamp = _dateProvider.Now;

                countries = await _countryService.SearchCountries(query.Trim());
            }

            if (startTimestamp != null)
            {
                // Tracking records the current SearchQuery property and runs before sorting, so
                // the reported entries follow the service's order.
                TrackSearchResults(SearchQuery, countries, startTimestamp.Value);
            }
                
            var resultsCountMessage = GetResultsCountMessage(countries, showResults, query);
            // The null-conditional here and the fallback list below mean OnSearchCompleted always
            // receives a list. That list is empty when the service returned null.
            var countryCellViewModels =
                countries?.OrderBy(country => country.Name)
                          .Select(country => CountryCellViewModel.NewInstance(country, OnCountrySelected))
                          .ToList();
            OnSearchCompleted?.Invoke(resultsCountMessage, countryCellViewModels ?? new List<CountryCellViewModel>());
        }

        /// <summary>
        /// One result gives the singular string, and more give the count format, so 7 results fill
        /// in 7. Zero or null results give the no-results format with the query when the query was
        /// long enough, otherwise an empty string.
        /// </summary>
        string GetResultsCountMessage(IList<Country> countries, bool showResults, string searchQuery)
        {
            if (countries != null)
            {
                if (countries.Count == 1)
                    return LocalizedStrings.Countries_SingleResult;
                else if (countries.Count > 1)
                    return string.Format(LocalizedStrings.Countries_ResultsFormat, countries.Count);
            }
            return showResults ? string.Format(LocalizedStrings.Countries_NoResults, searchQuery) : string.Empty;
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.CountrySearch.PageView;

        protected override bool HasOnlyPreloadedData => true;

        const int topFiveResults = 5;
		const string searchResultsIdType = "melleRiaileCountrySearchContent";
		const string searchResultFacet = "countrySearch";

		private void TrackSearchResults(string query, IList<Country> countries, DateTime startTimestamp)
		{
			var endTimestamp = _dateProvider.Now;
            // Elapsed milliseconds are truncated by the int cast below, so 812.7 becomes 812.
            var responseTime = (endTimestamp - startTimestamp).TotalMilliseconds;

			var trackingData = new Dictionary<String, object>
			{
				{ AnalyticsConstants.Variables.CountrySearch.SearchText, query },
                { AnalyticsConstants.Variables.CountrySearch.ResponseTime, (int) responseTime}
			};

            // An empty or null list sends the no-results event carrying only the query and the
            // response time.
            if (countries == null || countries.Count == 0)
            {
                AnalyticsManager.Track(AnalyticsConstants.EventNames.CountrySearch.SearchNoResults, trackingData);
            } 
            else 
			{
				// Caps reported entries at five, so 8 results report 5 and 3 results report 3.
				int resultCount = countries.Count <= topFiveResults ? countries.Count : topFiveResults;

                if (resultCount > 0)
                {
                    var searchResults = new List<Dictionary<string, object>>();
    				for (int x = 0; x < resultCount; x++)
    				{
    					// Each entry carries the country name, the fixed id type and facet
    					// constants, and the country id.
    					var searchItem = new Dictionary<String, object>
    					{
                            { AnalyticsConstants.Variables.CountrySearch.Id, countries[x].Name },
    						{ AnalyticsConstants.Variables.CountrySearch.IdType, searchResultsIdType },
    						{ AnalyticsConstants.Variables.CountrySearch.Facet, searchResultFacet },
    						{ AnalyticsConstants.Variables.CountrySearch.Name, countries[x].Id }
    					};
    					searchResults.Add(searchItem);
    				}
    				trackingData.Add(AnalyticsConstants.Variables.Common.ResultsCount, resultCount);
    				trackingData.Add(AnalyticsConstants.Variables.CountrySearch.SearchResults, searchResults.ToArray());
    				AnalyticsManager.Track(AnalyticsConstants.EventNames.CountrySearch.SearchResults, trackingData);
                }
			}
			// The closed event fires after every tracked search, whichever branch ran.
			AnalyticsManager.Track(AnalyticsConstants.EventNames.CountrySearch.SearchClosed, null);
		}
	}
}
