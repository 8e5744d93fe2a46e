/*
 * Turns one order detail into a line item row: the product name, its formatted price with a
 * matching text color, and the line id.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ProductOrderLineItemsViewModel : BaseViewModel
    {
        public ProductOrderLineItemsViewModel(OrderDetail orderDetail)
        {
            PrimaryText = orderDetail.ProductDetails?.Name;

            // If the charge is negative, display accordingly
            var chargeValue = orderDetail.ProductDetails?.Price ?? decimal.Zero;
            // Zero falls into this branch and shows as a plain black amount; a missing price is
            // also treated as zero.
            if (chargeValue >= decimal.Zero)
            {
                SecondaryTextColor = TextColorType.Black;
                SecondaryText = chargeValue.ToAmountWithDollarSignString(false);
            }
            else
            {
                SecondaryText = chargeValue.ToNegativeAmountWithDollarSignString(false);
                SecondaryTextColor = TextColorType.Green;
            }
            LineId = orderDetail?.LineId;
        }

        public string PrimaryText { get; set; }
        public string SecondaryText { get; set; }
        public string LineId { get; set; }

        /// <summary>
        /// Comma-joined so the name and price are read together as one label.
        /// </summary>
        public string ViewAccessibilityLabel => $"{PrimaryText}, {SecondaryText}";
        public TextColorType SecondaryTextColor { get; set; }
    }
}
