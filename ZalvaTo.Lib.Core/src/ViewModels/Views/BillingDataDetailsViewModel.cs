/*
 * Builds the data-charges section of a bill statement by choosing a strategy for the charge type
 * and statement version. NewInstance resolves the view model, whose constructor stores the phone
 * number formatter in a static field. It then picks the strategy with that formatter.
 * SetupProperties asks the strategy about each section in a fixed order and creates only the
 * sections it reports as present.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Strategies.BillingDataDetailsStrategies;
using ZalvaTo.Lib.Core.Strategies.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class BillingDataDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Static, so every construction overwrites it for all instances. The static strategy
        /// selection reads whichever formatter the most recently constructed instance supplied.
        /// </summary>
        private static IPhoneNumberFormatProvider _phoneNumberFormatProvider;

        /// <summary>
        /// The container must resolve the instance before the strategy is chosen, because that
        /// resolution fills the static formatter field passed to each strategy.
        /// </summary>
        public static BillingDataDetailsViewModel NewInstance(BillStatement statement, List<PlanType> validPlanTypes, bool isFinalizedStatement, IAlertHandler alertHandler, string analyticsActionEventIDMobileOnlyCharges = null, ChargeType chargeType = ChargeType.UTD_PLUS)
        {
            var viewModel = DependencyContainer.Get<BillingDataDetailsViewModel>();
            viewModel.IsByTheGig = chargeType == ChargeType.BTG;
            viewModel.IsFinalizedStatement = isFinalizedStatement;
            viewModel.AnalyticsSelectActionEventIDMobileOnlyChargeHelp = analyticsActionEventIDMobileOnlyCharges;
            // The by-the-gig flag is derived again from chargeType here, and chargeType itself is
            // also passed through for the SWAP and default branches.
            viewModel.BillingDataDetailsStrategy = DetermineBillingDataStrategy(chargeType == ChargeType.BTG, isFinalizedStatement, statement, validPlanTypes, alertHandler, viewModel.AnalyticsSelectActionEventIDMobileOnlyChargeHelp, chargeType);
            viewModel = SetupProperties(viewModel);
            return viewModel;
        }

        public BillingDataDetailsViewModel(IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
        }

        public IBillingDataDetailsStrategy BillingDataDetailsStrategy { get; set; }

        public bool IsFinalizedStatement { get; set; }

        public string AnalyticsSelectActionEventIDMobileOnlyChargeHelp { get; set; }

        public MobileOnlyServicesViewModel MobileOnlyServiceViewModel { get; set; }

        public bool HasMobileOnlyServiceAtAccountLevel { get; set; }

        public TotalDataViewModel TotalDataViewModel { get; set; }

        public bool HasTotalData { get; set; }

        public string DataDetailsDescriptionText { get; set; }

        public bool HasDataDetailsDescription { get; set; }

        public List<BillingLineItemViewModel> LineItemsViewModels { get; set; }

        public BundledDiscountViewModel BundledDiscountViewModel { get; set; }

        public bool HasBundledDiscount { get; set; }

        public DataUsageElementsViewModel IncludedSharedDataViewModel { get; set; }

        public bool HasIncludedSharedData { get; set; }

        public DataUsageElementsViewModel AdditionalSharedDataViewModel { get; set; }

        public bool HasAdditionalSharedData { get; set; }

        public bool IsByTheGig { get; set; }

        /// <summary>
        /// By-the-gig uses StatementVersion 1, then 3, then any other version for its three
        /// strategies. SWAP has a single strategy. All remaining charge types pick by version 1
        /// versus any other. For example, BTG with version 2 gets BTG_BTGSP002Strategy, and
        /// UTD_PLUS with version 3 gets UTD_BTGSP002Strategy.
        /// </summary>
        private static IBillingDataDetailsStrategy DetermineBillingDataStrategy(bool isBytheGig, bool isFinalizedStatement, BillStatement billStatement, List<PlanType> validPlanTypes, IAlertHandler alertHandler, string analyticsSelectActionEventIDMobileOnlyChargeHelp, ChargeType chargeType = ChargeType.UNKNOWN)
        {

            if (isBytheGig)
            {
                if (billStatement.StatementVersion == 1)
                {
                    // Only the version 1 strategies receive the alert handler.
                    return new BTG_P4GSP001Strategy(billStatement, validPlanTypes, _phoneNumberFormatProvider, alertHandler, analyticsSelectActionEventIDMobileOnlyChargeHelp);
                }
                else if (billStatement.StatementVersion == 3)
                {
                    return new BTG_P4GSP001andBTGSP002Strategy(billStatement, validPlanTypes, _phoneNumberFormatProvider, analyticsSelectActionEventIDMobileOnlyChargeHelp);
                }
                else
                {
                    return new BTG_BTGSP002Strategy(billStatement, validPlanTypes, _phoneNumberFormatProvider, analyticsSelectActionEventIDMobileOnlyChargeHelp, isFinalizedStatement);
                }
            }
            else if (chargeType == ChargeType.SWAP)
            {
                return new SWAP_SWAP001Strategy(billStatement, validPlanTypes, _phoneNumberFormatProvider, analyticsSelectActionEventIDMobileOnlyChargeHelp, chargeType);
            }
            else
            {
                if (billStatement.StatementVersion == 1)
                {
                    return new UTD_P4GSP001Strategy(billStatement, validPlanTypes, _phoneNumberFormatProvider, alertHandler, analyticsSelectActionEventIDMobileOnlyChargeHelp);
                }
                else
                {
                    return new UTD_BTGSP002Strategy(billStatement, validPlanTypes, _phoneNumberFormatProvider, analyticsSelectActionEventIDMobileOnlyChargeHelp, chargeType);
                }
            }
        }

        /// <summary>
        /// Each Has flag is set from the strategy before its matching section is created. A section
        /// whose flag is false keeps a null view model, so views should check the flag first.
        /// </summary>
        private static BillingDataDetailsViewModel SetupProperties(BillingDataDetailsViewModel viewModel)
        {
            viewModel.HasMobileOnlyServiceAtAccountLevel = viewModel.BillingDataDetailsStrategy.HasMobileOnlyServiceSection();
            if (viewModel.HasMobileOnlyServiceAtAccountLevel)
            {
                viewModel.MobileOnlyServiceViewModel = viewModel.BillingDataDetailsStrategy.SetupMobileOnlyServiceSection();
            }

            viewModel.HasTotalData = viewModel.BillingDataDetailsStrategy.HasTotalDataSection();
            if (viewModel.HasTotalData)
            {
                viewModel.TotalDataViewModel = viewModel.BillingDataDetailsStrategy.SetupTotalDataSection();
            }

            viewModel.HasDataDetailsDescription = viewModel.BillingDataDetailsStrategy.HasDataDetailsDescriptionText();
            if (viewModel.HasDataDetailsDescription)
            {
                viewModel.DataDetailsDescriptionText = viewModel.BillingDataDetailsStrategy.SetupDataDetailsDescriptionText();
            }

            // Line items are always built and have no Has flag. The bill statement promotions
            // feature flag from the dynamic config manager is passed to the strategy.
            viewModel.LineItemsViewModels = viewModel.BillingDataDetailsStrategy.SetupLineItemsSection(viewModel.DynamicConfigManager.GetFeatureFlag(FeatureFlagType.BillStatementPromotions));

            viewModel.HasBundledDiscount = viewModel.BillingDataDetailsStrategy.HasBundledDiscountSection();
            if (viewModel.HasBundledDiscount)
            {
                viewModel.BundledDiscountViewModel = viewModel.BillingDataDetailsStrategy.SetupBundledDiscountSection();
            }

            viewModel.HasIncludedSharedData = viewModel.BillingDataDetailsStrategy.HasIncludedSharedDataSection();
            if (viewModel.HasIncludedSharedData)
            {
                viewModel.IncludedSharedDataViewModel = viewModel.BillingDataDetailsStrategy.SetupIncludedSharedDataSection();
            }

            viewModel.HasAdditionalSharedData = viewModel.BillingDataDetailsStrategy.HasAdditionalSharedDataSection();
            if (viewModel.HasAdditionalSharedData)
            {
                viewModel.AdditionalSharedDataViewModel = viewModel.BillingDataDetailsStrategy.SetupAdditionalSharedDataSection();
            }

            return viewModel;
        }
    }
}
