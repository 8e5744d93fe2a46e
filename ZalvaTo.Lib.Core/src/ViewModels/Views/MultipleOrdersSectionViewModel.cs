/*
 * Builds the display texts for one order in a list of orders. Every text is computed once in the
 * constructor, so changes to the order afterwards are not reflected. Selecting the tracking row
 * records an analytics event and then passes the order number to OnViewTrackingInfo.
 */
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class MultipleOrdersSectionViewModel : BaseViewModel
    {
        private readonly String _orderNumber;
        private bool _hasViewTrackingInfo;

        public MultipleOrdersSectionViewModel(Order orderSummary)
        {
            this._orderNumber = orderSummary.OrderNumber;
            // The nullable result is compared with false, so a null order or a null URL gives
            // false instead of null.
            this.HasTrackingInfo = (orderSummary?.TrackingUrl?.IsNullOrWhiteSpace()) == false;
            OrderNumber = $"{LocalizedStrings.Order}{orderSummary?.OrderNumber}";
            // A null order leaves the status label followed by a space and nothing else.
            OrderStatus = $"{LocalizedStrings.Orders_ShippingStatusLabel} {(orderSummary != null ? ShippingStatusUtil.GetStatusMessage(orderSummary.ShippingStatus) : null)}";
            // The status description appears only when there is no tracking info.
            OrderStatusDescription = HasTrackingInfo ? string.Empty : LocalizedStrings.Orders_StatusDescription;
            // The created date is converted to Eastern time before it is formatted.
            OrderCreatedDate = LocalizedStrings.Orders_OrderDatePrefix + " " + orderSummary.CreatedDate.ToEasternDateTime().ToFullDateString();
            // Built whether or not tracking info exists; visibility is left to HasTrackingInfo.
            TrackingInfoSEV = new SingleElementViewModel(LocalizedStrings.Orders_ViewTrackingInfo, string.Empty, true, true)
            {
                OnElementSelected = NavElementSelected
            };
        }

        public string OrderNumber { get; set; }

        public string OrderStatus { get; set; }

        public string OrderStatusDescription { get; set; }

        public string OrderCreatedDate { get; set; }

        public Action<string> OnViewTrackingInfo { get; set; }

        public SingleElementViewModel TrackingInfoSEV { get; }

        public bool HasTrackingInfo
        {
            get => _hasViewTrackingInfo;
            set => SetProperty(ref _hasViewTrackingInfo, value);
        }

        /// <summary>
        /// The callback receives the raw order number, not the prefixed OrderNumber text.
        /// </summary>
        private void NavElementSelected()
        {
            Dictionary<string, object> trackingVariables = new Dictionary<string, object>
            {
                {
                    AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStrValue,
                    LocalizedStrings.Orders_ViewTrackingInfo
                }
            };
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.OrderShippingStatus.TrackOrderStatusAction, trackingVariables);
            OnViewTrackingInfo?.Invoke(_orderNumber);
        }
    }
}
