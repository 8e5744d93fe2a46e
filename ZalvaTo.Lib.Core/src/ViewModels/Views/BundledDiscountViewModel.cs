/*
 * Holds a bundle discount label and its total, plus an accessibility string that joins them.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class BundledDiscountViewModel : BaseViewModel
    {
        public string BundleDiscountText { get; set; }
        public string TotalBundleDiscount { get; set; }
        public string AccessibilityText { get; set; }
        public BundledDiscountViewModel(
            string bundleDiscountText,
            string totalBundleDiscount)
        {
            BundleDiscountText = bundleDiscountText;
            TotalBundleDiscount = totalBundleDiscount;
            // Built once, as "label, total". Later changes to the two texts do not update it.
            AccessibilityText = $"{bundleDiscountText}, {totalBundleDiscount}";
        }
    }
}
