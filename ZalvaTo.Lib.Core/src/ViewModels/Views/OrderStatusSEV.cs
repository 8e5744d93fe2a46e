/*
 * Builds a tracking row whose label and selection result depend on whether exactly one order was
 * supplied. On selection it records an analytics event, then passes the single-order flag and
 * order number to whoever set OnNavigateTrackingInfoSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class OrderStatusSEV : SingleElementViewModel
    {
        private bool _isSingleOrder;
        private string _orderNumber;

        public OrderStatusSEV(List<Order> orders, string primaryText = "", string detailsText = "", bool isFirstElement = true, bool isLastElement = true, bool shouldCheckForEnabledButton = false, bool showLinkImage = false, string detailImageName = "")
            : base(primaryText, detailsText, isFirstElement, isLastElement, shouldCheckForEnabledButton, showLinkImage, detailImageName)
        {
            OnElementSelected = HandleTrackingInfoSelected;
            // A null list makes the null-conditional count compare as false, so null, empty and
            // multi-order lists all take the track-your-orders path with an empty order number.
            _isSingleOrder = orders?.Count == 1;

            // This replaces any primaryText passed to the base constructor.
            PrimaryText = _isSingleOrder ? LocalizedStrings.Orders_ViewTrackingInfo : LocalizedStrings.Orders_TrackYourOrders;
            AccessibilityLabel = PrimaryText;
            _orderNumber = _isSingleOrder ? orders?.FirstOrDefault()?.OrderNumber : string.Empty;
        }

        public Action<bool, string> OnNavigateTrackingInfoSelected { get; set; }

        private void HandleTrackingInfoSelected()
        {
            var analyticsValue = _isSingleOrder ? LocalizedStrings.Orders_ViewTrackingInfo : LocalizedStrings.Orders_TrackYourOrders;
            var analyticsVariables = new Dictionary<string, object>() { { AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStrValue, analyticsValue } };

            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.OrderShippingStatus.TrackOrderStatusAction, analyticsVariables);
            // Analytics fires before navigation, and the callback receives the values fixed at
            // construction.
            OnNavigateTrackingInfoSelected?.Invoke(_isSingleOrder, _orderNumber);
        }
    }
}
