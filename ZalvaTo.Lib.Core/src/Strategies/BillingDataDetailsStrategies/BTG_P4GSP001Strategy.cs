/*
 * Builds the billing data-details sections for lines whose plan type is in the supplied list,
 * working from their BTG monthly charges. The constructor filters the statement's lines once and
 * caches both the lines and their BTG charges, so every Setup method reads the same snapshot.
 * Callers ask a Has method before the matching Setup method: the total data section is always
 * present, the mobile-only summary only for standalone customers, and the description text only
 * for the rest. Sections this plan never shows return null.
 */
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Strategies.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.Strategies.BillingDataDetailsStrategies
{
    public class BTG_P4GSP001Strategy: IBillingDataDetailsStrategy
    {
	    const bool _hasSection = true;
	    readonly IAlertHandler _alertHandler;
	    readonly IEnumerable<MonthlyCharge> _byTheGigCharges;
	    IPhoneNumberFormatProvider _phoneNumberFormatProvider;
	    readonly BillStatement _billStatement;
	    readonly string _analyticsSelectActionEventIDMobileOnlyChargeHelp;
	    List<AccountLine> _byTheGigLines;

	    public BTG_P4GSP001Strategy(BillStatement billStatement, List<PlanType> validPlanTypes,
		    IPhoneNumberFormatProvider phoneNumberFormatProvider, IAlertHandler alertHandler,
		    string analyticsSelectActionEventIDMobileOnlyChargeHelp)
	    {
		    _billStatement = billStatement;
		    _alertHandler = alertHandler;
		    _phoneNumberFormatProvider = phoneNumberFormatProvider;
		    // A null filter result becomes an empty list, so Count and the loops below never meet
		    // null, and with no matching lines the sections report zero lines and 0.00.
		    _byTheGigLines = BillStatementUtil.GetLinesByType(billStatement, validPlanTypes)?.ToList() ?? new List<AccountLine>();
		    // Cached BTG charges feed the mobile-only summary; SetupTotalDataSection fetches the
		    // same charges again instead of reading this field.
		    _byTheGigCharges = AccountLineUtil.GetMonthlyChargesByType(_byTheGigLines, ChargeType.BTG);
		    _analyticsSelectActionEventIDMobileOnlyChargeHelp = analyticsSelectActionEventIDMobileOnlyChargeHelp;
	    }

	    public DataUsageElementsViewModel SetupAdditionalSharedDataSection() => null;

	    public BundledDiscountViewModel SetupBundledDiscountSection() => null;

	    public string SetupDataDetailsDescriptionText() => LocalizedStrings.BillStatement_Discount;

	    public DataUsageElementsViewModel SetupIncludedSharedDataSection() => null;

	    public List<BillingLineItemViewModel> SetupLineItemsSection(bool servicePromotion_featureFlag)
	    {
		    var billingLineItemViewModels = new List<BillingLineItemViewModel>();
		    foreach (AccountLine line in _byTheGigLines) 
		    {
			    // A line with no BTG charge shows 0.00 rather than being skipped, so each filtered
			    // line yields one data item.
			    var chargeAmount = AccountLineUtil.GetMonthlyChargeByType(line, ChargeType.BTG)?.TotalChargeAmount ?? 0.00m;
			    var formattedLineNumber = _phoneNumberFormatProvider.Format(line.LineNumber, false);
			    var billingLineItemViewModel = new BillingLineItemViewModel(BillingLineItemType.DATA_USED, line.Name, chargeAmount, formattedLineNumber, _alertHandler,
				    false, _analyticsSelectActionEventIDMobileOnlyChargeHelp, false, false);
			    billingLineItemViewModels.Add(billingLineItemViewModel);

			    // The promotion item is added only when the line has a service promotion and the
			    // caller's flag is on, and it sits directly after its line's item.
			    if (AccountLineUtil.LineHasServicePromotion(line) && servicePromotion_featureFlag)
			    {
				    billingLineItemViewModels.Add(AccountLineUtil.CreateServicePromotionLineItemViewModel(line));
			    }
		    }

		    return billingLineItemViewModels;
	    }

	    public MobileOnlyServicesViewModel SetupMobileOnlyServiceSection()
	    {
			// Sums ChargeAmount of the cached charges, while the line items and the total data
			// text use TotalChargeAmount; charges of 5.00 and 7.50 give 12.50 before dollar
			// formatting.
			var totalAmountForSection = _byTheGigCharges?.Sum(charge => charge.ChargeAmount) ?? 0.00m;
		    // Exactly one line picks the singular format; zero or two or more lines use the plural
		    // one, so 3 lines fill the plural format with 3.
		    var numberOfLinesText = _byTheGigLines.Count == 1
			    ? string.Format(LocalizedStrings.BillStatement_MobileServiceSingleFormat, _byTheGigLines.Count)
			    : string.Format(LocalizedStrings.BillStatement_MobileServiceFormat, _byTheGigLines.Count);
		    var totalAmountText = totalAmountForSection.ToAmountWithDollarSignString();
		    return new MobileOnlyServicesViewModel(numberOfLinesText, totalAmountText,
			    _analyticsSelectActionEventIDMobileOnlyChargeHelp, _alertHandler);
	    }

	    public TotalDataViewModel SetupTotalDataSection()
	    {
		    var totalDataUsageCharges = AccountLineUtil.GetMonthlyChargesByType(_byTheGigLines, ChargeType.BTG);
		    var totalAmountForSection = totalDataUsageCharges?.Sum(charge => charge.TotalChargeAmount) ?? 0.00m;
		    // The dollar amount comes from the statement-level BTG service usage charge, not from
		    // the per-line sum, which appears only inside the total data text.
		    var totalDataUsageCharge = BillStatementUtil.GetServiceUsageChargeByType(_billStatement, ChargeType.BTG);
		    var totalChargeAmount = totalDataUsageCharge?.ChargeAmount ?? 0.00m;
		    var totalDataText =
			    string.Format(LocalizedStrings.BillStatement_TotalDataFormat, totalAmountForSection.ToDecimalPointsWithoutRounding());
		    var totalDataAmountText = totalChargeAmount.ToAmountWithDollarSignString();
		    return new TotalDataViewModel(totalDataText, totalDataAmountText);
	    }

	    public bool HasAdditionalSharedDataSection() => false;

	    public bool HasBundledDiscountSection() => false;

	    public bool HasDataDetailsDescriptionText() => !_billStatement.IsStandaloneCustomer;

	    public bool HasIncludedSharedDataSection() => false;

	    public bool HasMobileOnlyServiceSection() => _billStatement.IsStandaloneCustomer;

	    public bool HasTotalDataSection() => _hasSection;
    }
}
