/*
 * Presents an order's shipping section: method, status, price, address and a tracking link.
 * NewInstance resolves an instance from the dependency container, then injects the order, its
 * shipping details and the web handler. Every property is computed on each read from those two
 * fields, so values follow whatever order was injected. The tracking command tracks analytics and
 * then opens the tracking URL in a native web view.
 */
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ShippingAndTrackingViewModel : BaseViewModel
    {
        #region Variables
        ShippingDetails _shippingDetails;

        OrderDTO _order;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the instance through the container so its base dependencies are filled. It then
        /// sets the private fields, which a container-built object cannot receive through its
        /// constructor. A null order leaves both fields null.
        /// </summary>
        public static ShippingAndTrackingViewModel NewInstance(OrderDTO order, IWebHandler _webHandler)
        {
            ShippingAndTrackingViewModel shippingAndTrackingViewModel = DependencyContainer.Get<ShippingAndTrackingViewModel>();

            shippingAndTrackingViewModel._shippingDetails = order?.ShippingDetails;
            shippingAndTrackingViewModel._order = order;
            shippingAndTrackingViewModel.WebHandler = _webHandler;

            return shippingAndTrackingViewModel;
        }

        #endregion

        #region Properties
        /// <summary>
        /// ?. short-circuits the whole chain, so missing shipping details give null rather than an
        /// exception.
        /// </summary>
        public string ShippingMethodText => _shippingDetails?.ShippingMethod.Name;

        public string ShippingStatusText => $"{LocalizedStrings.Orders_ShippingStatusLabel} {ShippingStatusUtil.GetStatusMessage(_order?.ShippingStatus)}";

        /// <summary>
        /// True for a null, empty or whitespace-only URL, so the view can hide the tracking link.
        /// </summary>
        public bool HideTrackingURL => string.IsNullOrWhiteSpace(_order?.TrackingUrl);

        public string TrackingURL => _order?.TrackingUrl;

        public string PriceText => _shippingDetails?.ShippingPrice.ToAmountWithDollarSignString();

        /// <summary>
        /// Address1 and Address2 are joined with a space. When Address2 is empty, the line ends
        /// with a trailing space.
        /// </summary>
        public string AddressTextLine1 => $"{_shippingDetails?.ShippingAddress.Address1} {_shippingDetails?.ShippingAddress.Address2}";

        public string AddressTextLine2 => _shippingDetails?.ShippingAddress.City.ConditionalTextInterpolation(",", $"{_shippingDetails?.ShippingAddress.State} {_shippingDetails?.ShippingAddress.Zip}");

        public string ShippingTitle => LocalizedStrings.Orders_ShippingTitle;

        public string TrackingInfoButtonText => LocalizedStrings.Orders_ViewTrackingInfo;

        #region Accessibility Strings

        public string ShippingAndPriceAccessibilityLabel => $"{ShippingTitle}, {PriceText}";

        public string ShippingMethodAndStatusAccessibilityLabel => $"{ShippingMethodText}, {ShippingStatusText}";

        public string ShippingAddressAccessibilityLabel => $"{AddressTextLine1}, {AddressTextLine2}";

        public string ViewTrackingInfoAccessibilityHint => LocalizedStrings.Accessibility_Hint_TrackOrder;

        /// <summary>
        /// The getter is expression-bodied, so each read builds a new command instance.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ViewTrackingInfoCommand => ReactiveCommand.Create(() =>
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.OrderDetails.ViewTrackingInfoButtonAction);

            WebHandler?.ShowNativeWebViewController(TrackingURL);
        });
        #endregion

        #endregion
    }
}
