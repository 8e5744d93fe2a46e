/*
 * Shows the statement for a plan upgrade, starting from a historic bill overview. The NewInstance
 * factory resolves the view model from the container and stores that overview. Start runs the base
 * start and then LoadData. LoadData fetches the statement by the overview's StatementId inside
 * HandleLoadData, fills the title, total, details, balance, payment details and plan sections, and
 * then raises OnDataLoaded. The fetched response stays in a field so the taxes-and-fees row can
 * later hand its AllInTaxesAndFees to OnViewTaxesFeesOtherCharges. Both analytics methods report
 * the overview's title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class PlanUpgradeStatementViewModel : ScreenViewModel
    {
        private HistoricBillStatementOverview _historicBillStatementOverview;
        private PlanUpgradeResponse _planUpgradeResponse;
        
        private readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();

        private PaymentBalanceViewModel _paymentBalanceViewModel;
        private PaymentDetailsViewModel _paymentDetailsViewModel;
        private SingleElementViewModel _taxesFeesOtherChargesSingleElementViewModel;
        private StatementDetailsViewModel _statementDetailsViewModel;

        /// <summary>
        /// Use this factory and not the bare constructor, because LoadData and both tracking
        /// methods dereference _historicBillStatementOverview without a null check.
        /// </summary>
        public static PlanUpgradeStatementViewModel NewInstance(HistoricBillStatementOverview historicBillStatementOverview)
        {
            var instance = DependencyContainer.Get<PlanUpgradeStatementViewModel>();
            instance._historicBillStatementOverview = historicBillStatementOverview;
            
            return instance;
        }

        public PlanUpgradeStatementViewModel()
        {
            TotalText = LocalizedStrings.BillStatement_Total;

            // The row begins with an empty value. Selecting it runs ViewTaxesFeesCharges, which
            // reads the response that LoadData stored, so a tap before loading finishes passes
            // null.
            TaxesFeesOtherChargesSingleElementViewModel = new SingleElementViewModel(LocalizedStrings.BillStatement_AllInTaxesAndFees, string.Empty)
            {
                OnElementSelected = ViewTaxesFeesCharges
            };
        }

        /// <summary>
        /// The base start completes before data loading begins.
        /// </summary>
        public override async Task Start() {
            await base.Start();
            await LoadData();
        }

        public string TotalAmountText { get; private set; }

        public string TotalText { get; private set; }

        protected override string InitializedAnalyticsId => AnalyticsEvents.PlanSwitchStatments.PageView;

        public Action OnDataLoaded { get; set; }
        
        public Action<List<AdditionalCharge>> OnViewTaxesFeesOtherCharges { get; set; }

        public List<PlanSwitchStatementSectionViewModel> PlansSection { get; private set; }

        public PaymentBalanceViewModel PaymentBalanceViewModel
        {
            get => _paymentBalanceViewModel;
            private set => SetProperty(ref _paymentBalanceViewModel, value);
        }

        public PaymentDetailsViewModel PaymentDetailsViewModel
        {
            get => _paymentDetailsViewModel;
            private set => SetProperty(ref _paymentDetailsViewModel, value);
        }

        public SingleElementViewModel TaxesFeesOtherChargesSingleElementViewModel
        {
            get => _taxesFeesOtherChargesSingleElementViewModel;
            private set => SetProperty(ref _taxesFeesOtherChargesSingleElementViewModel, value);
        }

        public StatementDetailsViewModel StatementDetailsViewModel
        {
            get => _statementDetailsViewModel;
            private set => SetProperty(ref _statementDetailsViewModel, value);
        }

        private async Task LoadData()
        {
            async Task LoaderTask()
            {
                // The response is kept in a field for ViewTaxesFeesCharges. The lines after it use
                // null-conditional access, so a null response leaves the title and the total null
                // rather than throwing.
                _planUpgradeResponse = await _billingService?.GetPlanUpgradeTransactionStatement(_historicBillStatementOverview.StatementId);

                ScreenTitle = _planUpgradeResponse?.Title;
                TotalAmountText = _planUpgradeResponse?.AmountPostTax.ToAmountWithDollarSignString();
                StatementDetailsViewModel = new StatementDetailsViewModel(_planUpgradeResponse);

                // A null response gives a zero balance. The seven booleans are positional, and
                // PaymentBalanceViewModel defines what each one means.
                PaymentBalanceViewModel = new PaymentBalanceViewModel(
                    _planUpgradeResponse?.AmountPostTax ?? decimal.Zero,
                    true,
                    false,
                    true,
                    true,
                    false,
                    false);

                PaymentDetailsViewModel = PaymentDetailsViewModel.NewInstance(_planUpgradeResponse);

                // This query is lazy and is only enumerated through ToList when the feature flag
                // is on.
                var sortOrderZeroChargeItems = _planUpgradeResponse?.ChargeItems?.Where(chargeItem => chargeItem?.SortOrder == 0);
                bool isChargeItemsFlagOn = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.PlanSwitchStatementsChargeItems);
                // With the flag off, every charge item becomes a section. With it on, only items
                // whose SortOrder is 0 are kept, and the response goes into each section. For
                // example, items with SortOrder 0, 1 and 0 give three sections without the flag
                // and two with it.
                PlansSection = !isChargeItemsFlagOn ? SetupPlansSections(_planUpgradeResponse?.ChargeItems) : SetupPlansSections(sortOrderZeroChargeItems?.ToList(), _planUpgradeResponse);

                OnDataLoaded?.Invoke();
            }
            await HandleLoadData(LoaderTask);
        }

        private List<PlanSwitchStatementSectionViewModel> SetupPlansSections(List<MonthlyCharge> chargeItems)
        {
            var viewModels = new List<PlanSwitchStatementSectionViewModel>();
            // An item is marked last when it equals the list's final element, so normally only the
            // final section is marked. A null list yields an empty list.
            chargeItems?.ForEach(item => viewModels.Add(new PlanSwitchStatementSectionViewModel(item, item == chargeItems?.Last())));
            return viewModels;
        }

        private List<PlanSwitchStatementSectionViewModel> SetupPlansSections(List<MonthlyCharge> chargeItems, PlanUpgradeResponse planUpgradeResponse)
        {
            var viewModels = new List<PlanSwitchStatementSectionViewModel>();
            // This works the same as the overload above, except that each section also receives
            // the whole response.
            chargeItems?.ForEach(item => viewModels.Add(new PlanSwitchStatementSectionViewModel(item, planUpgradeResponse, item == chargeItems?.Last())));
            return viewModels;
        }

        private void ViewTaxesFeesCharges()
        {
            // The callback gets null if no response has loaded yet or the response has no
            // AllInTaxesAndFees. The action is tracked either way.
            OnViewTaxesFeesOtherCharges?.Invoke(_planUpgradeResponse?.AllInTaxesAndFees);
            AnalyticsManager?.Track(AnalyticsEvents.PlanSwitchStatments.ViewTaxesAndFeesAction);
        }

        public override void TrackScreenInitialization()
        {
            // Initialization always reports the NoRender status together with the overview's
            // title.
            var values = new Dictionary<string, object>()
            {
                {AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender},
                {
                    AnalyticsVariables.Common.CurrentPageTitle,
                    _historicBillStatementOverview.Title.ToString()
                }
            };
            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, values);

            // When only preloaded data is present, the Complete render event is sent right away.
            if (HasOnlyPreloadedData)
            {
                TrackScreenRendered();
            }
        }

        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            var status = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;
            // A caller's dictionary is modified in place. Add throws if it already holds the
            // rendering-status or page-title key.
            values = values ?? new Dictionary<string, object>();
            values.Add(AnalyticsConstants.Variables.RenderingStatus, status);
            values.Add(AnalyticsVariables.Common.CurrentPageTitle, _historicBillStatementOverview.Title.ToString());
            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }
    }
}
