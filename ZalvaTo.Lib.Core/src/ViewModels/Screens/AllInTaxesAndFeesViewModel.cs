/*
 * Builds a screen model listing additional charges. The static factory gets an instance from the
 * dependency container, whose constructor sets the localized title and info text. The factory then
 * gives it a fresh list and wraps each charge in an AdditionalChargeViewModel. HasTaxes is then
 * derived from whether that list holds anything.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class AllInTaxesAndFeesViewModel : ScreenViewModel
    {
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.AllInTaxes.PageView;

        public AllInTaxesAndFeesViewModel()
        {
            ScreenTitle = LocalizedStrings.NavTitle_OtherCharges;
            AllInTaxesAndFeesInfoTitle = LocalizedStrings.AllInTaxes_InfoTitle;
            AllInTaxesAndFeesInfoDescription = LocalizedStrings.AllInTaxes_InfoDescription;
        }


        /// <summary>
        /// Use this rather than the bare constructor, because the list must exist before the
        /// charges are added. Add is null-conditional and would skip every charge on a null list.
        /// Example: two charges give two items and HasTaxes true.
        /// </summary>
        public static AllInTaxesAndFeesViewModel NewInstance(List<AdditionalCharge> additionalCharges)
        {
            var newInstance = DependencyContainer.Get<AllInTaxesAndFeesViewModel>();
            newInstance.TaxesViewModels = new List<AdditionalChargeViewModel>();
            newInstance.CreateAdditionalChargeTaxesViewModels(additionalCharges);

            return newInstance;
        }

        #region Binded public properties
        public bool HasTaxes { get; set; }
        public string AllInTaxesAndFeesInfoTitle { get; set; }
        public string AllInTaxesAndFeesInfoDescription { get; set; }
        public List<AdditionalChargeViewModel> TaxesViewModels { get; private set; }
        #endregion


        #region Private methods
        private void CreateAdditionalChargeTaxesViewModels(List<AdditionalCharge> additionalCharges)
        {
            foreach (var additionalCharge in additionalCharges.OrEmptyIfNull())
            {
                TaxesViewModels?.Add(new AdditionalChargeViewModel(additionalCharge));
            }

            // Combined with the earlier value, so once true it stays true. With a null list,
            // Count?.> 0 compares null and yields false.
            this.HasTaxes = this.HasTaxes || (this.TaxesViewModels?.Count > 0);
        }
        #endregion
    }
}
