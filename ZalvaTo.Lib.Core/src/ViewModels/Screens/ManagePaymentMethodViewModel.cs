/*
 * Lists the customer's stored payment methods and routes the user's choices to the host view
 * through callback properties. Start loads the methods from the payment method service, then shows
 * any toast message the service holds and clears it. Selecting a card tracks analytics and calls
 * OnCardSelectedAction. Once the card limit is reached, the add element shows an alert instead;
 * otherwise it calls OnAddPaymentSelected with the method given to NewInstance. The size of
 * PaymentMethods also feeds the page-view analytics.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ManagePaymentMethodViewModel : ScreenViewModel
    {
        private readonly IMobilePaymentMethodService _mobilePaymentMethodService;
        PaymentMethodDTO _paymentMethod;
        public SingleElementViewModel AddPaymentMethodViewModel { get; set; }
        public Action<PaymentMethodDTO> OnCardSelectedAction { get; set; }
        public Action OnDataLoadedAction { get; set; }
        public Action<PaymentMethodDTO> OnAddPaymentSelected { get; set; }
        /// <summary>
        /// Declares payment method updates as the cache refresh type this screen gives the base
        /// class.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType> { CacheRefreshType.PaymentMethodsUpdate };
        public List<PaymentMethodDTO> PaymentMethods { get; set; }

        public ManagePaymentMethodViewModel(IMobilePaymentMethodService mobilePaymentMethodService) : base()
        {
            _mobilePaymentMethodService = mobilePaymentMethodService;
            ScreenTitle = LocalizedStrings.ManagePaymentMethod_Title;
            AddPaymentMethodViewModel = new SingleElementViewModel(LocalizedStrings.AddPaymentMethod, "", true, true)
            {
                OnElementSelected = OnAddPaymentMethodSelected
            };
        }

        /// <summary>
        /// Resolves the view model from the container and stores the method that
        /// OnAddPaymentMethodSelected later passes on.
        /// </summary>
        public static ManagePaymentMethodViewModel NewInstance(PaymentMethodDTO paymentMethod)
        {
            ManagePaymentMethodViewModel viewModel = DependencyContainer.Get<ManagePaymentMethodViewModel>();
            viewModel._paymentMethod = paymentMethod;

            return viewModel;
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.OTMPFlow.ManagePaymentMethod.PageView;

        public override async Task Start()
        {
            await base.Start();
            await LoadData();

            // The message lives on the shared service rather than on this instance. It is shown
            // after the load and then set to null, so the next Start does not show it again.
            if (_mobilePaymentMethodService.ToastMessage != null)
            {
                ToastHandler?.PresentToast(_mobilePaymentMethodService.ToastMessage, ToastSeverity.DEFAULT);

                // To prevent toast from reappearing.
                var analyticsResult = AnalyticsEvents.PaymentMethodToasts.GeneratePaymentMethodToastEventID;

                // Analytics are sent only when the message is a key of the toast event map; the
                // toast is shown and cleared either way.
                if (analyticsResult != null && analyticsResult.Count > 0)
                {
                    if (analyticsResult.ContainsKey(_mobilePaymentMethodService.ToastMessage))
                    {
                        var analyticsEventValue = AnalyticsEvents.PaymentMethodToasts.GeneratePaymentMethodToastEventID[_mobilePaymentMethodService.ToastMessage];
                        AnalyticsManager?.Track(analyticsEventValue);
                        AnalyticsManager?.Track(AnalyticsFeatures.OTMP.ManagePaymentFeatureComplete);
                    }
                }
                _mobilePaymentMethodService.ToastMessage = null;
            }
        }

        async Task LoadData()
        {
            Func<Task> action = async () =>
            {
                var paymentMethods = await _mobilePaymentMethodService.GetPaymentMethods();
                // A null result keeps the previous list. OnDataLoadedAction fires either way, so
                // the view can refresh.
                if (paymentMethods != null)
                {
                    PaymentMethods = paymentMethods;
                }
                OnDataLoadedAction?.Invoke();
            };

            await HandleLoadData(action);
        }

        public override void TrackScreenInitialization()
        {
            // Reports the screen as not yet rendered, with the method count as extra info; the
            // count is null if no list has been loaded. When only preloaded data is shown, the
            // rendered event follows at once.
            var values = new Dictionary<string, object>()
            {
                { AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender},
                { AnalyticsVariables.Common.PageViewAdditionalInfo, PaymentMethods?.Count.ToString()},
            };
            AnalyticsManager.TrackScreenInitialization(InitializedAnalyticsId, values);
            if (HasOnlyPreloadedData)
            {
                TrackScreenRendered(false);
            }
        }

        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            var currentStateResult = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;
            // Both keys are added to the caller's dictionary with Add, so a passed dictionary must
            // not already contain them or Add throws.
            values = values ?? new Dictionary<string, object>();
            values.Add(AnalyticsConstants.Variables.RenderingStatus, currentStateResult);
            values.Add(AnalyticsVariables.Common.PageViewAdditionalInfo, PaymentMethods?.Count.ToString());
            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        public void OnCardSelected(PaymentMethodDTO paymentMethodDTO)
        {
            // The element name sent to analytics is the card's status text, built by
            // GenerateElementNameValue.
            var analyticsEvent = new Dictionary<string, object>() { { AnalyticsConstants.Variables.ManagePaymentMethod.ElementName, GenerateElementNameValue(paymentMethodDTO) } };

            AnalyticsManager?.Track(AnalyticsConstants.EventNames.OTMPFlow.ManagePaymentMethod.SelectPaymentMethod, analyticsEvent);
            AnalyticsManager?.Track(AnalyticsFeatures.OTMP.ManagePaymentFeatureStart);

            OnCardSelectedAction?.Invoke(paymentMethodDTO);
        }

        void OnAddPaymentMethodSelected()
        {
            // Track Analytics for ManagePaymentMethodViewModel - Add Payment Method
            AnalyticsManager?.Track(AnalyticsEvents.AddPaymentMethod.AddPaymentMethodButton);
            AnalyticsManager?.Track(AnalyticsFeatures.OTMP.ManagePaymentFeatureStart);

            // Reads the count of the loaded list, so it relies on LoadData having set
            // PaymentMethods. At or above CardsLimit, the alert replaces the navigation callback.
            if (PaymentMethods.Count >= PaymentConstants.CardsLimit)
            {
                AlertHandler?.ShowAlert(PaymentMethodAlertsUtil.NumberOfCardsExceeded(AnalyticsManager), false);
                AnalyticsManager?.Track(AnalyticsEvents.AddPaymentMethod.UnableToAddPaymentMethod);
                return;
            }
            OnAddPaymentSelected?.Invoke(_paymentMethod);
        }

        /// <summary>
        /// Expired takes precedence over expiring soon, and any other card is labelled active; a
        /// default card gets the autopay note after its date. For an expired default card, the
        /// result is the expired label, then the date, then the autopay text. A null method yields
        /// the active label with an empty date.
        /// </summary>
        private string GenerateElementNameValue(PaymentMethodDTO paymentMethodDTO)
        {
            var expirationDate = paymentMethodDTO?.ExpirationDate;
            if (paymentMethodDTO?.IsDefault == true)
            {
                expirationDate = $"{expirationDate} {LocalizedStrings.UsedForAutopay}";
            }

            if (paymentMethodDTO?.Expired == true)
            {
                return $"{LocalizedStrings.ManagePaymentMethod_Expired} {expirationDate}";
            }
            else if (paymentMethodDTO?.ExpiringSoon == true)
            {
                return $"{LocalizedStrings.Expiring_Soon} {expirationDate}";
            }
            return $"{LocalizedStrings.Active} {expirationDate}";
        }
    }
}
