/*
 * Drives the manual delivery-confirmation flow for one order. The command records an analytics
 * event and shows a confirm-delivery alert whose confirm callback opens a second, start-activation
 * alert. That second alert either goes to the activation dashboard with the confirmed flag and the
 * order number, or returns to the activity landing page. Both outcomes go through callbacks the
 * view assigns.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using Analytics = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ManualConfirmDeliveryViewModel : BaseViewModel
    {
        private readonly string _orderNumber;
        /// <summary>
        /// Starts true and is not changed within this class; it is passed as the first argument of
        /// the dashboard callback.
        /// </summary>
        private bool HasManualDeliveryConfirmed = true;

        public ManualConfirmDeliveryViewModel(string orderNumber, IAlertHandler alertHandler)
        {
            _orderNumber = orderNumber;

            AlertHandler = alertHandler;

            HasOrderArrivedText = LocalizedStrings.Orders_HasThisOrderArrived;
            ConfirmDeliveryButtonText = LocalizedStrings.Orders_ConfirmDelivery;

            ConfirmDeliveryModalCommand = ReactiveUI.ReactiveCommand.Create(DisplayConfirmDeliveryModal);
        }

        public string HasOrderArrivedText { get; }

        public string ConfirmDeliveryButtonText { get; }

        // Command binding to display the delivery confirmation alert message.
        public ReactiveCommand<Unit, Unit> ConfirmDeliveryModalCommand { get; private set; }

        public Action<bool, string> OnNavigateToActivationDashboard { get; set; }

        public Action OnNavigateToActivityLandingPage { get; set; }

        void DisplayConfirmDeliveryModal()
        {
            // Tags the event with the tracking-info page as the current section.
            var eventVariables = new Dictionary<string, object>
            {
                { Analytics.AnalyticsVariables.Common.CurrentPageSectionName, Analytics.AnalyticsValues.Activation.TrackingInfoPage }
            };

            AnalyticsManager?.Track(Analytics.AnalyticsEvents.Activation.ConfirmDeliveryAction, eventVariables);
            // DisplayReadyToActivateModal is passed as the callback, which chains the second alert
            // after the first.
            var options = AlertUtil.CreateManualConfirmDeliveryModal(AnalyticsManager, DisplayReadyToActivateModal);
            AlertHandler?.ShowAlert(options, true);
        }

        void DisplayReadyToActivateModal()
        {
            // The two navigation methods become the alert's callbacks; each only invokes its
            // view-assigned action if that action is set.
            var options = AlertUtil.CreateStartActivationModal(AnalyticsManager, NavigateToActivation, NavigateToActivityLandingPage);
            AlertHandler?.ShowAlert(options, true);
        }

        void NavigateToActivation()
        {
            OnNavigateToActivationDashboard?.Invoke(HasManualDeliveryConfirmed, _orderNumber);
        }

        void NavigateToActivityLandingPage()
        {
            OnNavigateToActivityLandingPage?.Invoke();
        }
    }
}
