/*
 * Loads the user's overdue, open and paid bill statement overviews and hands them to the view in
 * one data source. Start awaits the base start first, then LoadData. LoadData starts all three
 * requests before awaiting any, so they run concurrently, and runs the whole load through
 * HandleLoadData with analytics tracking.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class HistoricalStatementsListViewModel : ScreenViewModel
    {
        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.HistoricalStatementsList.PageView;
        private readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();
        /// <summary>
        /// One data source instance is reused. Every load sets it up again and passes the same
        /// object to OnDatasourceLoaded.
        /// </summary>
        private readonly HistoricalStatementsListDataSource _datasource = new HistoricalStatementsListDataSource();
        private Task<IList<HistoricBillStatementOverview>> _overDueBillStatementOverviewsTask;
        private Task<IList<HistoricBillStatementOverview>> _openedBillStatementOverviewsTask;
        private Task<IList<HistoricBillStatementOverview>> _paidBillStatementOverviewsTask;

        public HistoricalStatementsListViewModel()
        {
            ScreenTitle = LocalizedStrings.NavTitle_BillingHistory;
        }

        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        /// <summary>
        /// Must be assigned before Start to receive the loaded data source.
        /// </summary>
        public Action<HistoricalStatementsListDataSource> OnDatasourceLoaded { get; set; }

        private async Task LoadData()
        {
            Func<Task> loadData = async () =>
            {
                _overDueBillStatementOverviewsTask = _billingService.GetHistoricalBillStatementOverviews(StatementStatusType.Overdue);
                _openedBillStatementOverviewsTask = _billingService.GetHistoricalBillStatementOverviews(StatementStatusType.Opened);
                _paidBillStatementOverviewsTask = _billingService.GetHistoricalBillStatementOverviews(StatementStatusType.Paid);

                // If any request fails, WhenAll throws, the callback is skipped and the exception
                // passes to HandleLoadData.
                await Task.WhenAll(_overDueBillStatementOverviewsTask, _openedBillStatementOverviewsTask, _paidBillStatementOverviewsTask);
                OnDatasourceLoaded?.Invoke(SetupDataSource());
            };

            await HandleLoadData(loadData, trackAnalytics: true);
        }

        private HistoricalStatementsListDataSource SetupDataSource()
        {
            // Result does not block here, because WhenAll has already completed all three tasks.
            _datasource.Setup(_overDueBillStatementOverviewsTask.Result, _openedBillStatementOverviewsTask.Result, _paidBillStatementOverviewsTask.Result);
            return _datasource;
        }
    }
}
