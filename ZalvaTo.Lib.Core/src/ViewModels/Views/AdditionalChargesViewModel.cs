/*
 * Turns a list of additional charge models into one AdditionalChargeViewModel per charge, in the
 * same order, shown alongside a fixed localized disclaimer.
 */
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class AdditionalChargesViewModel : BaseViewModel
    {
        #region Interface Properties
        public string AdditionalChargesDisclaimerText => LocalizedStrings.BillStatement_AdditionalChargesDisclaimer;
        public List<AdditionalChargeViewModel> AdditionalChargeViewModels { get; private set; }
        #endregion

        #region Public Methods
        public AdditionalChargesViewModel(
            List<AdditionalCharge> additionalCharges
        )
        {
            AdditionalChargeViewModels = CreateAdditionalChargeViewModels(additionalCharges);
        }
        #endregion

        #region Private Helper Methods
        private List<AdditionalChargeViewModel> CreateAdditionalChargeViewModels(List<AdditionalCharge> additionalCharges)
        {
            // A null input yields an empty list, so views can bind to AdditionalChargeViewModels
            // without a null check.
            if (additionalCharges == null)
            {
                return new List<AdditionalChargeViewModel>();
            }
            return additionalCharges.Select((AdditionalCharge a) =>
            {
                // A null entry in the list still produces a view model, and that view model's
                // fields are null.
                return new AdditionalChargeViewModel(a);
            }).ToList();
        }
        #endregion
    }
}
