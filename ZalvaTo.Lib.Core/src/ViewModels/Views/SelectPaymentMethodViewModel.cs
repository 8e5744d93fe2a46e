/*
 * Runs the screen where a user picks a saved payment method for a one-time payment of a fixed
 * amount against a balance segment. NewInstance resolves the instance from the container, sets the
 * texts, and builds Continue and Cancel commands. Continue can execute only while the current
 * method is not expired. Start fetches the methods through the payment method service and builds
 * one selectable cell per method. It then selects the first cell, and the group's selection
 * callback keeps CurrentPaymentMethod in step. Navigation is left to the owner through the On
 * callbacks; on continue, that callback receives the segment, the chosen method and the amount.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class SelectPaymentMethodViewModel : ScreenViewModel
    {
        public static SelectPaymentMethodViewModel NewInstance(BalanceSegment balanceSegment, decimal paymentAmount)
        {

            // Container resolution supplies the payment method service through the constructor;
            // the amount and segment are then stored on the instance.
            var viewModel = DependencyContainer.Get<SelectPaymentMethodViewModel>();
            viewModel._paymentAmount = paymentAmount;
            viewModel._balanceSegment = balanceSegment;
            viewModel.PageTitle = Resources.LocalizedStrings.PaymentMethod_Title;
            viewModel.SectionTitle = Resources.LocalizedStrings.PaymentMethodSelect_Title;
            viewModel.ContinueCTAText = Resources.LocalizedStrings.Continue;
            viewModel.CancelCTAText = Resources.LocalizedStrings.Cancel;
            viewModel.ManagePaymentMethodsViewModel = new SingleElementViewModel(Resources.LocalizedStrings.PaymentMethod_Manage, "", true, true, false, false)
            {
                OnElementSelected = viewModel.ManagePaymentMethods
            };

            // This observes Expired along the CurrentPaymentMethod path. Replacing the method or
            // changing its Expired flag re-evaluates Continue, so selecting an expired card
            // disables it.
            viewModel._canContinueCTAExecute = viewModel.WhenAny(vm => vm.CurrentPaymentMethod.Expired, cardExpired =>
            {
                return cardExpired.Value == false;
            });

            // The can-execute observable is created first so Continue can be bound to it here.
            viewModel.ContinueCTA = ReactiveCommand.Create(viewModel.ContinueToReviewPayment, viewModel._canContinueCTAExecute);
            viewModel.CancelCTA = ReactiveCommand.Create(viewModel.CancelSelectPayment);

            return viewModel;
        }

        public Action<BalanceSegment, PaymentMethodDTO, decimal> OnContinueToReviewPayment { get; set; }
        public Action OnDismiss { get; set; }
        public Action OnGoBack { get; set; }
        public Action OnManagePaymentMethods { get; set; }

        /// <summary>
        /// Index of the cell selected by default, the first payment method in the fetched order.
        /// </summary>
        private const int DEFAULT_CELL_SELECTION = 0;
        private decimal _paymentAmount;
        private BalanceSegment _balanceSegment;

        protected override string InitializedAnalyticsId => Resources.AnalyticsConstants.EventNames.OTMPFlow.SelectPaymentMethod.PageView;
        /// <summary>
        /// When navigating away, this reports the one-time payment abandon event with the bill pay
        /// context and feature name, with the abandonment flag set to false.
        /// </summary>
        protected override (bool isAbandonment, string analyticsEventId, Dictionary<string, object> analyticsValues) AnayticsFeatureAbandonOnNavigatingAway => (false, Resources.AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentAbandon,
            new Dictionary<string, object>()
            {
                {
                    Resources.AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext,
                    Resources.AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay
                },
                {
                    Resources.AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName,
                    Resources.AnalyticsConstantsFile.AnalyticsValues.OTMP.OneTimePayment
                }
            }
        );

        public string PageTitle { get; set; }
        public string SectionTitle { get; set; }
        public string ContinueCTAText { get; set; }
        public string CancelCTAText { get; set; }
        public SingleElementViewModel ManagePaymentMethodsViewModel { get; set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ContinueCTA { get; set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CancelCTA { get; set; }

        private IObservable<bool> _canContinueCTAExecute;
        private readonly IMobilePaymentMethodService _paymentMethodsService;
        private List<PaymentMethodDTO> _paymentMethods;

        private SelectableGroupViewModel _paymentMethodsSelectableGroupViewModel;
        public SelectableGroupViewModel PaymentMethodsSelectableGroupViewModel
        {
            get => _paymentMethodsSelectableGroupViewModel;
            set => SetProperty(ref _paymentMethodsSelectableGroupViewModel, value);
        }

        private PaymentMethodDTO _currentPaymentMethod;
        public PaymentMethodDTO CurrentPaymentMethod
        {
            get => _currentPaymentMethod;
            set => SetProperty(ref _currentPaymentMethod, value);
        }

        /// <summary>
        /// Payment method updates are the only cache refresh type listed for this screen.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>()
        {
            CacheRefreshType.PaymentMethodsUpdate
        };

        public SelectPaymentMethodViewModel(IMobilePaymentMethodService paymentMethodsService)
        {
            this._paymentMethodsService = paymentMethodsService;
        }

        /// <summary>
        /// The base start finishes before the payment methods are fetched.
        /// </summary>
        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        private async Task LoadData()
        {
            Func<Task> loadDataFunc = async () =>
            {
                // The fetched list replaces any earlier one, and the group below is rebuilt from
                // it.
                _paymentMethods = await _paymentMethodsService.GetPaymentMethods();

                SetupPaymentMethodsSelectableGroup();

                // With an empty list, index 0 is out of range for CellViewModels, so the first
                // entry is selected only when at least one saved method exists.
                if (_paymentMethods.Count > DEFAULT_CELL_SELECTION)
                {
                    UpdateSelectedCreditCardInfo(DEFAULT_CELL_SELECTION);
                }
                else
                {
                    CurrentPaymentMethod = null;
                }
            };

            await HandleLoadData(loadDataFunc, () => null, true);
        }

        private void SetupPaymentMethodsSelectableGroup()
        {
            List<BaseSelectableViewModel> paymentMethodViewModels = new List<BaseSelectableViewModel>();
            foreach (PaymentMethodDTO paymentMethod in _paymentMethods)
            {
                paymentMethodViewModels.Add(new SelectableCreditCardViewModel(paymentMethod));
            }

            // The group starts with the first cell selected and passes the new index to
            // UpdateSelectedCreditCardInfo on each change.
            PaymentMethodsSelectableGroupViewModel = new SelectableGroupViewModel(paymentMethodViewModels, DEFAULT_CELL_SELECTION)
            {
                OnSelectionChanged = UpdateSelectedCreditCardInfo
            };
        }

        private readonly string TAG = typeof(SelectPaymentMethodViewModel).Name;

        /// <summary>
        /// The owner's callback runs first, then both the manage action event and the one-time
        /// payment abandon event are tracked.
        /// </summary>
        private void ManagePaymentMethods()
        {
            OnManagePaymentMethods?.Invoke();
            AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.OTMPFlow.SelectPaymentMethod.ManagePaymentMethod);
            AnalyticsManager?.Track(Resources.AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentAbandon);
        }

        /// <summary>
        /// The owner receives the segment, the method selected at that moment and the amount; the
        /// continue event is then tracked with the bill pay context.
        /// </summary>
        private void ContinueToReviewPayment()
        {
            var analyticsVariableDict = new Dictionary<string, object>()
            {
                {
                    Resources.AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext,
                    Resources.AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay
                },
                {
                    Resources.AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName,
                    Resources.AnalyticsConstantsFile.AnalyticsValues.OTMP.OneTimePayment
                }
            };

            OnContinueToReviewPayment?.Invoke(_balanceSegment, CurrentPaymentMethod, _paymentAmount);
            AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.CommonActions.ContinueButtonAction, analyticsVariableDict);
        }

        private void CancelSelectPayment()
        {
            var analyticsVariableDict = new Dictionary<string, object>()
            {
                {
                    Resources.AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext,
                    Resources.AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay
                },
                {
                    Resources.AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName,
                    Resources.AnalyticsConstantsFile.AnalyticsValues.OTMP.OneTimePayment
                }
            };

            AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.CommonActions.CancelAction, analyticsVariableDict);

            // Cancel does not close the screen itself. It requests an alert whose options call
            // OnDismiss to cancel the payment or OnGoBack to return, and the cancel-payment modal
            // event is tracked after the alert is requested.
            AlertHandler?.ShowAlert(Utils.OTMPFlowAlertUtil.OTMPFlowCancelAlertOptions(AnalyticsManager, onCancelPayment: OnDismiss, onGoBack: OnGoBack), false);
            AnalyticsManager?.Track(Resources.AnalyticsConstantsFile.AnalyticsEvents.OTMP.ModalViewCancelPayment);
        }

        private void UpdateSelectedCreditCardInfo(int index)
        {
            // Cells are built in list order, so the index also points into the fetched list. The
            // method is looked up by id, so CurrentPaymentMethod is the fetched object, and an
            // unmatched id gives null.
            var selectedCreditCard = (SelectableCreditCardViewModel)this.PaymentMethodsSelectableGroupViewModel?.CellViewModels[index];
            CurrentPaymentMethod = _paymentMethods.Find(paymentmethod => paymentmethod.PaymentMethodId == selectedCreditCard.PaymentMethodId);
        }
    }
}
