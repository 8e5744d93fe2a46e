/*
 * Formats one additional bill charge as a description, a dollar amount string and a combined
 * accessibility text.
 */
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class AdditionalChargeViewModel : BaseViewModel
    {
        #region Interface Properties
        public string ChargeDescription { get; private set; }
        public string ChargeValue { get; private set; }
        public string AdditionalChargeAccessibilityText => $"{ChargeDescription} {ChargeValue}";

        #endregion
        #region Public Methods

        public AdditionalChargeViewModel(
            AdditionalCharge additionalCharge
        )
        {
            ChargeDescription = additionalCharge?.ChargeDescription;
            // With a null charge, the null-conditional chain yields null for both fields, which
            // leaves the accessibility text as a single space.
            ChargeValue = additionalCharge?.Amount.ToAmountWithDollarSignString();
        }
        #endregion
    }
}
