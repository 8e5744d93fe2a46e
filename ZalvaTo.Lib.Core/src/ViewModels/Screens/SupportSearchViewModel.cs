/*
 * Runs support-article search as the user types. Changes to SearchQuery are throttled, moved to
 * the main thread and fed into a command that calls the support service and hands a new
 * SupportArticleDatasource to OnSupportArticleDatasourceUpdated. Start must run first, because it
 * wires the no-results view model's handlers, subscribes the search pipeline and loads recommended
 * articles for the empty state. Each search whose query is longer than two characters is reported
 * to analytics with its response time and up to five results. These reports are grouped under a
 * search id that a blank query renews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI.SourceGenerators;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// A view model for a support page.
    /// </summary>
    public partial class SupportSearchViewModel : ScreenViewModel
    {
        /// <summary>
        /// A query is searched only after half a second without another change; a new change within
        /// that window restarts the wait and drops the earlier value.
        /// </summary>
        private const double SearchThrottleSeconds = 0.5;
        /// <summary>
        /// Caps the per-article entries sent with a results event, while ResultsCount still reports
        /// the full count.
        /// </summary>
        private const int MaxArticlesToBeTracked = 5;
        /// <summary>
        /// These two values are sent unchanged as the id type and facet of every tracked article
        /// entry.
        /// </summary>
        private const string SearchResultsIdType = "melleRiaileSupportSearchContent";
        private const string SearchResultFacet = "supportSearch";
        /// <summary>
        /// Kept across searches until the next blank query replaces it, so consecutive searches
        /// made without clearing the box report the same id.
        /// </summary>
        private string _analyticsSearchId;
        private readonly ReactiveCommand<string, Unit> _searchCommand;
        private readonly ISupportService _supportService;
        private readonly IDateProvider _dateProvider;
        private readonly IGuidProvider _guidProvider;
        private readonly string TAG = typeof(SupportSearchViewModel).Name;

        public SupportSearchViewModel(
            ISupportService supportService,
            IDateProvider dateProvider,
            IGuidProvider guidProvider)
        {
            _supportService = supportService;
            _dateProvider = dateProvider;
            _guidProvider = guidProvider;
            // Errors thrown by OnSearch surface on ThrownExceptions instead of reaching the
            // caller, and SetupSearch subscribes to that stream.
            _searchCommand = ReactiveCommand.CreateFromTask<string>(query => OnSearch(query));
            SupportNoResultsViewModel = new SupportNoResultsViewModel();
        }

        [Reactive] public partial string SearchQuery { get; set; }
        [Reactive] public partial bool HasResults { get; set; }

        public SupportNoResultsViewModel SupportNoResultsViewModel { get; }
        /// <summary>
        /// True only for three or more characters, the same threshold OnSearch uses before calling
        /// the service; for example, "ab" gives false.
        /// </summary>
        public bool HasSearchQuery => !string.IsNullOrEmpty(SearchQuery) && SearchQuery.Length > 2;
        public string SearchHint => LocalizedStrings.Support_SearchHint;
        public string UpAccessibilityLabel => LocalizedStrings.Support_UpIndicator;
        public Action<SupportArticleDatasource> OnSupportArticleDatasourceUpdated { get; set; }

        /// <inheritdoc />
        public override async Task Start()
        {
            // The no-results view model gets the web and alert handlers as they are when Start
            // runs.
            SupportNoResultsViewModel.WebHandler = WebHandler;
            SupportNoResultsViewModel.AlertHandler = AlertHandler;
            SetupSearch();
            await GetRecommendedContent();
        }

        private void SetupSearch()
        {
            // Without a subscriber, ReactiveUI would raise a failed search as an unhandled error;
            // here it is only logged, and later queries still run.
            _searchCommand.ThrownExceptions
                .Subscribe(ex => { Logger.Error(TAG, "SetupSearch() Failed: ", ex); });

            // InvokeCommand skips values while the command cannot execute, so a query that arrives
            // during a running search is not searched.
            this
                .WhenAnyValue(vm => vm.SearchQuery)
                .Throttle(TimeSpan.FromSeconds(SearchThrottleSeconds))
                .ObserveOn(RxApp.MainThreadScheduler)
                .InvokeCommand(_searchCommand);
        }

        private async Task OnSearch(string query)
        {
            var articles = new List<SupportSearchArticle>();
            DateTime? startTimestamp = null;

            // A whitespace-only query such as "   " renews the id here and, being longer than two
            // characters, is still searched below.
            if (string.IsNullOrWhiteSpace(query))
            {
                _analyticsSearchId = $"search-{_dateProvider.Now.ToEpoch()}-{_guidProvider.NewGuid()}";
            }

            // Queries of one or two characters skip the service and keep the empty list, so they
            // show the no-results state and send no analytics.
            if (!string.IsNullOrEmpty(query) && query.Length > 2)
            {
                startTimestamp = _dateProvider.Now;
                var results = await _supportService.GetSupportSearchResults(query);
                articles = results.Articles;
            }

            HasResults = articles.Count > 0;
            if (!HasResults)
            {
                // Uses the SearchQuery property, not the throttled argument, so the text shows
                // whatever query is current when the search completes.
                SupportNoResultsViewModel.NoResultsText = string.Format(LocalizedStrings.Support_NoResults, SearchQuery);
            }

            var datasource = new SupportArticleDatasource(articles);
            // startTimestamp is set only when the service was called, so blank and short queries
            // are never tracked.
            if (startTimestamp != null)
            {
                TrackSearchResults(query, articles, startTimestamp.Value);
            }
            
            // The callback receives a datasource for every query, empty result lists included.
            OnSupportArticleDatasourceUpdated?.Invoke(datasource);
        }

        /// <summary>
        /// Loads overview articles for the no-results view's recommendations; a failure is only
        /// logged, so Start completes and search still works.
        /// </summary>
        private async Task GetRecommendedContent()
        {
            try
            {
                var content = await _supportService.GetSupportOverviewContent();
                // The callback is read when the content arrives, so it must be assigned before
                // then or the datasource is dropped.
                SupportNoResultsViewModel
                    .OnArticleDatasourceCreated?
                    .Invoke(new SupportArticleDatasource(content.SupportArticles));
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "GetRecommendedContent() Failed: ", ex);
            }
        }

        private void TrackSearchResults(string query, List<SupportSearchArticle> articles, DateTime startTimestamp)
        {
            // Measured from just before the service call; the int cast truncates, so 1234.9 ms is
            // sent as 1234.
            var elapsedMilliseconds = (_dateProvider.Now - startTimestamp).TotalMilliseconds;
            var data = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.SupportSearch.SearchCriteria, query },
                { AnalyticsConstants.Variables.SupportSearch.ResponseTimeInMs, (int)elapsedMilliseconds },
                { AnalyticsConstants.Variables.SupportSearch.Id, _analyticsSearchId }
            };

            if (articles.Count > 0)
            {
                data.Add(AnalyticsConstants.Variables.Common.ResultsCount, articles.Count);

                var articleResults = new List<Dictionary<string, object>>();
                // Keeps the first five in service order; for example, 12 results send ResultsCount
                // 12 with five entries.
                foreach (var searchResult in articles.Take(MaxArticlesToBeTracked))
                {
                    var articleResult = new Dictionary<string, object>()
                    {
                        { AnalyticsConstants.Variables.SupportSearch.ArticleId, searchResult.Id },
                        { AnalyticsConstants.Variables.SupportSearch.ArticleIdType, SearchResultsIdType },
                        { AnalyticsConstants.Variables.SupportSearch.ArticleFacet, SearchResultFacet },
                        { AnalyticsConstants.Variables.SupportSearch.ArticleUrl, searchResult?.Link?.Url },
                        { AnalyticsConstants.Variables.SupportSearch.ArticleName, searchResult?.Link?.Title }
                    };
                    articleResults.Add(articleResult);
                }

                data.Add(AnalyticsConstants.Variables.SupportSearch.Results, articleResults.ToArray());
                AnalyticsManager.Track(AnalyticsConstants.EventNames.SupportSearch.SearchResults, data);
            }
            else
            {
                // The no-results event carries only the query, response time and search id.
                AnalyticsManager.Track(AnalyticsConstants.EventNames.SupportSearch.SearchNoResults, data);
            }
        }
    }
}
