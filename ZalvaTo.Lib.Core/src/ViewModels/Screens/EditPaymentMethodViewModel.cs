/*
 * Drives the screen for one saved card, where the user can edit the card, make it the autopay card
 * or remove it. NewInstance takes an instance from the dependency container, stores the card,
 * fills the display text and flags from it, and wires three commands to the tap handlers. Start
 * then loads the account balance summary, which the autopay handler reads to pick between two
 * confirmation alerts and to set _paymentSubmittedOnSave. Each confirmed action changes a flag on
 * the shared card object, sends it through the payment method service, triggers a payment methods
 * cache refresh and calls Dismiss. Navigation and closing go through Action properties that the
 * host screen sets.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Services;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsFeatures;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class EditPaymentMethodViewModel : ScreenViewModel
    {
        /// <summary>
        /// Set on every autopay tap from the unpaid balance and read later by OnUseForAutoPay and
        /// SetNextAsMOP. It decides whether one-time payment analytics fire and whether a
        /// payment-pending alert replaces the plain dismiss.
        /// </summary>
        private bool _paymentSubmittedOnSave = false;
        /// <summary>
        /// This is the card passed to NewInstance. The autopay and delete paths change its
        /// IsDefault and Available flags in place before sending it to the service.
        /// </summary>
        private PaymentMethodDTO _card;
        /// <summary>
        /// Stays null until LoadData finishes. A null summary counts as no unpaid balance in
        /// OnUserTappedUseForAutoPay.
        /// </summary>
        private AccountBalanceSummary _accountBalanceSummary;
        private IMobilePaymentMethodService _paymentMethodService;
        private IBillingService _billingService;

        private readonly string TAG = typeof(EditPaymentMethodViewModel).Name;
        /// <summary>
        /// The base class uses this list. Every change made on this screen refreshes
        /// PaymentMethodsUpdate.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType> { CacheRefreshType.PaymentMethodsUpdate };

        public ReactiveCommand<Unit, Unit> EditPaymentMethodCommand;
        public ReactiveCommand<Unit, Unit> UseForAutoPayCommand;
        public ReactiveCommand<Unit, Unit> DeletePaymentMethodCommand;

        /// <summary>
        /// Use this factory rather than the constructor, because the constructor sets only the
        /// fixed button text. Only this method sets the card, the card-specific text and the three
        /// commands. If the commands were used before this runs, they would be null.
        /// </summary>
        public static EditPaymentMethodViewModel NewInstance(PaymentMethodDTO cardModel)
        {
            var viewModel = Container.DependencyContainer.Get<EditPaymentMethodViewModel>();
            viewModel._card = cardModel;
            viewModel.CardType = cardModel.CardType;
            viewModel.CardExpirationText = string.Format(LocalizedStrings.Edit_Payment_Method_Card_Expiration, cardModel.ExpirationDate);
            // Unknown card types fall back to a generic label. Every other type is looked up in
            // CreditCardUtil.CreditCardTypeToLabelText, so the label lookup needs an entry for
            // each known type.
            var cardType = cardModel.CardType == CreditCardType.Unknown ? LocalizedStrings.CreditCard_Your_Card_Label : CreditCardUtil.CreditCardTypeToLabelText[cardModel.CardType];
            viewModel.CardDescription = string.Format(LocalizedStrings.Edit_Payment_Method_Card_Detail, cardType, cardModel.Last4CN);
            viewModel.UsedForAutoPayText = LocalizedStrings.PaymentMethod_UsedForAutopay;
            // The autopay button shows only for a card that is not already default and is neither
            // expired nor expiring soon. For example, a non-default card with ExpiringSoon true
            // hides the button.
            viewModel.ShouldShowAutoPayButton = !cardModel.IsDefault && !cardModel.Expired && !cardModel.ExpiringSoon;
            viewModel.CardImageName = CreditCardUtil.DeterminePaymentImageName(cardModel.CardType);
            // The accessible text is the description plus the expiry text. Whenever the button is
            // hidden, the autopay label is also added, and that includes non-default cards hidden
            // because of expiry.
            viewModel.IconAccessibleDescription = viewModel.ShouldShowAutoPayButton ? viewModel.CardDescription + ", " + viewModel.CardExpirationText : viewModel.CardDescription + ", " + viewModel.CardExpirationText + ", " + LocalizedStrings.PaymentMethod_UsedForAutopay;
            viewModel.IsUsedForAutoPay = cardModel.IsDefault;
            viewModel.EditPaymentMethodCommand = ReactiveCommand.Create(viewModel.OnUserTappedEditPayment);
            viewModel.UseForAutoPayCommand = ReactiveCommand.Create(viewModel.OnUserTappedUseForAutoPay);
            // Delete uses CreateFromTask because its handler awaits the service. The other two
            // handlers are synchronous.
            viewModel.DeletePaymentMethodCommand = ReactiveCommand.CreateFromTask(viewModel.OnUserTappedDeletePaymentMethod);
            return viewModel;
        }

        /// <summary>
        /// The container supplies the dependencies when NewInstance calls Get. Only text that does
        /// not depend on the card is set here.
        /// </summary>
        public EditPaymentMethodViewModel(IBillingService billingService, IMobilePaymentMethodService paymentMethodService)
        {
            _paymentMethodService = paymentMethodService;
            _billingService = billingService;
            ScreenTitle = LocalizedStrings.Edit_Payment_Method_Screen_Title;
            EditButtonText = LocalizedStrings.Edit_Payment_Method_Button;
            AutoPayButtonText = LocalizedStrings.Use_For_AutoPay_Button;
            DeleteButtonText = LocalizedStrings.Delete_Payment_Method_Button;
            UsedForAutoPayText = LocalizedStrings.PaymentMethod_UsedForAutopay;
        }

        /// <summary>
        /// The base start-up runs to completion before the balance summary is requested.
        /// </summary>
        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        /// <summary>
        /// The fetch is handed to HandleLoadData together with a delegate that supplies no
        /// dictionary. Only the AccountBalanceSummary part of the activity response is kept.
        /// </summary>
        private async Task LoadData()
        {
            Func<Task> func = (async () =>
            {
                ActivitySummaryDTO activityResponse = await _billingService.GetActivitySummary();
                _accountBalanceSummary = activityResponse.AccountBalanceSummary;

                return;
            });

            Func<Dictionary<string, object>> func2 = () =>
            {
                return null;
            };

            await HandleLoadData(func, func2, true);
        }

        /// <summary>
        /// Every call site invokes these Actions with ?., so an Action the host leaves unset is
        /// skipped silently.
        /// </summary>
        public Action<PaymentMethodDTO> NavigateToEditPayment { get; set; }
		public Action Dismiss { get; set; }
        public Action<bool> OnPaymentSubmittedOptingForAutopay { get; set; }
    
        public string CardDescription { get; set; }
        public string EditButtonText { get; set; }
        public string UsedForAutoPayText { get; set; }
        public string AutoPayButtonText { get; set; }
        public string DeleteButtonText { get; set; }
        public string CardExpirationText { get; set; }
        public string CardImageName { get; set; }
        public string IconAccessibleDescription { get; set; }
        public bool ShouldShowAutoPayButton { get; set; }
        public bool IsUsedForAutoPay { get; set; }
        public CreditCardType CardType { get; set; }

        /// <summary>
        /// Marks leaving the screen as an abandonment of the manage-payment feature, using the same
        /// context and feature-name values as the alert analytics below.
        /// </summary>
        protected override (bool isAbandonment, string analyticsEventId, Dictionary<string, object> analyticsValues) AnayticsFeatureAbandonOnNavigatingAway => (true, AnalyticsConstantsFile.AnalyticsFeatures.OTMP.ManagePaymentFeatureAbandon, new Dictionary<string, object>() {
            { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
            { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
        });

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.EditPaymentMethod.PageView;

        /// <summary>
        /// Hands the current card to the host's navigation Action. Nothing changes in this view
        /// model.
        /// </summary>
        private void OnUserTappedEditPayment()
        {
            AnalyticsManager.Track(AnalyticsConstants.EventNames.EditPaymentMethod.EditPaymentMethodDetailsAction);
            NavigateToEditPayment?.Invoke(_card);
        }

        /// <summary>
        /// Chooses between two alerts. When a balance is unpaid, the combined set-autopay-and-pay
        /// alert is shown. Otherwise a plain confirmation is shown whose primary action runs
        /// OnUseForAutoPay.
        /// </summary>
        private void OnUserTappedUseForAutoPay()
        {
            AnalyticsManager.Track(AnalyticsConstants.EventNames.EditPaymentMethod.UseCardForAutoPayAction);
             
            var dynamicValues = new Dictionary<string, object>() {
                { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
                { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
            };

            // Comparing a null decimal yields false, so a summary that has not loaded counts as
            // nothing owed. For example, Unpaid 25.00 gives true, while Unpaid 0 or a null summary
            // gives false.
            _paymentSubmittedOnSave = _accountBalanceSummary?.Unpaid > 0.0M;
            if(_paymentSubmittedOnSave){
                // OnUseForAutoPay is passed as the alert's callback. The flag stays true, so that
                // call also tracks the one-time payment events and ends with the payment-pending
                // alert.
                var alertOptions = PaymentMethodAlertsUtil.SetAutoPayAndMakePaymentAlertOptions(OnUseForAutoPay, AnalyticsManager, true);
                AlertHandler?.ShowAlert(alertOptions);
                AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.OTMP.ModalViewSaveAndMakePayment, dynamicValues);
            }else{
                // The dialog text names the card by its label and last four digits and shows the
                // autopay legal copy. The confirm callback awaits the update before it tracks
                // events.
                var alertOptions = AlertUtil.CreateExplicitDialog(
                LocalizedStrings.Alert_Use_Card_For_Auto_Pay_Title,
                string.Format(LocalizedStrings.Alert_Use_Card_For_Auto_Pay_Message, CreditCardUtil.DetermineCreditCardLabel(_card.CardType), _card.Last4CN),
                LocalizedStrings.Alert_Use_Card_For_Auto_Pay_Primary_Action,
                LocalizedStrings.Alert_Cancel,
                LocalizedStrings.AutoPay_LegalCopy,
                AlertType.Action,
                async () => {
                    await OnUseForAutoPay();
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.EditPaymentMethod.UseCardForAutoPayAction, dynamicValues);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, dynamicValues);
                },
                () => {
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.CancelAction, dynamicValues);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, dynamicValues);
                });

                AlertHandler?.ShowAlert(alertOptions);
                AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.OTMP.ModalViewUseForAutoPay, dynamicValues);
            }
        }

        /// <summary>
        /// This wrapper is the command's target and forwards to the async implementation.
        /// </summary>
        private async Task OnUserTappedDeletePaymentMethod(){
            await OnUserTappedDeletePaymentMethodAsync();
        }

        /// <summary>
        /// Fetches the current list of cards on each tap and lets the service classify the
        /// deletion. Each handled case builds a different alert, and only one of those alerts
        /// actually removes the card.
        /// </summary>
        private async Task OnUserTappedDeletePaymentMethodAsync()
        {
            AnalyticsManager.Track(AnalyticsConstants.EventNames.EditPaymentMethod.DeletePaymentMethodAction);

            try
            {

                var dynamicValues = new Dictionary<string, object>() {
                        { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
                        { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
                };
                // The list is fetched fresh here, so the classification sees the server's current
                // cards rather than the cached ones.
                var paymentMethods = await _paymentMethodService.GetPaymentMethods();


                // The service classifies the deletion against all of the customer's cards. Only
                // DeleteMopRemainingNonExpired (a card other than the autopay card) offers a delete
                // action. The other handled cases only explain why the card cannot be removed and
                // then dismiss the screen. For any other use case, alertOptions is still null when
                // it reaches ShowAlert.
                var useCase = _paymentMethodService.DetermineUseCase(paymentMethods, _card);
                AlertOptions alertOptions = null;

                if (useCase == OTMPUseCaseEnum.DeleteMopRemainingNonExpired)
                {
                    // The ModalText entry is added to the shared dictionary before the dialog is
                    // built. As a result, the view event tracked after ShowAlert and the button
                    // events both carry it.
                    dynamicValues.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.ModalText,  AnalyticsConstantsFile.AnalyticsValues.OTMP.DeletePaymentMethodOk);

                    var message = string.Format(LocalizedStrings.Alert_Delete_Payment_Method_Message, CreditCardUtil.DetermineCreditCardLabel(_card.CardType), _card.Last4CN);
                    alertOptions = AlertUtil.CreateExplicitDialog(
                            LocalizedStrings.Alert_Delete_Payment_Method_Title,
                            message,
                            LocalizedStrings.Alert_Delete_Payment_Method_Primary_Action,
                            LocalizedStrings.Alert_Cancel,
                            null,
                            AlertType.Action,
                            async () => {
                                AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericDeleteButton, dynamicValues);
                                // OnDeletePaymentMethod catches its own failures. Dismiss
                                // therefore runs after a failed delete too, once the error alert
                                // has been shown.
                                await OnDeletePaymentMethod();
                                Dismiss?.Invoke();
                                AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, dynamicValues);
                            },
                            () => {
                                AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericCancelAction, dynamicValues);
                                AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, dynamicValues);
                                AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.ManagePaymentFeatureAbandon);
                            });

                }
                else if (useCase == OTMPUseCaseEnum.DeleteOnlyMOP)
                {
                    // In this case the user only gets an explanation with a single OK button. OK
                    // closes the screen and nothing is deleted.
                    dynamicValues.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.ModalText,  AnalyticsConstantsFile.AnalyticsValues.OTMP.DeletePaymentMethodStop);
                    alertOptions = AlertUtil.CreateExplicitDialog(
                        LocalizedStrings.Alert_Delete_Payment_Method_Title,
                        LocalizedStrings.Alert_CustomerAttemptingDeleteOnlyMOP,
                        LocalizedStrings.Alert_Ok,
                        null,
                        null,
                        AlertType.NoImage,
                        () =>
                        {
                            Dismiss?.Invoke();
                            AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericOkButton, dynamicValues);
                            AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, dynamicValues);
                            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.ManagePaymentFeatureAbandon);
                        });
                }
                else if (useCase == OTMPUseCaseEnum.DeleteOnlyMopRemainingIsExpired)
                {
                    // The localized title string is stored as the ModalText value here, unlike the
                    // first two cases, which use analytics constants.
                    dynamicValues.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.ModalText, LocalizedStrings.Alert_Delete_Other_Payment_Method);
                    alertOptions = AlertUtil.CreateExplicitDialog(
                        LocalizedStrings.Alert_Delete_Other_Payment_Method,
                        LocalizedStrings.Alert_Delete_Payment_Method_But_Other_One_Are_Expired,
                        LocalizedStrings.Alert_Ok,
                        null,
                        null,
                        AlertType.NoImage,
                        () =>
                        {
                            Dismiss?.Invoke();
                            AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericOkButton, dynamicValues);
                            AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, dynamicValues);
                            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.ManagePaymentFeatureAbandon);
                        });
                }
                else if (useCase == OTMPUseCaseEnum.DeleteAutoPayWithMultipleMOP || useCase == OTMPUseCaseEnum.DeleteAutoPayWithOneMOP)
                { 
                    dynamicValues.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.ModalText, LocalizedStrings.Alert_Update_Update_Payment_Method);
                    alertOptions = AlertUtil.CreateExplicitDialog(
                        LocalizedStrings.Alert_Update_Update_Payment_Method,
                        LocalizedStrings.Alert_Has_Multiple_MOPS_Attempting_Delete_Auto_Pay,
                        LocalizedStrings.Alert_Ok,
                        null,
                        LocalizedStrings.AutoPay_LegalCopy,
                        AlertType.NoImage,
                        () =>
                        {
                            AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericOkButton, dynamicValues);
                            Dismiss?.Invoke();
                            TriggerCacheRefresh(CacheRefreshType.PaymentMethodsUpdate);
                            AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, dynamicValues);
                            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.ManagePaymentFeatureAbandon);
                        });

                }
                // This runs for every case after the branches. The modal-view event is tracked
                // whether or not a dialog was built.
                AlertHandler?.ShowAlert(alertOptions);
                AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.DeletePaymentMethod.DeletePaymentMethodModalView, dynamicValues);
            }
            catch (Exception err)
            {
                // The dictionary from the try block is out of scope here, so it is rebuilt. This
                // catch covers failures in GetPaymentMethods, DetermineUseCase and alert building,
                // not failures inside the dialog callbacks.
                Dictionary<string, object> dynamicValues = new Dictionary<string, object>() {
                        { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
                        { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
                };
                Logger.Error(TAG, $"OnUserTappedDeletePaymentMethodAsync() Failed", err);
                AlertHandler?.ShowAlert(AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager, dynamicValues), true);
                AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.ManagePaymentFeatureFailed);
            }
            
        }

        /// <summary>
        /// Moves autopay to another card and then retires the current one. The two updates run in
        /// order, so the new default is saved before the current card is marked unavailable. If the
        /// second call throws, the first change has already been sent.
        /// </summary>
        private async Task SetNextAsMOP(PaymentMethodDTO nextCard){
            if(_paymentSubmittedOnSave){
                AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentFeature);
            }

            try{
                ProgressHUDHandler?.ShowProgressHUD("");
                // This changes the caller's nextCard object itself before the update is sent.
                nextCard.IsDefault = true;
                await _paymentMethodService.UpdatePaymentMethod(PaymentMethodDTOUtil.GenerateUpdatePaymentMethodDTO(nextCard), null, LocalizedStrings.Toast_AutoPaymentMethodUpdated);
                _card.Available = false;

                await _paymentMethodService.UpdatePaymentMethod(PaymentMethodDTOUtil.GenerateUpdatePaymentMethodDTO(_card), null, LocalizedStrings.Toast_AutoPaymentMethodUpdated);


                // The cache refresh and Dismiss run only after both updates succeed. A failure
                // goes to the catch block and leaves the screen open with an error alert.
                TriggerCacheRefresh(CacheRefreshType.PaymentMethodsUpdate, null, true);
                Dismiss?.Invoke();

            }
            catch (Exception err)
            {
                Dictionary<string, object> dynamicValues = new Dictionary<string, object>() {
                            { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
                            { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
                    };
                Logger.Error(TAG, $"SetNextAsMOP Failed: ", err);
                AlertHandler?.ShowAlert(AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager, dynamicValues), true);
                AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.ManagePaymentFeatureFailed);
            }
            finally
            {
                // The progress HUD is hidden on success and on failure alike.
                ProgressHUDHandler?.DismissProgressHUD();
            }
        }

        /// <summary>
        /// Makes the current card the default for autopay. It does nothing when the card is already
        /// default.
        /// </summary>
        private async Task OnUseForAutoPay()
        {
          
            if (!_card.IsDefault)
            {
                try
                {
                    if(_paymentSubmittedOnSave){
                        AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentFeature);
                    }

                    ProgressHUDHandler?.ShowProgressHUD("");
                    // The flag is set before the update and is not reset in the catch block. After
                    // a failed update, the local card therefore reads as default, and a later call
                    // returns at the first check.
                    _card.IsDefault = true;

                    await _paymentMethodService.UpdatePaymentMethod(PaymentMethodDTOUtil.GenerateUpdatePaymentMethodDTO(_card), null, LocalizedStrings.Toast_AutoPaymentMethodUpdated);
                    // The refresh runs before the branch below, so the card list is refreshed in
                    // both branches.
                    TriggerCacheRefresh(CacheRefreshType.PaymentMethodsUpdate, null, true);

                    if(_paymentSubmittedOnSave){
                        AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentComplete);
                        var dynamicValues = new Dictionary<string, object>() {
                            { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
                            { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
                        };
                        AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, dynamicValues);
                        // With a payment submitted, the screen does not close directly. Dismiss is
                        // passed into the payment-pending alert, which closes the screen from
                        // there.
                        AlertHandler?.DisplayAlert(AnalyticsManager, AnalyticsConstantsFile.AnalyticsEvents.OTMP.OTMPMethodErrorsPhase2.ModalView, PaymentMethodAlertsUtil.PaymentPending(Dismiss, AnalyticsManager), invokeOnMainThread: true);
                    }else{
                        Dismiss?.Invoke();
                    }
                }
                catch (Exception err)
                {
                    Dictionary<string, object> dynamicValues = new Dictionary<string, object>() {
                            { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
                            { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
                    };
                    Logger.Error(TAG, $"OnUseForAutoPay() Failed: ", err);
                    AlertHandler?.ShowAlert(AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager, dynamicValues), true);
                    if(_paymentSubmittedOnSave){
                        AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentFailed);
                    }
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.ManagePaymentFeatureFailed);
                }
                finally
                {
                    ProgressHUDHandler?.DismissProgressHUD();
                }
            }
        }

        /// <summary>
        /// Removes a card by sending it with Available set to false rather than through a delete
        /// call. A card that is already unavailable is skipped.
        /// </summary>
        private async Task OnDeletePaymentMethod()
        {
            if (_card.Available)
            {
                try
                {
                    ProgressHUDHandler?.ShowProgressHUD("");
                    // Available is cleared before the request and not restored if the request
                    // fails. A retry on the same object would then skip the update.
                    _card.Available = false;
                    await _paymentMethodService.UpdatePaymentMethod(PaymentMethodDTOUtil.GenerateUpdatePaymentMethodDTO(_card), null, LocalizedStrings.Toast_DeletedPayment);
                    TriggerCacheRefresh(CacheRefreshType.PaymentMethodsUpdate, null, true);
                }
                catch (Exception err)
                {
                    Dictionary<string, object> dynamicValues = new Dictionary<string, object>() {
                            { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
                            { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
                    };
                    Logger.Error(TAG, $"OnDeletePaymentMethod() Failed: ", err);
                    AlertHandler?.ShowAlert(AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager, dynamicValues), true);
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.ManagePaymentFeatureFailed);
                }
                finally
                {
                    ProgressHUDHandler?.DismissProgressHUD();
                }
            }
        }
    }
}
