/*
 * Loads every order from the billing service into an OrdersDatasource when the screen starts and
 * signals the view through DatasourceLoaded. TrackSelectedOrder only records an analytics event,
 * so the view opens the chosen order itself.
 */
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Handlers;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class OrdersViewModel : ScreenViewModel
    {
        private readonly IBillingService _billingService;

        public OrdersViewModel(IBillingService billingService)
        {
            _billingService = billingService;
            this.ScreenTitle = LocalizedStrings.NavTitle_OrdersHistory;
        }

        public override async Task Start()
        {
            await GetAllOrders();
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.Orders.PageView;

        /// <summary>
        /// Null until the load sets it; the view should read it from DatasourceLoaded.
        /// </summary>
        public OrdersDatasource Datasource { get; private set; }
        public Action DatasourceLoaded { get; set; }

        public void TrackSelectedOrder()
        {
            AnalyticsManager.Track(AnalyticsConstants.EventNames.Orders.OpenPreviousOrderSelectAction);
        }

        private async Task GetAllOrders()
        {
            Func<Task> action = async () =>
            {
                var result = await _billingService.GetAllOrders();

                Datasource = new OrdersDatasource(result);
                
                // Raised inside the loading action, right after Datasource is assigned, so
                // listeners always see the new datasource.
                DatasourceLoaded?.Invoke();
            };

            await HandleLoadData(action);
        }
    }
}
