/*
 * Billing data-detail sections come in pairs: Has reports whether a section exists, and Setup
 * builds its view model or text. Callers check Has before calling Setup.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.Strategies.Interfaces
{
    public interface IBillingDataDetailsStrategy
    {
        MobileOnlyServicesViewModel SetupMobileOnlyServiceSection();
        bool HasMobileOnlyServiceSection();

        TotalDataViewModel SetupTotalDataSection();
        bool HasTotalDataSection();

        string SetupDataDetailsDescriptionText();
        bool HasDataDetailsDescriptionText();

        /// <summary>
        /// The line-item setup has no Has counterpart and takes a service-promotion feature flag
        /// that decides what is built.
        /// </summary>
        List<BillingLineItemViewModel> SetupLineItemsSection(bool servicePromotion_featureFlag);
        
        BundledDiscountViewModel SetupBundledDiscountSection();
        bool HasBundledDiscountSection();

        DataUsageElementsViewModel SetupIncludedSharedDataSection();
        bool HasIncludedSharedDataSection();

        DataUsageElementsViewModel SetupAdditionalSharedDataSection();
        bool HasAdditionalSharedDataSection();
    }
}
