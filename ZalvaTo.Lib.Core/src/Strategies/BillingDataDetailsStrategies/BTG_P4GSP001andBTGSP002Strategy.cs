/*
 * Builds bill-statement data-details view models for the account lines in the given plan types,
 * for the combo description. This strategy offers no additional or included shared-data sections.
 * Instead it offers a total-data section summed from the lines' BTG charges. The constructor
 * selects the lines, returning an empty list when none are found. Each Has* method says whether a
 * section applies, and the matching Setup* method builds it. The line items, bundled discount and
 * standalone/bundled description suffix follow the same rules as the single-plan strategy.
 */
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Strategies.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.Strategies.BillingDataDetailsStrategies
{
    public class BTG_P4GSP001andBTGSP002Strategy : IBillingDataDetailsStrategy
    {
        private const bool _hasSection = true;

        private readonly IEnumerable<MonthlyCharge> _byTheGigCharges;
        private List<AccountLine> _byTheGigLines = new List<AccountLine>();
        private IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        private BillStatement _billStatement;
        private readonly string _analyticsSelectActionEventIDMobileOnlyChargeHelp;

        public BTG_P4GSP001andBTGSP002Strategy(BillStatement billStatement,
                                            List<PlanType> validPlanTypes,
                                            IPhoneNumberFormatProvider phoneNumberFormatProvider,
                                            string analyticsSelectActionEventIDMobileOnlyChargeHelp)
        {
            _billStatement = billStatement;
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
            // A null result becomes an empty list, so the counts and loops below never see null.
            _byTheGigLines = BillStatementUtil.GetLinesByType(billStatement, validPlanTypes)?.ToList() ?? new List<AccountLine>();
            _byTheGigCharges = _byTheGigLines.GetMonthlyChargesByType(ChargeType.BTG);
            _analyticsSelectActionEventIDMobileOnlyChargeHelp = analyticsSelectActionEventIDMobileOnlyChargeHelp;
        }

        public DataUsageElementsViewModel SetupAdditionalSharedDataSection()
        {
            return null;
        }

        public BundledDiscountViewModel SetupBundledDiscountSection()
        {
            // Exactly one line selects the singular discount text. Any other count selects the
            // multi-line text, with the count as its argument.
            var discountDescription = _byTheGigLines.Count == 1
                ? string.Format(LocalizedStrings.BillStatement_BundledDiscountInfoSingleLine, _byTheGigLines.Count)
                : string.Format(LocalizedStrings.BillStatement_BundledDiscountInfoMultipleLines, _byTheGigLines.Count);

            // Formats the statement's BTG bundle discount as a negative dollar string.
            var bundledDiscount = BillStatementUtil.CalculateTotalBundleDiscountByTypeFor002NComboPlan(_billStatement, ChargeType.BTG).ToNegativeAmountWithDollarSignString(false);

            return new BundledDiscountViewModel(discountDescription, bundledDiscount);
        }

        public string SetupDataDetailsDescriptionText()
        {
            // The combo description is the same for any line count. Only the standalone/bundled
            // suffix varies.
            var baseString = LocalizedStrings.BillStatement_DataChargesRatesComboPlanDescription;

            if (_billStatement.IsStandaloneCustomer)
            {
                baseString = baseString + " " + LocalizedStrings.BillStatement_DataChargesRateStandAlone;
            }
            else
            {
                baseString = baseString + " " + LocalizedStrings.BillStatement_DataChargesRateInfoBundled;
            }

            return baseString;
        }

        public DataUsageElementsViewModel SetupIncludedSharedDataSection()
        {
            return null;
        }
        
        public List<BillingLineItemViewModel> SetupLineItemsSection(bool servicePromotion_featureFlag)
        {
            var billingLineItems = new List<BillingLineItemViewModel>();
            foreach (var byTheGigLine in _byTheGigLines)
            {
                // A line without a BTG monthly charge is shown with a 0.00 price.
                var priceAmount = byTheGigLine.GetMonthlyChargeByType(ChargeType.BTG)?.ChargeAmount ?? 0.00M;

                // The formatted line number becomes the item's subtitle.
                var phoneNumberLineTitle = _phoneNumberFormatProvider.Format(byTheGigLine.LineNumber, false);

                var lineItem = new BillingLineItemViewModel(BillingLineItemType.PRICE,
                                                            byTheGigLine.Name,
                                                            priceAmount,
                                                            phoneNumberLineTitle,
                                                            _analyticsSelectActionEventIDMobileOnlyChargeHelp);

                billingLineItems.Add(lineItem);

                // show service promotion if exists and feature flag set.
                // Scenario Ticket : #202456
                if (byTheGigLine.LineHasServicePromotion() && servicePromotion_featureFlag)
                {
                    // Promotion items follow their own line's price item, and only when the flag
                    // passed in is set.
                    billingLineItems.Add(byTheGigLine.CreateServicePromotionLineItemViewModel());
                }
            }
            return billingLineItems;
        }

        public MobileOnlyServicesViewModel SetupMobileOnlyServiceSection()
        {
            return null;
        }

        public TotalDataViewModel SetupTotalDataSection()
        {
            // Sums TotalChargeAmount of every BTG charge across all lines, with a null collection
            // giving 0. For example, 1.2 and 0.8 give 2.00 in the text.
            var totalBTGCharges = _byTheGigLines.GetMonthlyChargesByType(ChargeType.BTG)?.Sum(charge => charge.TotalChargeAmount) ?? 0.00M;
            // The displayed cost is the statement's BTG service usage charge, not the summed
            // amount above. A missing charge gives 0.00.
            var totalBTGServiceUsageCharge = BillStatementUtil.GetServiceUsageChargeByType(_billStatement, ChargeType.BTG)?.ChargeAmount ?? 0.00M;

            //Format the strings that will be shown to the user
            var totalText = string.Format(LocalizedStrings.BillStatement_TotalDataFormat, totalBTGCharges.ToDecimalPointsWithoutRounding(2));
            var costText = totalBTGServiceUsageCharge.ToAmountWithDollarSignString(false);

            return new TotalDataViewModel(totalText, costText);
        }

        public bool HasAdditionalSharedDataSection()
        {
            return false;
        }

        public bool HasBundledDiscountSection()
        {
            // Bundled customers only. Standalone customers get no discount section.
            return !_billStatement.IsStandaloneCustomer;
        }

        public bool HasDataDetailsDescriptionText()
        {
            return _hasSection;
        }

        public bool HasIncludedSharedDataSection()
        {
            return false;
        }

        public bool HasMobileOnlyServiceSection()
        {
            return false;
        }

        public bool HasTotalDataSection()
        {
            // Always true, so SetupTotalDataSection always applies for this strategy.
            return _hasSection;
        }
    }
}
