/*
 * Builds the line-item list for lines whose plan type is in the supplied list, pricing each one
 * with its UTD monthly charge. The statement's standalone flag is passed into every line item and
 * also decides whether the discount description text is offered. All other sections are off, with
 * their Has methods returning false and their Setup methods returning null.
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
    public class UTD_P4GSP001Strategy : IBillingDataDetailsStrategy
    {
        const bool _hasSection = true;
        IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        readonly IAlertHandler _alertHandler;
        readonly BillStatement _billStatement;
        readonly List<AccountLine> _unlimitedLines;
        readonly string _analyticsSelectActionEventIDMobileOnlyChargeHelp;

        public UTD_P4GSP001Strategy(BillStatement billStatement, List<PlanType> validPlanTypes,
            IPhoneNumberFormatProvider phoneNumberFormatProvider, IAlertHandler alertHandler,
            string analyticsSelectActionEventIDMobileOnlyChargeHelp)
		{
            _billStatement = billStatement;
            _analyticsSelectActionEventIDMobileOnlyChargeHelp = analyticsSelectActionEventIDMobileOnlyChargeHelp;
			_phoneNumberFormatProvider = phoneNumberFormatProvider;
            _alertHandler = alertHandler;
            // A null filter result becomes an empty list, so SetupLineItemsSection then returns an
            // empty list.
            _unlimitedLines = BillStatementUtil.GetLinesByType(billStatement, validPlanTypes)?.ToList() ?? new List<AccountLine>();
		}

	    public DataUsageElementsViewModel SetupAdditionalSharedDataSection() => null;

	    public BundledDiscountViewModel SetupBundledDiscountSection() => null;

	    public string SetupDataDetailsDescriptionText() => LocalizedStrings.BillStatement_Discount;

	    public DataUsageElementsViewModel SetupIncludedSharedDataSection() => null;

	    public List<BillingLineItemViewModel> SetupLineItemsSection(bool servicePromotion_featureFlag)
		{
            var billingLineItemViewModels = new List<BillingLineItemViewModel>();
			foreach (AccountLine accountLine in _unlimitedLines)
			{
				// The charge type is fixed to UTD here rather than passed in; a line with no UTD
				// charge shows 0.00.
				var chargeAmount = AccountLineUtil.GetMonthlyChargeByType(accountLine, ChargeType.UTD)?.ChargeAmount ?? 0.00m;
				var formattedLineNumber = _phoneNumberFormatProvider.Format(accountLine.LineNumber, false);
				// IsStandaloneCustomer is read from the same statement for each item, so every
				// item in the list carries the same value.
				var billingLineItemViewModel = new BillingLineItemViewModel(BillingLineItemType.PRICE, accountLine.Name, chargeAmount, formattedLineNumber, _alertHandler, _billStatement.IsStandaloneCustomer, 
				    _analyticsSelectActionEventIDMobileOnlyChargeHelp, true, false);
				billingLineItemViewModels.Add(billingLineItemViewModel);

				// Both conditions are needed, and the promotion item is inserted directly after
				// the line it belongs to.
				if (AccountLineUtil.LineHasServicePromotion(accountLine) && servicePromotion_featureFlag)
				{
					billingLineItemViewModels.Add(AccountLineUtil.CreateServicePromotionLineItemViewModel(accountLine));
				}
			}

			return billingLineItemViewModels;
		}

	    public MobileOnlyServicesViewModel SetupMobileOnlyServiceSection() => null;

	    public TotalDataViewModel SetupTotalDataSection() => null;

		public bool HasAdditionalSharedDataSection() => false;

	    public bool HasBundledDiscountSection() => false;

	    /// <summary>
	    /// Description text is offered only when the customer is not standalone; standalone
	    /// customers get none.
	    /// </summary>
	    public bool HasDataDetailsDescriptionText() => !_billStatement.IsStandaloneCustomer;

	    public bool HasIncludedSharedDataSection() => false;

	    public bool HasMobileOnlyServiceSection() => false;

	    public bool HasTotalDataSection() => false;
    }
}
