/*
 * Builds the data-details sections for lines whose plan type is in the supplied list, pricing them
 * with the charge type passed to the constructor. The line list is filtered once and shared by the
 * line items and the bundled discount summary. Non-standalone customers see a discount summary
 * whose amount comes from a statement-level bundle discount calculation, and every customer gets a
 * description text worded by the standalone flag. Shared data, mobile-only and total data sections
 * are always off.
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
    public class UTD_BTGSP002Strategy: IBillingDataDetailsStrategy
    {
	    const bool _hasSection = true;
	    readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;
	    readonly ChargeType _chargeType;
	    readonly BillStatement _billStatement;
	    readonly string _analyticsSelectActionEventIDMobileOnlyChargeHelp;
	    readonly List<AccountLine> _unlimitedLines = new List<AccountLine>();

	    public UTD_BTGSP002Strategy(BillStatement billStatement, List<PlanType> validPlanTypes,
		    IPhoneNumberFormatProvider phoneNumberFormatProvider,
		    string analyticsSelectActionEventIDMobileOnlyChargeHelp, ChargeType chargeType)
	    {
		    _billStatement = billStatement;
		    _chargeType = chargeType;
		    _analyticsSelectActionEventIDMobileOnlyChargeHelp = analyticsSelectActionEventIDMobileOnlyChargeHelp;
		    // A null filter result becomes an empty list, so Count and the loop below never
		    // dereference null.
		    _unlimitedLines = BillStatementUtil.GetLinesByType(billStatement, validPlanTypes)?.ToList() ?? new List<AccountLine>();
		    _phoneNumberFormatProvider = phoneNumberFormatProvider;
	    }

	    public DataUsageElementsViewModel SetupAdditionalSharedDataSection() => null;

	    public BundledDiscountViewModel SetupBundledDiscountSection()
	    {
		    // One line selects the single-line wording; zero or several lines use the multi-line
		    // one, filled with the count, such as 2.
		    var linesText = _unlimitedLines.Count == 1
			    ? string.Format(LocalizedStrings.BillStatement_BundledDiscountInfoSingleLine, _unlimitedLines.Count)
			    : string.Format(LocalizedStrings.BillStatement_BundledDiscountInfoMultipleLines, _unlimitedLines.Count);
		    // The discount total is computed from the whole statement for the configured charge
		    // type, not from the filtered lines, and is rendered as a negative dollar amount.
		    var amountText = BillStatementUtil.CalculateTotalBundleDiscountByTypeFor002NComboPlan(_billStatement, _chargeType).ToNegativeAmountWithDollarSignString();
		    return new BundledDiscountViewModel(linesText, amountText);
	    }

	    public string SetupDataDetailsDescriptionText()
	    {
			// Chosen at call time from IsStandaloneCustomer; HasDataDetailsDescriptionText always
			// returns true, so one of the two texts is always shown.
			return _billStatement.IsStandaloneCustomer ?  LocalizedStrings.BillStatement_DataChargesRateStandAlone 
				: LocalizedStrings.BillStatement_DataChargesRateInfoBundled;
	    } 

	    public DataUsageElementsViewModel SetupIncludedSharedDataSection() => null;

	    public List<BillingLineItemViewModel> SetupLineItemsSection(bool servicePromotion_featureFlag)
	    {
		    var billingLineItemViewModels = new List<BillingLineItemViewModel>();
		    foreach (AccountLine line in _unlimitedLines) {
			    var chargeAmount = AccountLineUtil.GetMonthlyChargeByType(line, _chargeType)?.ChargeAmount ?? 0.00m;
			    var formattedText = _phoneNumberFormatProvider.Format(line.LineNumber, false);
			    var billingLineItemViewModel = new BillingLineItemViewModel(BillingLineItemType.PRICE, line.Name, chargeAmount, formattedText, _analyticsSelectActionEventIDMobileOnlyChargeHelp, false, false,true);
			    billingLineItemViewModels.Add(billingLineItemViewModel);
			    
				// The promotion item follows its line's item only when the line has a service
				// promotion and the feature flag is set.
				if (AccountLineUtil.LineHasServicePromotion(line) && servicePromotion_featureFlag)
				{
					billingLineItemViewModels.Add(AccountLineUtil.CreateServicePromotionLineItemViewModel(line));
				}
		    }

		    return billingLineItemViewModels;
	    }

	    public MobileOnlyServicesViewModel SetupMobileOnlyServiceSection() => null;

	    public TotalDataViewModel SetupTotalDataSection() => null;

	    public bool HasAdditionalSharedDataSection() => false;

	    public bool HasBundledDiscountSection() => !_billStatement.IsStandaloneCustomer;

	    public bool HasDataDetailsDescriptionText() => _hasSection;

	    public bool HasIncludedSharedDataSection() => false;

	    public bool HasMobileOnlyServiceSection() => false;

	    public bool HasTotalDataSection() => false;
    }
}
