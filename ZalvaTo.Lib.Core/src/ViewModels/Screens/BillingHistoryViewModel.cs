/*
 * Shows the billing history list. On Start it fetches historic statement overviews through the
 * base HandleLoadData and wraps them in a BillingHistoryDatasource. It then fires DatasourceLoaded
 * so the view can bind to the new data. Both the render analytics and the statement-selection
 * event report the element count as the datasource count plus one. Selection also sends the chosen
 * position.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    #region View Model
    public class BillingHistoryViewModel : ScreenViewModel
    {
        readonly IBillingService _billingService;

        public BillingHistoryViewModel(IBillingService billingService)
        {
            _billingService = billingService;
            ScreenTitle = LocalizedStrings.NavTitle_BillingHistory;
        }

        public override async Task Start()
        {
            await GetHistoricStatementOverviews();
        }
        #endregion

        #region Binded public properties
        public BillingHistoryDatasource Datasource { get; private set; }
        public Action DatasourceLoaded { get; set; }
        #endregion

        #region Analytics
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.BillingStatements.PageView;
        #endregion

        #region Analytics Actions
        /// <summary>
        /// Reads Datasource directly, so it relies on loading having assigned it first. Example: a
        /// datasource count of 5 and position 2 send a count of 6 and an index of 2.
        /// </summary>
        public void TrackSelectedStatement(int position)
        {
            var parameters = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.BillingStatements.ElementCount, Datasource.Count + 1 },
                { AnalyticsConstants.Variables.BillingStatements.ElementIndex, position }
            };
            AnalyticsManager.Track(AnalyticsConstants.EventNames.BillingStatements.SelectStatementAction, parameters);
        }
        #endregion

        #region Private methods
        async Task GetHistoricStatementOverviews()
        {
            async Task AwaitLoadData()
            {
                var historicBillStatementOverviews = await _billingService.GetHistoricBillStatementOverviews_Deprecated();
                Datasource = new BillingHistoryDatasource(historicBillStatementOverviews);
                // Raised only after Datasource is assigned, so the handler sees the loaded data.
                // With no handler attached, nothing is raised.
                DatasourceLoaded?.Invoke();
            };

            await HandleLoadData(AwaitLoadData, CreateRenderedAnalyticsData);
        }

        /// <summary>
        /// HandleLoadData calls this as a delegate rather than at construction. It reads
        /// Datasource, so its count reflects what AwaitLoadData assigned.
        /// </summary>
        Dictionary<string, object> CreateRenderedAnalyticsData() => new Dictionary<string, object>
        {
            { AnalyticsConstants.Variables.BillingStatements.ElementCount, Datasource.Count + 1 }
        };
        #endregion
    }
}
