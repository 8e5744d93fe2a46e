/*
 * Drives a shipping-details screen for one order. NewInstance resolves the view model from the
 * dependency container and stores both the raw order number and a display title. Start runs the
 * base start and then LoadData. LoadData fetches shipping details through the customer service,
 * formats the order date and builds the tracking and carrier child view models. When the
 * activation feature flag is on, it also decides whether the manual delivery confirmation view
 * shows. The render-tracking analytics reads the fetched details, so what it reports depends on
 * whether LoadData has finished.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using System.Runtime.InteropServices;
using Splat;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Providers.Interfaces;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ShippingDetailsViewModel : ScreenViewModel
    {
        /// <summary>
        /// Held per instance, so each screen keeps the order it was created for, and LoadData and
        /// pull-to-refresh fetch that order.
        /// </summary>
        string _localOrderNumber;
        /// <summary>
        /// Details from the last LoadData call. This stays null until the first fetch finishes, so
        /// a render tracked earlier sends null status and delivery-date values through the
        /// null-conditional reads.
        /// </summary>
        OrderShippingDetails _orderShippingDetails;

        #region services
        #region properties
        /// <summary>
        /// The service is looked up in the container on every access and is never stored in a
        /// field.
        /// </summary>
        ICustomerService _customerService => DependencyContainer.Get<ICustomerService>();
        #endregion
        #endregion

        #region lifecycle 
        /// <summary>
        /// With orderNumber "123", OrderNumber becomes LocalizedStrings.Order immediately followed
        /// by "123", with no separator added. Service calls use the bare "123".
        /// </summary>
        public static ShippingDetailsViewModel NewInstance(string orderNumber)
        {
            var viewModel = DependencyContainer.Get<ShippingDetailsViewModel>();
            // This line writes the raw order number on the resolved instance, alongside OrderNumber.
            viewModel._localOrderNumber = orderNumber;
            viewModel.OrderNumber = $"{LocalizedStrings.Order}{orderNumber}";
            viewModel.ScreenTitle = LocalizedStrings.Tracking_Info;
            return viewModel;
        }
        
        /// <summary>
        /// The base start is awaited before LoadData, so the base setup finishes before any service
        /// call is made.
        /// </summary>
        public override async Task Start()
        {
            await base.Start();

            await LoadData();
        }
        #endregion

        #region analytics
        protected override string InitializedAnalyticsId => AnalyticsEvents.OrderShippingStatus.ShippingDetailsPageView;
        #endregion

        #region bindable properties
        bool _hasManualConfirmDeliveryView;
        public bool HasManualConfirmDeliveryView
        {
            get { return _hasManualConfirmDeliveryView; }
            set { SetProperty(ref _hasManualConfirmDeliveryView, value); }
        }

        public override bool PullToRefreshEnabled => true;

        string _orderNumber;
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { SetProperty(ref _orderNumber, value); }
        }

        string _orderDate;
        public string OrderDate
        {
            get { return _orderDate; }
            set { SetProperty(ref _orderDate, value); }
        }

        ShippingDetailsTrackingViewModel _shippingDetailsTrackingViewModel;
        public ShippingDetailsTrackingViewModel ShippingDetailsTrackingViewModel
        {
            get { return _shippingDetailsTrackingViewModel; }
            set { SetProperty(ref _shippingDetailsTrackingViewModel, value); }
        }

        ShippingDetailsCarrierViewModel _shippingDetailsCarrierViewModel;
        public ShippingDetailsCarrierViewModel ShippingDetailsCarrierViewModel
        {
            get { return _shippingDetailsCarrierViewModel; }
            set { SetProperty(ref _shippingDetailsCarrierViewModel, value); }
        }

        ManualConfirmDeliveryViewModel _manualConfirmDeliveryViewModel;
        public ManualConfirmDeliveryViewModel ManualConfirmDeliveryViewModel
        {
            get { return _manualConfirmDeliveryViewModel; }
            set { SetProperty(ref _manualConfirmDeliveryViewModel, value); }
        }
        #endregion

        #region helpers
        /// <summary>
        /// Loads shipping details for the order number held by this instance, so the order set
        /// by the NewInstance call that created it is the one loaded. The status check also needs a
        /// second service call for the order lines. HandleLoadData wraps the whole body.
        /// </summary>
        async Task LoadData()
        {
            await HandleLoadData(async () =>
            {
                // Retrieve Shipping Details
                _orderShippingDetails = await _customerService.GetShippingDetails(_localOrderNumber);
                // CreatedDate is converted to Eastern time before formatting, so the day shown
                // follows that zone and not the device's.
                OrderDate = $"{LocalizedStrings.Orders_OrderDatePrefix} {_orderShippingDetails.CreatedDate.ToEasternDateTime().ToFullDateString()}";

                
                ShippingDetailsTrackingViewModel = new ShippingDetailsTrackingViewModel(_orderShippingDetails);
                // The carrier child gets this screen's WebHandler, so it works through the same
                // handler as the screen.
                ShippingDetailsCarrierViewModel = new ShippingDetailsCarrierViewModel(_orderShippingDetails) 
                { 
                    WebHandler = WebHandler,
                };

                // Display HasManualConfirmDeliveryView Validations
                if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.Activation))
                {
                    // 1. Status = In Transit
                    var orderStatus = _orderShippingDetails?.Status.GetStatusMessage();
                    // The status is shown when the status message equals the localized in-transit
                    // text and at least one order line is ActivationReady or Prospect. For
                    // example, an in-transit order whose lines all have other statuses gives
                    // false. Whenever the flag is on, the confirmation view model is still
                    // created, whatever the visibility result. When the flag is off, none of this
                    // runs and the property keeps its earlier value.
                    var hasActivationReadyStatus = orderStatus == LocalizedStrings.Order_ShippingStatus_InTransit;
                    // 2. One or more line has a line status of ActivationReady or Prospect
                    var orderDetail = await _customerService.GetOrderByOrderNumber(_localOrderNumber);
                    // Process
                    HasManualConfirmDeliveryView = hasActivationReadyStatus
                        && (orderDetail.OrderDetails.Any(o => o.LineStatus == LineStatusType.ActivationReady)
                        || orderDetail.OrderDetails.Any(o => o.LineStatus == LineStatusType.Prospect));
                  
                    // Should Initialize
                    ManualConfirmDeliveryViewModel = new ManualConfirmDeliveryViewModel(_localOrderNumber, AlertHandler);
                }

            });
        }

        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            // The hasError argument alone picks between the Error and Complete rendering-status
            // values.
            string status = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;

            // A fresh dictionary is used when the caller passes none, so the two entries below
            // always have a target.
            if (values == null)
            {
                values = new Dictionary<string, object>();
            }
            // Dictionary.Add throws if the key already exists. Callers must not pass a dictionary
            // that already holds the rendering-status or current-page-orders keys.
            values.Add(AnalyticsConstants.Variables.RenderingStatus, status);
            // The orders payload is sent as an array holding the single dictionary built below.
            values.Add(AnalyticsVariables.Common.CurrentPageOrders, GetCurrentPageOrdersDynamicValues().ToArray());
            // Track Screen Rendered
            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        List<Dictionary<string, object>> GetCurrentPageOrdersDynamicValues()
        {
            // The order id here is _orderNumber, which is the display string with its localized
            // prefix, not the raw number. The delivery date is sent as a Unix timestamp string.
            var jsonObj = new Dictionary<string, object>
            {
                { AnalyticsVariables.ShippingStatusVars.OrderId, _orderNumber },
                { AnalyticsVariables.ShippingStatusVars.OrderStatus, _orderShippingDetails?.Status.GetStatusMessage() },
                { AnalyticsVariables.ShippingStatusVars.OrderDeliveryDate, _orderShippingDetails?.DeliveryDate.GetUnixTimeStamp().ToString() },
            };

            return new List<Dictionary<string, object>>
            {
                jsonObj
            };
        }
        #endregion

        #region cache
        /// <summary>
        /// This screen gives the base class one cache refresh type, OrderShippingStatus.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>
        {
            CacheRefreshType.OrderShippingStatus
        };
        #endregion
    }
}
