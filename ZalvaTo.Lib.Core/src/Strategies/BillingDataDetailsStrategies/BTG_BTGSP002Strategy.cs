/*
 * Builds the view models for the data-details part of a bill statement, covering the account lines
 * whose plan types are in the given list. The constructor selects those lines and computes the
 * total additional data once. Each Has* method reports whether a section applies, and the matching
 * Setup* method builds that section. Line count, the standalone-customer flag and the
 * additional-data total decide the wording and which sections appear. The mobile-only and
 * total-data sections are switched off: their Has* methods return false and their Setup* methods
 * return null.
 */
using System;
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
    public class BTG_BTGSP002Strategy : IBillingDataDetailsStrategy
    {
        private const bool _hasSection = true;

        /// <summary>
        /// Replaced in the constructor, so the list is always non-null after construction.
        /// </summary>
        private List<AccountLine> _byTheGigLines = new List<AccountLine>();
        private IPhoneNumberFormatProvider _phoneNumberFormatProvider;

        private readonly BillStatement _billStatement;
        private readonly string _analyticsSelectActionEventIDMobileOnlyChargeHelp;
        private readonly decimal _totalAdditionalData;
        private readonly bool _isFinalizedStatement;

        public BTG_BTGSP002Strategy(BillStatement billStatement,            
            List<PlanType> validPlanTypes,
            IPhoneNumberFormatProvider phoneNumberFormatProvider,
            string analyticsSelectActionEventIDMobileOnlyChargeHelp, 
            bool isFinalizedStatement)
        {
            _billStatement = billStatement;
            _analyticsSelectActionEventIDMobileOnlyChargeHelp = analyticsSelectActionEventIDMobileOnlyChargeHelp;
            _phoneNumberFormatProvider = phoneNumberFormatProvider;

            // A null result becomes an empty list, so every Count check and foreach below can rely
            // on a list.
            _byTheGigLines = BillStatementUtil.GetLinesByType(billStatement, validPlanTypes)?.ToList() ?? new List<AccountLine>();
            // Computed once and shared by the additional-section check, the additional section and
            // the choice of included-data amount below.
            _totalAdditionalData = BillStatementUtil.CalculateTotalAdditionalDataForBTGFor002Plan(billStatement);
            _isFinalizedStatement = isFinalizedStatement;
        }

        public DataUsageElementsViewModel SetupAdditionalSharedDataSection()
        {
            // Rounds up to a whole number for the usage text. For example, 2.3 becomes 3, while
            // the title shows the unrounded total formatted by ToDecimalPointsWithoutRounding(2).
            var usageInGBs = Math.Ceiling(_totalAdditionalData);

            // Exactly one line selects the singular wording. Zero or several lines select the
            // shared wording.
            var sectionTitle = _byTheGigLines.Count == 1 
                ? string.Format(LocalizedStrings.BillStatement_AdditionalDataFormat, _totalAdditionalData.ToDecimalPointsWithoutRounding(2))
                : string.Format(LocalizedStrings.BillStatement_AdditionalSharedDataFormat, _totalAdditionalData.ToDecimalPointsWithoutRounding(2));

            // The cost comes from the statement itself, not from the rounded usage figure above.
            var dollarsAmount = BillStatementUtil.CalculateTotalAdditionalDataCostForBTGFor002Plan(_billStatement);

            var usageText = string.Format(LocalizedStrings.BillStatement_OveraggeDataUsageChargeFormat, usageInGBs, LocalizedStrings.DataByTheGigRateValue);

            return new DataUsageElementsViewModel(sectionTitle, dollarsAmount, usageText, _isFinalizedStatement, false);
        }

        public BundledDiscountViewModel SetupBundledDiscountSection()
        {
            // The line count is passed as the format argument in both branches, including the
            // single-line one.
            var discountDescription = _byTheGigLines.Count == 1
                ? string.Format(LocalizedStrings.BillStatement_BundledDiscountInfoSingleLine, _byTheGigLines.Count)
                : string.Format(LocalizedStrings.BillStatement_BundledDiscountInfoMultipleLines, _byTheGigLines.Count);

            // The discount total is taken from BTG-type charges and formatted as a negative dollar
            // string.
            var bundledDiscount = BillStatementUtil.CalculateTotalBundleDiscountByTypeFor002NComboPlan(_billStatement, ChargeType.BTG).ToNegativeAmountWithDollarSignString(false);

            return new BundledDiscountViewModel(discountDescription, bundledDiscount);
        }           

        public string SetupDataDetailsDescriptionText()
        {
            // The rate sentence depends on line count. A second sentence is then appended after a
            // space, depending on whether the customer is standalone or bundled.
            var baseString = _byTheGigLines.Count == 1 ? LocalizedStrings.BillStatement_DataChargesRateInfoSingleBTGLine : LocalizedStrings.BillStatement_DataChargesRateInfoMultiBTGLines;            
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
            decimal dataAmount;
            
            //when there is additional data, show the total. when no additional data, compute used data
            if (_totalAdditionalData > decimal.Zero)
            {
                // With any additional data, the used amount shown equals the whole included
                // allowance.
                dataAmount = _billStatement.TotalDataIncluded;
            }
            else
            {
                // Otherwise, sums TotalChargeAmount over each line's BTG charges; null charges
                // fail the type test and are skipped. For example, lines with 1.5 and 0.75 give
                // 2.25.
                dataAmount = _byTheGigLines.Sum(v => v.MonthlyCharges.Where(x => x?.ChargeType == ChargeType.BTG).Sum(x => x.TotalChargeAmount));
            }

            var sectionTitle = _byTheGigLines.Count == 1 
                ? LocalizedStrings.BillStatement_IncludedData 
                : LocalizedStrings.BillStatement_IncludedSharedData;

            // Shows the used amount against TotalDataIncluded. The amount is formatted to two
            // decimals, and the allowance is passed as is.
            var usageText = string.Format(LocalizedStrings.BillStatement_IncludedDataUsedFormat, dataAmount.ToDecimalPointsWithoutRounding(2), _billStatement.TotalDataIncluded);
            
           return new DataUsageElementsViewModel(sectionTitle, null, usageText, _isFinalizedStatement, true);
        }

        public List<BillingLineItemViewModel> SetupLineItemsSection(bool servicePromotion_featureFlag)
        {
            var billingLineItems = new List<BillingLineItemViewModel>();
            foreach (var byTheGigLine in _byTheGigLines)
            {
                // A line with no BTG monthly charge is listed at 0.00.
                var priceAmount = byTheGigLine.GetMonthlyChargeByType(ChargeType.BTG)?.ChargeAmount ?? 0.00M;

                var phoneNumberLineTitle = _phoneNumberFormatProvider.Format(byTheGigLine.LineNumber, false);

                // Uses the line name, the charge and the formatted line number, all under one
                // analytics event ID.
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
                    // The promotion item is inserted directly after its own line's price item.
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
            return null;
        }

        public bool HasAdditionalSharedDataSection()
        {
            // The same total also makes SetupIncludedSharedDataSection show the full allowance as
            // used.
            return _totalAdditionalData > decimal.Zero;
        }

        public bool HasBundledDiscountSection()
        {
            // Only bundled customers get the discount section.
            return !_billStatement.IsStandaloneCustomer;
        }

        public bool HasDataDetailsDescriptionText()
        {
            return _hasSection;
        }

        public bool HasIncludedSharedDataSection()
        {
            // The included section is offered only when the statement includes a positive data
            // amount.
            return _billStatement.TotalDataIncluded > decimal.Zero;
        }

        public bool HasMobileOnlyServiceSection()
        {
            return false;
        }

        public bool HasTotalDataSection()
        {
            return false;
        }
    }
}
