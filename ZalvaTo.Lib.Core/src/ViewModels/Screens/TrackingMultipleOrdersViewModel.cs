using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// <see cref="TrackingMultipleOrdersViewModel"/> provides ability to view the all the orders.
    /// </summary>
    public class TrackingMultipleOrdersViewModel : ScreenViewModel
    {
        #region Protected Properties
        /// <summary>
        /// Cache refresh types.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType> {
            CacheRefreshType.OrderShippingStatus
        };

        private List<Order> _orders;

        #region ScreenViewModel Abstract and Inherited Properties
        /// <summary>
        /// Initialized analytics id
        /// </summary>
        protected override string InitializedAnalyticsId => AnalyticsEvents.OrderShippingStatus.ShippingYourOrderPageView;
        #endregion
        #endregion


        #region Service Fields
        private readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();
        #endregion

        #region Constructor
        public TrackingMultipleOrdersViewModel()
        {
            ScreenTitle = LocalizedStrings.Orders_Title;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// ScreenViewModel initialization after navigation
        /// </summary>
        /// <returns></returns>
        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }
        #endregion

        #region Pull to Refresh
        /// <summary>
        /// Enables or disables the ability to Pull to refresh the UI component in hosting this ViewModel
        /// </summary>
        public override bool PullToRefreshEnabled => true;
        #endregion

        #region Public Properties
        public List<MultipleOrdersSectionViewModel> MultipleOrdersSectionViewModels { get; private set; }
        #endregion

        #region Private Methods
        /// <summary>
        /// Load data method calls the handle load data.
        /// </summary>
        /// <returns></returns>
        private async Task LoadData()
        {
            await HandleLoadData(async () =>
            {
                // Delivered orders are filtered out of the activity summary before the sections
                // are built, and _orders keeps the filtered list for analytics.
                _orders = ActivitySummaryUtil.FilterDeliveredOrders(await _billingService.GetActivitySummary());
                // The section list is rebuilt from scratch on each load, including pull to
                // refresh, so stale sections never remain.
                CreateMultipleOrdersSectionViewModels(_orders);
            });
        }

        /// <summary>
        /// Creates Multiple Orders Section View Models
        /// </summary>
        /// <param name="orders"></param>
        private void CreateMultipleOrdersSectionViewModels(List<Order> orders)
        {
            // A null order list leaves an empty, non-null section list.
            MultipleOrdersSectionViewModels = new List<MultipleOrdersSectionViewModel>();
            orders?.ForEach(order => { MultipleOrdersSectionViewModels?.Add(new MultipleOrdersSectionViewModel(order)); });
        }
        #endregion

        #region Public Override Methods
        /// <summary>
        /// The Track Screen Rendered method allows the ViewModel to dictate what happens when the screenss renders.
        /// </summary>
        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            // Any values passed in by the caller are kept and extended. Adding a key that is
            // already present throws, so callers must not pre-set rendering status or current page
            // orders.
            var status = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;
            // Set default values
            if (values == null) values = new Dictionary<string, object>();
            values.Add(AnalyticsConstants.Variables.RenderingStatus, status);
            // The per-order entries come from the same filtered _orders shown on screen; before
            // the first load this is an empty array.
            values.Add(AnalyticsVariables.Common.CurrentPageOrders, GetCurrentPageOrdersDynamicValues().ToArray());

            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        /// <summary>
        /// Get Current Page Orders Dynamic Values 
        /// </summary>
        /// <returns></returns>
        private List<Dictionary<string, object>> GetCurrentPageOrdersDynamicValues()
        {
            List<Dictionary<string, object>> orderEntries = new List<Dictionary<string, object>>();
            _orders?.ForEach(order =>
            {
                Dictionary<string, object> orderEntry = new Dictionary<string, object>()
                {
                    { AnalyticsVariables.ShippingStatusVars.OrderId, order?.OrderNumber },
                    { AnalyticsVariables.ShippingStatusVars.OrderStatus, order?.ShippingStatus?.GetStatusMessage() }
                };
                orderEntries.Add(orderEntry);
            });

            return orderEntries;
        }
        #endregion
    }
}
