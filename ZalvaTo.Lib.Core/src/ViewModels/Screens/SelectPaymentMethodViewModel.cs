/*
 * Lists the user's stored payment methods for a one-time payment and passes the chosen one on.
 * Start fetches the methods through the payment service and builds one selectable card row per
 * method, in list order, with the first preselected. It then sets CurrentPaymentMethod from the
 * selected row's PaymentMethodId. ContinueCTA is enabled only while that method is not expired,
 * and it sends segment, method and amount to OnContinueToReviewPayment. A feature flag decides
 * whether the extra row adds a card after a card-count check, or opens payment-method management.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class SelectPaymentMethodViewModel : ScreenViewModel
    {
        #region Constants

        readonly string TAG = typeof(SelectPaymentMethodViewModel).Name;
        /// <summary>
        /// Index of the row preselected after loading. It is also the index used for the initial
        /// CurrentPaymentMethod, so row and selection agree.
        /// </summary>
        const int DEFAULT_CELL_SELECTION = 0;

        #endregion

        #region Instance Fields

        decimal _paymentAmount;
        BalanceSegment _balanceSegment;
        PaymentMethodDTO _paymentMethod;
        IObservable<bool> _canContinueCTAExecute;
        readonly IMobilePaymentMethodService _paymentMethodsService;

        List<PaymentMethodDTO> _paymentMethods;
        SelectableGroupViewModel _paymentMethodsSelectableGroupViewModel;
        /// <summary>
        /// Backing field for CurrentPaymentMethod. It is null until data loads, and stays null when
        /// the list is empty or no method matches the selected row.
        /// </summary>
        PaymentMethodDTO _currentPaymentMethod;

        #endregion

        #region Properties
		protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>
        {
            CacheRefreshType.PaymentMethodsUpdate
		};

        public SingleElementViewModel AddPaymentMethodViewModel { get; set; }
        #endregion

        #region Initializers

        /// <summary>
        /// Commands and texts are set here, not in the constructor, so only instances made through
        /// NewInstance have ContinueCTA and CancelCTA.
        /// </summary>
        public static SelectPaymentMethodViewModel NewInstance(BalanceSegment balanceSegment, decimal paymentAmount)
        {
            var viewModel = DependencyContainer.Get<SelectPaymentMethodViewModel>();
            viewModel._paymentAmount = paymentAmount;
            viewModel._balanceSegment = balanceSegment;
            viewModel.SectionTitle = LocalizedStrings.PaymentMethodSelect_Title;
            viewModel.ContinueCTAText = LocalizedStrings.Continue;
            viewModel.CancelCTAText = LocalizedStrings.Cancel;
            // The property chain yields a value only once CurrentPaymentMethod is non-null, and a
            // true Expired maps to false. An expired card disables Continue, and each new
            // selection re-evaluates it.
            viewModel._canContinueCTAExecute = viewModel.WhenAny(vm => vm.CurrentPaymentMethod.Expired, (cardExpired) => !cardExpired.Value);
            viewModel.ContinueCTA = ReactiveCommand.Create(viewModel.ContinueToReviewPayment, viewModel._canContinueCTAExecute);
            viewModel.CancelCTA = ReactiveCommand.Create(viewModel.CancelSelectPayment);

            return viewModel;
        }

        public SelectPaymentMethodViewModel(IMobilePaymentMethodService paymentMethodsService)
        {
            _paymentMethodsService = paymentMethodsService;

            ScreenTitle = LocalizedStrings.PaymentMethod_Title;


            // With the flag on, the row starts the add-card path. With it off, a row built the
            // same way but with a different label opens payment-method management.
            if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMPPhase1Errors)) {
                AddPaymentMethodViewModel = new SingleElementViewModel(LocalizedStrings.AddPaymentMethod, "", true, true, false, false, "")
                {
                    OnElementSelected = OnAddPaymentMethodSelected
                };
            } else {
                AddPaymentMethodViewModel = new SingleElementViewModel(LocalizedStrings.PaymentMethod_Manage, "", true, true, false, false, "")
                {
                    OnElementSelected = OnManagePaymentMethodsSelected
                };
            }
        }

        /// <summary>
        /// The base start runs to completion before payment methods are fetched.
        /// </summary>
        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        private async Task LoadData()
        {
            Func<Task> loadDataFromServer = async () =>
            {
                // The list is stored before the group is built, because both the group setup and
                // later selection lookups read _paymentMethods.
                _paymentMethods = await _paymentMethodsService.GetPaymentMethods();
                SetupPaymentMethodsSelectableGroup();
                // Sets CurrentPaymentMethod for the preselected row. With an empty list, the range
                // check in UpdateSelectedCreditCardInfo leaves it null.
                UpdateSelectedCreditCardInfo(DEFAULT_CELL_SELECTION);
            };

            await HandleLoadData(loadDataFromServer, () => null);
        }

        #endregion

        #region Overridden Members

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.OTMPFlow.SelectPaymentMethod.PageView;
        protected override (bool isAbandonment, string analyticsEventId, Dictionary<string, object> analyticsValues) AnayticsFeatureAbandonOnNavigatingAway => (false, AnalyticsFeatures.OTMP.OneTimePaymentAbandon,
            new Dictionary<string, object>
            {
                { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay },
                { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.OneTimePayment }
            });

        #endregion

        #region Bindable properties

        public string SectionTitle { get; set; }

        public string ContinueCTAText { get; set; }

        public string CancelCTAText { get; set; }

        public ReactiveCommand<Unit, Unit> ContinueCTA { get; set; }

        public ReactiveCommand<Unit, Unit> CancelCTA { get; set; }

        public Action<BalanceSegment, PaymentMethodDTO, decimal> OnContinueToReviewPayment { get; set; }

        public Action OnDismiss { get; set; }
        public Action OnGoBack { get; set; }

        public Action<PaymentMethodDTO> OnAddPaymentSelected { get; set; }

        public Action OnManagePaymentMethods { get; set; }

        public SelectableGroupViewModel PaymentMethodsSelectableGroupViewModel
        {
            get { return _paymentMethodsSelectableGroupViewModel; }
            set { SetProperty(ref _paymentMethodsSelectableGroupViewModel, value); }
        }

        /// <summary>
        /// Set from UpdateSelectedCreditCardInfo. The WhenAny in NewInstance watches this
        /// property's Expired to enable ContinueCTA.
        /// </summary>
        public PaymentMethodDTO CurrentPaymentMethod
        {
            get { return _currentPaymentMethod; }
            set { SetProperty(ref _currentPaymentMethod, value); }
        }

        #endregion

        #region Private Functions

        private void SetupPaymentMethodsSelectableGroup()
        {
            List<BaseSelectableViewModel> selectableCardVMs = new List<BaseSelectableViewModel>();

            // Rows are added in the order the service returned them, so row index i shows
            // _paymentMethods[i].
            foreach (var paymentmethod in _paymentMethods)
            {
                selectableCardVMs.Add(
                    new SelectableCreditCardViewModel(paymentmethod));
            }

            // Each selection change passes the new row index to UpdateSelectedCreditCardInfo.
            PaymentMethodsSelectableGroupViewModel = new SelectableGroupViewModel(selectableCardVMs, DEFAULT_CELL_SELECTION)
            {
                OnSelectionChanged = UpdateSelectedCreditCardInfo
            };
        }

        void OnManagePaymentMethodsSelected()
        {
            // The callback runs before the two analytics events. Leaving to manage methods is also
            // tracked as an abandoned one-time payment.
            OnManagePaymentMethods?.Invoke();
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.OTMPFlow.SelectPaymentMethod.ManagePaymentMethod);
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentAbandon);
        }

        private void OnAddPaymentMethodSelected()
        {
            AnalyticsManager?.Track(AnalyticsEvents.AddPaymentMethod.AddPaymentMethodButton);
            // A count equal to CardsLimit already counts as full. In that case the alert shows,
            // the refusal is tracked, and OnAddPaymentSelected is not called.
            if (_paymentMethods.Count >= PaymentConstants.CardsLimit)
            {
                AlertHandler?.ShowAlert(PaymentMethodAlertsUtil.NumberOfCardsExceeded(AnalyticsManager));
                AnalyticsManager?.Track(AnalyticsEvents.AddPaymentMethod.UnableToAddPaymentMethod);
                return;
            }

            OnAddPaymentSelected?.Invoke(_paymentMethod);
        }

        private void ContinueToReviewPayment()
        {
            var attributes = new Dictionary<string, object>
            {
                { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay },
                { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.OneTimePayment }
            };

            // Argument order matches ReviewStatementPaymentViewModel.NewInstance: balance segment,
            // payment method, then amount.
            OnContinueToReviewPayment?.Invoke(_balanceSegment, CurrentPaymentMethod, _paymentAmount);
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ContinueButtonAction, attributes);
        }

        private void CancelSelectPayment()
        {
            var attributes = new Dictionary<string, object>
            {
                { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay },
                { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.OneTimePayment }
            };

            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.CancelAction, attributes);
            // Cancel does not leave the screen itself; the alert options built from OnDismiss and
            // OnGoBack decide what happens next.
            AlertHandler?.ShowAlert(OTMPFlowAlertUtil.OTMPFlowCancelAlertOptions(AnalyticsManager, OnDismiss, OnGoBack));
            AnalyticsManager?.Track(AnalyticsEvents.OTMP.ModalViewCancelPayment);
        }

        private void UpdateSelectedCreditCardInfo(int index)
        {
            // Guards indexes past the last row. For an empty list any index, including 0, returns
            // without changing CurrentPaymentMethod.
            if (index >= PaymentMethodsSelectableGroupViewModel?.CellViewModels.Count)
            {
                return;
            }
            var selectedCreditCard = (SelectableCreditCardViewModel)PaymentMethodsSelectableGroupViewModel?.CellViewModels[index];
            // Looks up by PaymentMethodId rather than by index, so the first method with that id
            // wins, and no match sets CurrentPaymentMethod to null. For example, with three
            // methods, index 1 picks the second row, whose id finds the second DTO.
            CurrentPaymentMethod = _paymentMethods.Find(paymentmethod => paymentmethod.PaymentMethodId == selectedCreditCard.PaymentMethodId);
        }
        #endregion
    }
}
