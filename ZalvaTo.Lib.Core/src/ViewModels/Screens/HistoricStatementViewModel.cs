/*
 * Builds the screen state for one past bill statement. NewInstance stores the statement id and
 * cycle offset, and GetBillStatement then fetches the statement and derives each section from it:
 * title, balance, details, taxes and charges, credits, amount due and payments. Each expandable
 * section reports back to this class through IExpandableHandler. Expanding a section pushes its
 * data to the view through an On* callback and collapses every other expandable item. Collapsing
 * it pushes null instead. Analytics events fire only for user-initiated changes, except for
 * auto-collapse of credits and payments, which is tracked as its own event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class HistoricStatementViewModel : StatementViewModel, IExpandableHandler
    {
        /// <summary>
        /// Id of the statement to fetch, set only by NewInstance and read in GetBillStatement.
        /// </summary>
        string _statementId;

        /// <summary>
        /// Stays false unless the CPUC feature flag is on when the statement loads; it is passed to
        /// AmountDueDetailsViewModel.
        /// </summary>
        bool _isHGPEnabled;

        DateTime _statementDate;

        AdditionalChargesViewModel _additionalChargesViewModel;

        /// <summary>
        /// Credit line items built once per load, handed to the view whenever the credits section
        /// expands.
        /// </summary>
        List<BillingLineItemViewModel> _creditChargesBillingLineItemsViewModels;
        /// <summary>
        /// Created empty in NewInstance and refilled by SetupPaymentsExpandableSection; if the
        /// instance did not come from NewInstance it stays null and the null-conditional calls skip
        /// the fill.
        /// </summary>
        List<StatementPaymentDetailsViewModel> _statementPaymentDetailsViewModels;

        bool _isStatementVersion4;
        bool _hasAmountDueSection;
        bool _hasCredits;
        bool _hasTaxes;
        bool _hasPaymentsExpandableSection;

        ExpandableViewModel _additionalChargesExpandableViewModel;
        ExpandableViewModel _creditsExpandableViewModel;
        ExpandableViewModel _paymentsExpandableViewModel;

        StatementDetailsViewModel _statementDetailsViewModel;
        AmountDueDetailsViewModel _amountDueDetailsViewModel;

        /// <summary>
        /// Resolves the instance from the dependency container, then seeds the fields that
        /// GetBillStatement depends on, so use this factory rather than resolving the type
        /// directly.
        /// </summary>
        public static HistoricStatementViewModel NewInstance(HistoricBillStatementOverview statementOverview)
        {
            var model = DependencyContainer.Get<HistoricStatementViewModel>();
            model._statementId = statementOverview.StatementId;
            model.BillingCycleOffset = statementOverview.CycleOffset;
            model._statementPaymentDetailsViewModels = new List<StatementPaymentDetailsViewModel>();
            return model;
        }

        public HistoricStatementViewModel(IBillingService billingService, IPlanService planService, IMobilePaymentMethodService mobilePaymentMethodService) : base(
            billingService, planService, mobilePaymentMethodService)
        {
            // The all-in taxes and fees row is created up front with an empty value, and selecting
            // it runs ViewAllInTaxesAndFees.
            HistoricBillViewAllInTaxesFeesViewModel = new SingleElementViewModel(LocalizedStrings.BillStatement_AllInTaxesAndFees, "", true, true);
            HistoricBillViewAllInTaxesFeesViewModel.OnElementSelected = ViewAllInTaxesAndFees;
        }

        protected override async Task<BillStatement> GetBillStatement()
        {
            BillStatement = await BillingService.GetBillStatement(_statementId);
            // A cycle end date that converts to DateTime.MinValue is treated as missing, and the
            // screen title then becomes empty.
            _statementDate = BillStatement.BillCycleEndDate.ToEasternDateTime();
            ScreenTitle = _statementDate == DateTime.MinValue ? string.Empty : _statementDate.ToFullDateString();
            // IsFinalizedStatement is always true here, so the second argument is true and the
            // third is false.
            PaymentBalanceViewModel = new PaymentBalanceViewModel(BillStatement.Balance, IsFinalizedStatement, !IsFinalizedStatement, true, BillStatement.StatementVersion == 4, false, true);
            StatementDetailsViewModel = new StatementDetailsViewModel(BillStatement);

            AdditionalChargesExpandableViewModel = new ExpandableViewModel(LocalizedStrings.BillStatement_TaxesFeesAndCharges, this,
                AdditionalChargeUtil.GetFormattedTotalAmount(BillStatement.AdditionalCharges));
            _additionalChargesViewModel = new AdditionalChargesViewModel(BillStatement.AdditionalCharges);
            // Must be set before DetermineHasTaxes runs, because that check reads
            // IsStatementVersion4.
            IsStatementVersion4 = BillStatement.StatementVersion == 4;
            HasTaxes = DetermineHasTaxes();
            var hasCreditAggregations = BillStatementUtil.BillStatementContainsCreditAggregations(BillStatement);
            // When the statement has credit aggregations, the aggregation check decides
            // HasCredits; otherwise the plain credit check decides it.
            HasCredits = hasCreditAggregations ? BillStatementUtil.BillStatementContainsCreditAggregations(BillStatement) : BillStatementUtil.BillStatementContainsCredits(BillStatement);
            CreditsExpandableViewModel = SetupCreditsExpandableViewModel(HasCredits, this);
            _creditChargesBillingLineItemsViewModels = SetupCreditCharges();
            HasAmountDueSection = DetermineHasAmountDueSection();
            
            // Must finish before the amount-due view model is built below, which takes the HGP
            // result as an argument.
            if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.CPUC))
            {
              _isHGPEnabled = await BillingService.IsHGPEnabled();  
            }

            if (HasAmountDueSection)
            {
                AmountDueDetailsViewModel = new AmountDueDetailsViewModel(LocalDisposables, BillStatement, AutoPaymentMethod, _isHGPEnabled);
            }

            // A null Payments list makes the lifted comparison false, so the section appears only
            // with at least one payment and the OTMP flag on.
            HasPaymentsExpandableSection = BillStatement?.Payments?.Count > 0 && DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP);
            // Invoked on every load, whether the result is true or false, before the section is
            // built.
            OnPaymentsExpandableSectionDetermined?.Invoke(HasPaymentsExpandableSection);
            if (HasPaymentsExpandableSection)
            {
                SetupPaymentsExpandableSection();
            }

            return BillStatement;
        }

        #region OverridableProperties

        /// <summary>
        /// Historic statements are always treated as finalized.
        /// </summary>
        protected override bool IsFinalizedStatement => true;

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.BillHistoryStatement.PageView;

        protected override string AnalyticsSelectActionEventMobileOnlyChargesHelp => AnalyticsConstants.EventNames.BillHistoryStatement.SelectPreviousBillMobileOnlyChargeHelpAction;

        protected override string AnalyticsSelectActionEventExpand => AnalyticsConstants.EventNames.Billing.BillingExpandAction;

        protected override string AnalyticsSelectActionEventCollapse => AnalyticsConstants.EventNames.Billing.BillingCollapseAction;

        protected override string AnalyticsSelectActionEventAutoCollapse => AnalyticsConstants.EventNames.Billing.BillingAutoCollapseAction;

        #endregion

        #region Actions

        /// <summary>
        /// Receives whether the payments section exists, once per GetBillStatement call.
        /// </summary>
        public Action<bool> OnPaymentsExpandableSectionDetermined { get; set; }

        #endregion

        #region BindableProperties

        public SingleElementViewModel HistoricBillViewAllInTaxesFeesViewModel { get; private set; }

        /// <summary>
        /// Receives the charges view model on expand and null on collapse.
        /// </summary>
        public Action<AdditionalChargesViewModel> OnDisplayAdditionalCharges { get; set; }

        public Action<List<AdditionalCharge>> OnViewAllInTaxesAndFees { get; set; }

        /// <summary>
        /// Receives the credit line items on expand and null on collapse.
        /// </summary>
        public Action<List<BillingLineItemViewModel>> OnDisplayCredits { get; set; }

        /// <summary>
        /// Receives the payment details list on expand and null on collapse.
        /// </summary>
        public Action<List<StatementPaymentDetailsViewModel>> OnDisplayStatementPayments { get; set; }

        #endregion

        #region BindablePropertyListeners
        public bool IsStatementVersion4
        {
            get => _isStatementVersion4;
            set => SetProperty(ref _isStatementVersion4, value);
        }

        public bool HasAmountDueSection
        {
            get => _hasAmountDueSection;
            set => SetProperty(ref _hasAmountDueSection, value);
        }

        public bool HasCredits
        {
            get => _hasCredits;
            set => SetProperty(ref _hasCredits, value);
        }

        public bool HasTaxes
        {
            get => _hasTaxes;
            set => SetProperty(ref _hasTaxes, value);
        }

        public bool HasPaymentsExpandableSection
        {
            get => _hasPaymentsExpandableSection;
            set => SetProperty(ref _hasPaymentsExpandableSection, value);
        }

        public ExpandableViewModel AdditionalChargesExpandableViewModel
        {
            get => _additionalChargesExpandableViewModel;
            set => SetProperty(ref _additionalChargesExpandableViewModel, value);
        }

        public ExpandableViewModel CreditsExpandableViewModel
        {
            get => _creditsExpandableViewModel;
            set => SetProperty(ref _creditsExpandableViewModel, value);
        }

        public ExpandableViewModel PaymentsExpandableViewModel
        {
            get => _paymentsExpandableViewModel;
            set => SetProperty(ref _paymentsExpandableViewModel, value);
        }

        public StatementDetailsViewModel StatementDetailsViewModel
        {
            get => _statementDetailsViewModel;
            set => SetProperty(ref _statementDetailsViewModel, value);
        }

        public AmountDueDetailsViewModel AmountDueDetailsViewModel
        {
            get => _amountDueDetailsViewModel;
            set => SetProperty(ref _amountDueDetailsViewModel, value);
        }

        #endregion

        /// <summary>
        /// Returns a deferred function, so the analytics data reflects BillStatement at the moment
        /// it is invoked, not when this method runs.
        /// </summary>
        protected override Func<Dictionary<string, object>> CreateRenderedAnalyticsData()
        {
            return () => BillStatementUtil.CreateStatementDetailsAnalyticsData(BillStatement);
        }

        /// <summary>
        /// Another view model expanding collapses the charges and credits sections, but not the
        /// payments section.
        /// </summary>
        public override void OnExpanded(BaseViewModel callingViewModel)
        {
            base.OnExpanded(callingViewModel);
            
            AdditionalChargesExpandableViewModel?.CollapseIfExpanded();
            CreditsExpandableViewModel?.CollapseIfExpanded();
        }

        /// <summary>
        /// Matches the caller by reference against the three section view models, so it must be one
        /// of those exact instances. An unmatched caller still triggers the auto-collapse.
        /// </summary>
        public void OnExpanded(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            if (callingViewModel == AdditionalChargesExpandableViewModel)
            {
                if(isUserInitiated)
                    AnalyticsManager.Track(AnalyticsConstants.EventNames.BillingStatements.ExpandTaxesAction);
                OnDisplayAdditionalCharges?.Invoke(_additionalChargesViewModel);
            }
            else if (callingViewModel == CreditsExpandableViewModel)
            {
                if(isUserInitiated)
                    AnalyticsManager.Track(AnalyticsSelectActionEventExpand,
                        new Dictionary<string, object>
                        {
                            {AnalyticsConstantsFile.AnalyticsVariables.Common.CurrentPageSectionName, AnalyticsConstants.Values.Billing.Statements.Credits}
                        });
                OnDisplayCredits?.Invoke(_creditChargesBillingLineItemsViewModels);
            }
            else if (callingViewModel == PaymentsExpandableViewModel)
            {
                if(isUserInitiated)
                    AnalyticsManager.Track(AnalyticsSelectActionEventExpand,
                        new Dictionary<string, object>
                        {
                            {AnalyticsConstantsFile.AnalyticsVariables.Common.CurrentPageSectionName, AnalyticsConstants.Values.Billing.Statements.Payment}
                        });
                OnDisplayStatementPayments?.Invoke(_statementPaymentDetailsViewModels);
            }
            
            // Runs after the matching section is shown so only the caller remains open.
            AutoCollapseExpandableViews(callingViewModel);
        }

        /// <summary>
        /// The null sent through each callback tells the view to clear that section. Auto-collapse
        /// of the charges section is not tracked.
        /// </summary>
        public void OnCollapsed(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            if (callingViewModel == AdditionalChargesExpandableViewModel)
            {
                if(isUserInitiated)
                    AnalyticsManager.Track(AnalyticsConstants.EventNames.BillingStatements.CollapseTaxesAction);
                OnDisplayAdditionalCharges?.Invoke(null);
            }
            else if (callingViewModel == CreditsExpandableViewModel)
            {
                if(isUserInitiated)
                    AnalyticsManager.Track(AnalyticsSelectActionEventCollapse,
                        new Dictionary<string, object>
                        {
                            {AnalyticsConstantsFile.AnalyticsVariables.Common.CurrentPageSectionName, AnalyticsConstants.Values.Billing.Statements.Credits}
                        });
                else
                    AnalyticsManager?.Track(AnalyticsSelectActionEventAutoCollapse,
                        new Dictionary<string, object>
                        {
                            {AnalyticsConstantsFile.AnalyticsVariables.Common.CurrentPageSectionName, AnalyticsConstants.Values.Billing.Statements.Credits}
                        });
                OnDisplayCredits?.Invoke(null);
            }
            else if (callingViewModel == PaymentsExpandableViewModel)
            {
                if(isUserInitiated)
                    AnalyticsManager.Track(AnalyticsSelectActionEventCollapse,
                        new Dictionary<string, object>
                        {
                            {AnalyticsConstantsFile.AnalyticsVariables.Common.CurrentPageSectionName, AnalyticsConstants.Values.Billing.Statements.Payment}
                        });
                else
                    AnalyticsManager?.Track(AnalyticsSelectActionEventAutoCollapse,
                        new Dictionary<string, object>
                        {
                            {AnalyticsConstantsFile.AnalyticsVariables.Common.CurrentPageSectionName, AnalyticsConstants.Values.Billing.Statements.Payment}
                        });
                OnDisplayStatementPayments?.Invoke(null);
            }
        }

        void ViewAllInTaxesAndFees()
        {
            // Passes null to the callback if no statement has been loaded.
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.BillHistoryStatement.ViewAllInTaxesAndFeesAction);
            OnViewAllInTaxesAndFees?.Invoke(BillStatement?.AllInTaxesAndFees);
        }

        bool DetermineHasTaxes()
        {
            // For example, a version 3 statement with fees listed still gives false; version 4
            // also needs a non-null, non-empty fee list.
            return IsStatementVersion4 && BillStatement.AllInTaxesAndFees != null && BillStatement.AllInTaxesAndFees.Count > 0;
        }

        void SetupPaymentsExpandableSection()
        {
            // The count of payments fills the localized title format.
            var title = string.Format(LocalizedStrings.BillStatement_PaymentsExpandableTitle_Format, BillStatement?.Payments?.Count);
            // Sums every payment amount, with 0 when Payments is null. For example, payments of 40
            // and 60 give 100.
            var totalPayments = BillStatement?.Payments?.Sum(payment => payment.Amount) ?? 0;

            //Payments should be represented as negative
            var formattedTotalPayment = (-1.00m * totalPayments).ToNegativeAmountWithDollarSignString();
            // The expandable's subtitle shows that negated total, such as -100 for the example
            // above, in green.
            PaymentsExpandableViewModel = new ExpandableViewModel(title, this, formattedTotalPayment, subtitleTextColor: TextColorType.Green);
            // Cleared first so a repeated load does not duplicate entries; null payments are
            // skipped when refilling.
            _statementPaymentDetailsViewModels?.Clear();
            _statementPaymentDetailsViewModels?.AddRange(BillStatement.Payments.Where(payment => payment != null)
                .Select(payment => new StatementPaymentDetailsViewModel(payment)));
        }

        /// <summary>
        /// Closes billing line items, other-charge account lines and the two local sections that
        /// are not the caller. Each ToList copies the collection before iterating it.
        /// </summary>
        void AutoCollapseExpandableViews(ExpandableViewModel expandableViewModel)
        {
            BillingDataViewModel?.LineItemsDictionary?.ToList().ForEach(entry =>
            {
                entry.Key.CollapseIfExpanded();
            });
            
            BillingOtherChargesViewModel?.AccountLineViewModels?.ToList().ForEach(ViewModel =>
            {
                ViewModel.CollapseIfExpanded();
            });
            
            if (expandableViewModel != AdditionalChargesExpandableViewModel)
                AdditionalChargesExpandableViewModel?.CollapseIfExpanded();
            if (expandableViewModel != CreditsExpandableViewModel)
                CreditsExpandableViewModel?.CollapseIfExpanded();
            if (expandableViewModel != PaymentsExpandableViewModel)
                PaymentsExpandableViewModel?.CollapseIfExpanded();
        }

        bool DetermineHasAmountDueSection()
        {
            // Overdue statements always show the Amount Due section.
            // Otherwise we check the feature flag to see if we should show it.
            if (BillStatement.StatementStatus == StatementStatusType.Overdue)
            {
                return true;
            }

            // For example, a paid statement with the AmountDueSection flag off gets no amount-due
            // section.
            return DynamicConfigManager.GetFeatureFlag(FeatureFlagType.AmountDueSection);
        }
    }
}
