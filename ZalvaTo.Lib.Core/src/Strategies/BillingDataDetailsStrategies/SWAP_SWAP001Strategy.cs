/*
 * Lists each paired smart-watch line from the lines whose plan type is in the supplied list,
 * pricing it with the charge type given to the constructor. Each item's text shows the formatted
 * number of the line's first paired device, found by DetermineLineNumber. Every other section of
 * the data-details view is off: each Has method returns false and each other Setup method returns
 * null.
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
    public class SWAP_SWAP001Strategy: IBillingDataDetailsStrategy
    {
	    readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;
	    readonly ChargeType _chargeType;
	    readonly BillStatement _billStatement;
	    readonly string _analyticsSelectActionEventIDMobileOnlyChargeHelp;
		/// <summary>
		/// The initializer is replaced in the constructor; a null filter result still leaves an
		/// empty list, so the loop never meets null.
		/// </summary>
		readonly List<AccountLine> _smartWatchLines = new List<AccountLine>();

	    public SWAP_SWAP001Strategy(BillStatement billStatement, List<PlanType> validPlanTypes,
		    IPhoneNumberFormatProvider phoneNumberFormatProvider,
		    string analyticsSelectActionEventIDMobileOnlyChargeHelp, ChargeType chargeType)
	    {
		    _billStatement = billStatement;
		    _chargeType = chargeType;
		    _analyticsSelectActionEventIDMobileOnlyChargeHelp = analyticsSelectActionEventIDMobileOnlyChargeHelp;
		    _smartWatchLines = BillStatementUtil.GetLinesByType(billStatement, validPlanTypes)?.ToList() ?? new List<AccountLine>();
		    _phoneNumberFormatProvider = phoneNumberFormatProvider;
	    }

	    public List<BillingLineItemViewModel> SetupLineItemsSection(bool servicePromotion_featureFlag)
	    {
		    var billingLineItemViewModels = new List<BillingLineItemViewModel>();
		    foreach (AccountLine line in _smartWatchLines)
		    {
			    // A line without a charge of the configured type shows 0.00 rather than being
			    // dropped.
			    var chargeAmount = AccountLineUtil.GetMonthlyChargeByType(line, _chargeType)?.ChargeAmount ?? 0.00m;
			    var formattedText = string.Format(LocalizedStrings.BillStatement_PairedDevice, _phoneNumberFormatProvider.Format(DetermineLineNumber(line), false));
				var billingLineItemViewModel = new BillingLineItemViewModel(BillingLineItemType.PRICE, line.Name, chargeAmount, formattedText, _analyticsSelectActionEventIDMobileOnlyChargeHelp,
				    false, false, true);
			    billingLineItemViewModels.Add(billingLineItemViewModel);

				// The servicePromotion_featureFlag argument is not consulted here; the access
				// promotion item follows its line's item whenever the line has one.
				if (AccountLineUtil.LineHasSmartWatchAccessPromotion(line))
				{
					billingLineItemViewModels.Add(AccountLineUtil.CreateSmartWatchAccessPromotionLineItemViewModel(line));
				}
		    }

		    return billingLineItemViewModels;
	    }

	    /// <summary>
	    /// Returns the first paired device's line number when it is not null or whitespace; a null
	    /// line, null or empty PairedDevices, or a blank number all give string.Empty. Only index 0
	    /// is read, so further paired devices never appear in the text.
	    /// </summary>
	    string DetermineLineNumber(AccountLine line) 
	    {
		    if ((line?.PairedDevices?.Count ?? 0) > 0)
		    {
			    if (!string.IsNullOrWhiteSpace(line.PairedDevices.ElementAt(0).LineNumber))
			    {
				    return line.PairedDevices[0].LineNumber;
			    }

			    return string.Empty;
		    }

		    return string.Empty;
	    }

	    public DataUsageElementsViewModel SetupAdditionalSharedDataSection() => null;

	    public BundledDiscountViewModel SetupBundledDiscountSection() => null;

	    public string SetupDataDetailsDescriptionText() => null;

	    public DataUsageElementsViewModel SetupIncludedSharedDataSection() => null;

	    public MobileOnlyServicesViewModel SetupMobileOnlyServiceSection() => null;

	    public TotalDataViewModel SetupTotalDataSection() => null;

	    public bool HasAdditionalSharedDataSection() => false;

	    public bool HasBundledDiscountSection() => false;

	    public bool HasDataDetailsDescriptionText() => false;

	    public bool HasIncludedSharedDataSection() => false;

	    public bool HasMobileOnlyServiceSection() => false;

	    public bool HasTotalDataSection() => false;
    }
}
