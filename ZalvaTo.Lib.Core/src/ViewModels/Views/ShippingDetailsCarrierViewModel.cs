/*
 * Shows the carrier tracking row for an order. It holds the tracking URL, a fixed carrier image
 * name and the tracking number from the first shipping event. Its command tracks analytics and
 * opens the URL in a native web view.
 */
using System.Linq;
using ReactiveUI;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ShippingDetailsCarrierViewModel : BaseViewModel
    {
        public ShippingDetailsCarrierViewModel(OrderShippingDetails orderShippingDetails)
        {
            // TrackingUrl is read directly from orderShippingDetails, so that argument must be
            // non-null.
            TrackingUrl = orderShippingDetails.TrackingUrl;
            TrackingHeaderText = LocalizedStrings.Orders_TrackingNumber;
            CarrierImageName = "fedex";
            // Only the first shipping event is used. The number is null when there are no events
            // or details.
            TrackingNumber = orderShippingDetails?.ShippingDetails?.ShippingEvents?.FirstOrDefault()?.TrackingNumber;
            NavigateToTrackingUrlCommand = ReactiveCommand.Create(NavigateToTrackingUrl);
        }

        /// <summary>
        /// Records the carrier tracking tap before opening the stored URL through WebHandler.
        /// </summary>
        public void NavigateToTrackingUrl()
        {
            AnalyticsManager?.Track(AnalyticsEvents.OrderShippingStatus.FedexTrackingAction);

            WebHandler?.ShowNativeWebViewController(TrackingUrl);
        }
        #region Properties

        public string TrackingUrl { get; }
        public string TrackingHeaderText { get; }
        public string TrackingNumber { get; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> NavigateToTrackingUrlCommand { get; set; }
        public string CarrierImageName { get; }
        #endregion
    }
}
