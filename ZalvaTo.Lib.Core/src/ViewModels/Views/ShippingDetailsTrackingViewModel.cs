/*
 * Builds the read-only display texts for an order's shipping card from one OrderShippingDetails:
 * description, method, status, delivery date and address. Everything is computed once in the
 * constructor, so the properties never change afterward. A null argument throws, while a missing
 * nested part falls back to empty or space-only text. The shipping method text depends on a remote
 * feature flag that switches between the method name plus signature note and a short label chosen
 * by method code.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicFontString = ZalvaTo.Lib.Core.Models.DynamicFontString;

namespace ZalvaTo.Lib.Core.ViewModels.Views {
    public class ShippingDetailsTrackingViewModel : BaseViewModel {
        public ShippingDetailsTrackingViewModel(OrderShippingDetails orderShippingDetails) {
            if (orderShippingDetails == null) throw new ArgumentNullException(nameof(orderShippingDetails));
            // Only the first shipping event is shown; a missing details object, a missing event
            // list or an empty list gives an empty string.
            ShippingDetailsDescription = orderShippingDetails.ShippingDetails?.ShippingEvents?.FirstOrDefault()?.Description ?? "";
            ShippingTitle = LocalizedStrings.Shipping_Title;
            ShippingMethodText = DetermineShippingMethodText(orderShippingDetails);
            ShippingStatusText = LocalizedStrings.Orders_ShippingStatusLabel + " " + ShippingStatusUtil.GetStatusMessage(orderShippingDetails.Status);
            // Only the year is compared, so any date in year 1, such as an unset default DateTime,
            // counts as no delivery date.
            HasShippingDeliveryDate = orderShippingDetails.DeliveryDate.Year != DateTime.MinValue.Year;
            ShippingDeliveryDateHeader = LocalizedStrings.Shipping_Delivery_Date;
            // Always a one-item list: the delivery date in local time when present, otherwise the
            // no-tracking-info message in the same regular style.
            ShippingDeliveryDate = new List<DynamicFontString>
            {
                HasShippingDeliveryDate ? new DynamicFontString(orderShippingDetails.DeliveryDate.ToLocalTime().ToFullMonthAndDayString(),
                        FontType.Regular,
                        FontSizeType.Regular,
                        TextColorType.Default) :
                    new DynamicFontString(LocalizedStrings.Orders_SingleShippedNoTrackingInfo, FontType.Regular, FontSizeType.Regular, TextColorType.Default)
            };
            // C# concatenation treats null as empty, so a missing address yields a single space
            // here and in FullName rather than null.
            AddressStreetText = orderShippingDetails.ShippingDetails?.ShippingAddress?.Address1 + " " + orderShippingDetails.ShippingDetails?.ShippingAddress?.Address2;
            FullName = orderShippingDetails.ShippingDetails?.ShippingAddress?.FirstName + " " + orderShippingDetails.ShippingDetails?.ShippingAddress?.LastName;
            AddressCityStateZipText = orderShippingDetails.ShippingDetails?.ShippingAddress != null ?
                AddressUtil.FormatCityStateZip(
                    orderShippingDetails.ShippingDetails.ShippingAddress.City,
                    orderShippingDetails.ShippingDetails.ShippingAddress.State,
                    orderShippingDetails.ShippingDetails.ShippingAddress.Zip)
                : string.Empty;
        }

        public string ShippingTitle { get; }
        public string ShippingStatusText { get; }
        public string ShippingDetailsDescription { get; }
        public string ShippingDeliveryDateHeader { get; }
        public List<DynamicFontString> ShippingDeliveryDate { get; }
        public bool HasShippingDeliveryDate { get; }
        public string ShippingMethodText { get; }
        
        public string FullName { get; }
        public string AddressStreetText { get; }
        public string AddressCityStateZipText { get; }

        private string DetermineShippingMethodText(OrderShippingDetails orderShippingDetails)
        {
            // When the flag is on, the method name and signature note are not used; only the
            // method code decides the text.
            if (DynamicConfigManager.GetFeatureFlag(Enums.FeatureFlagType.OrderShippingStatusPatch))
                return PatchedMessage(orderShippingDetails.ShippingMethodCode);

            var signatureRequiredMessage = orderShippingDetails?.ShippingDetails?.IsSignatureRequired == true ? LocalizedStrings.Signature_Required : string.Empty;
            // The signature note is appended with no separator; a null method name leaves only the
            // note, or an empty string.
            return orderShippingDetails?.ShippingDetails?.ShippingMethod?.Name + signatureRequiredMessage;
        }
        
        [Obsolete("Remove when FeatureFlagType.OrderShippingStatusPatch is removed")]
        private string PatchedMessage(string shippingMethodCode)
        {
            // Two listed codes map to localized delivery labels; any other code, including null,
            // falls through to an empty string.
            switch (shippingMethodCode)
            {
                case "FDX2DISG":
                    return LocalizedStrings.Two_day_Delivery;
                case "BYODNOSG":
                    return LocalizedStrings.Two_Three_day_Delivery;
            }

            return string.Empty;
        }
    }
}
