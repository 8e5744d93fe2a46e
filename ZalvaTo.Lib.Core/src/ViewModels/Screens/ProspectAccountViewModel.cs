/*
 * Drives a screen built from the account's activity summary. Start first checks whether the
 * activity page is under maintenance; if it is not, LoadData fetches the summary and the device
 * list. From these it derives the order lists, the activation state, the greeting text and image,
 * and the shipped-order card. Feature flags decide which lists are filled, and the greeting and
 * order-status steps read those fields afterwards, so they must run after the fetches. The three
 * commands each send an analytics event and then navigate, open help, or sign out.
 */
using ZalvaTo.Lib.Core.Container;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Helpers;
using Xamarin.Essentials;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Enums;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ProspectAccountViewModel : ScreenViewModel
    {
        private readonly string TAG = typeof(ProspectAccountViewModel).Name;

        // Services
        readonly IAccountService _accountService = DependencyContainer.Get<IAccountService>();
        readonly IAccountManager _accountManager = DependencyContainer.Get<IAccountManager>();
        readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();
        readonly IConfigurationManager _configurationManager = DependencyContainer.Get<IConfigurationManager>();
        readonly ICustomerService _customerService = DependencyContainer.Get<ICustomerService>();

        // Data
        ActivitySummaryDTO _activitySummary;
        ActivationLaunchPointStatusCard _activationLaunchPointStatusCard;
        /// <summary>
        /// Read once when the instance is created, so a long-lived instance keeps that day's date
        /// for the analytics built after loading.
        /// </summary>
        readonly DateTime _today = DependencyContainer.Get<Providers.Interfaces.IDateProvider>().Today;
        private List<Models.Order> _nonDeliveredOrders = new List<Models.Order>();
        private List<Models.Order> _deliveredOrders = new List<Models.Order>();
        /// <summary>
        /// These lists start empty rather than null, so when a feature flag skips filling one, the
        /// counts in DetermineGreetingAndMessage come out as zero.
        /// </summary>
        private List<LineSummary> _activatedOrders = new List<LineSummary>();
        private List<DeviceV2> _listOfDevices = new List<DeviceV2>();

        // Activity cards
        bool _canStartActivation;
        bool _hasOrderStatusSEV;
        string _startActivationButtonText;

        string _userGreetingsTitle;
        string _userGreetingImageString;
        string _prospectStatusMessage;

        OrderStatusSEV _orderStatusSEV;

        /// <summary>
        /// Whether, or not the prospect can start activation
        /// </summary>
        public bool CanStartActivation
        {
            get => _canStartActivation;
            private set => SetProperty(ref _canStartActivation, value);
        }

        /// <summary>
        ///  Whether, or not the prospect has any shipped order(s)
        /// </summary>
        public bool HasOrderStatusSEV
        {
            get => _hasOrderStatusSEV;
            set => SetProperty(ref _hasOrderStatusSEV, value);
        }

        /// <summary>
        /// Set by the view; the greeting image setter invokes it so the view can redraw the image.
        /// </summary>
        public Action OnImageUpdated { get; set; }
        public Action OnNavigateToActivationDashboard { get; set; }
        public string StartActivationButtonText
        {
            get => _startActivationButtonText;
            set => SetProperty(ref _startActivationButtonText, value);
        }

        public string GetHelpWithActivationButtonText { get; set; }

        public string SignOutButtonText { get; set; }

        public string UserGreetingsTitle
        {
            get => _userGreetingsTitle;
            set => SetProperty(ref _userGreetingsTitle, value);
        }
        public string UserGreetingsImageString
        {
            get => _userGreetingImageString;
            set
            {
                SetProperty(ref _userGreetingImageString, value);
                // Runs after every assignment, whether or not the value changed, and does nothing
                // if no handler is attached.
                OnImageUpdated?.Invoke();
            }
        }
        public string ProspectStatusMessage
        {
            get => _prospectStatusMessage;
            set => SetProperty(ref _prospectStatusMessage, value);
        }

        /// <summary>
        /// Entity containing Order Status SEV data 
        /// </summary>
        public OrderStatusSEV OrderStatusSEV
        {
            get => _orderStatusSEV;
            set => SetProperty(ref _orderStatusSEV, value);
        }


        // Commands
        public ReactiveCommand<Unit, Unit> StartActivationCommand;

        public ReactiveCommand<Unit, Unit> GetHelpWithActivationCommand;

        public ReactiveCommand<Unit, Unit> SignOutCommand;

        /// <summary>
        /// The button starts with the start-activation text, which LoadData may switch to the
        /// return text. Each command wraps one of the synchronous private methods below.
        /// </summary>
        public ProspectAccountViewModel()
        {

            StartActivationButtonText = LocalizedStrings.Activation_StartActivation;
            GetHelpWithActivationButtonText = LocalizedStrings.Activation_GetHelpWithActivation;
            SignOutButtonText = LocalizedStrings.Settings_SignOutButton;

            StartActivationCommand = ReactiveCommand.Create(StartActivation);
            GetHelpWithActivationCommand = ReactiveCommand.Create(GetHelpWithActivation);
            SignOutCommand = ReactiveCommand.Create(SignOut);

        }

        public override async Task Start()        
        {
            // Check if the page is offline
            var pageUnderMaintenance = PageLoadUtil.DetermineIfPageIsUnderMaintenance(MaintenancePageKey.Activity, AccountManager?.PagesUnderMaintenance);
            // A null result means the activity page is not listed as under maintenance, so the
            // data is loaded; otherwise an error alert with the maintenance title and message is
            // shown instead.
            if (pageUnderMaintenance == null)
            {
                await LoadData();
            }
            // The page is under maintenance - display the offline message
            else
            {
                OnPageErrorAlert(pageUnderMaintenance.Title, 
                    pageUnderMaintenance.Message, 
                    AnalyticsConstants.Variables.MaintenancePage.CurrentPageAppSection_activity,
                    PageLoadErrorType.maintenancePage);
            }
        }

        #region Private Functions
        private async Task LoadData()
        {
            // get the necessary data for the api requests
            // if data comes back good, load ui

            await HandleLoadData(async () =>
            {
                // Get required data
                _activitySummary = await _billingService?.GetActivitySummary();
                _listOfDevices = await _customerService?.GetDevices();

                // With the shipping-status flag off, the in-transit list stays empty, so neither
                // the tracking counts nor the order card see any orders.
                if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OrderShippingStatus))
                {
                    _nonDeliveredOrders = _activitySummary?.FilterDeliveredOrders();
                }

                // With the activation flag off, the delivered and activated lists stay empty, the
                // launch-point state keeps its default, CanStartActivation stays false and the
                // button keeps its constructor text.
                if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.Activation))
                {
                    _deliveredOrders = _activitySummary?.OrdersDelivered();
                    _activatedOrders = _activitySummary?.FilterActivatedOrders();

                    _activationLaunchPointStatusCard = _activitySummary.DetermineActivityLandingPageActivationLaunchPoint(DynamicConfigManager, _listOfDevices);

                    // Only the in-progress, or additional-devices-awaiting-activation, state shows
                    // the return text. StartActivation compares this text to pick its analytics
                    // event, so the text also carries state.
                    StartActivationButtonText = (_activationLaunchPointStatusCard == ActivationLaunchPointStatusCard.AnyDeviceActivationInProgressOrAdditionalDevicesAwaitingActivationInOneOrder) ?
                        LocalizedStrings.Activation_ReturnToActivation : LocalizedStrings.Activation_StartActivation;

                    // Every launch-point state except NoPresentActivationInputs enables the
                    // activation button.
                    CanStartActivation = _activationLaunchPointStatusCard != ActivationLaunchPointStatusCard.NoPresentActivationInputs;
                }

                // Determine greeting and messages
                DetermineGreetingAndMessage();            

                // Setting up Order Status
                SetupOrderStatus();

            }, () =>
            {
                // This second delegate builds the analytics data from the loaded summary and the
                // date captured at construction.
                return _activitySummary.CreateAccountActivityAnalyticsData(_today);
            });
        }

        private void DetermineGreetingAndMessage()
        {
            UserGreetingsTitle = GreetingMessagesUtil.DetermineGreetingTitleBasedOnTimeOfDay(_activitySummary == null, _accountManager?.DisplayName);
            // Every "!" is removed from the greeting, so "Good morning!" becomes "Good morning".
            UserGreetingsTitle = UserGreetingsTitle.Replace("!", "");
            string status = string.Empty;
            
            // A null list counts as zero. inTransitCount counts every undelivered order, while
            // trackingCount counts only those with a non-blank tracking URL; for example, 3
            // undelivered orders with 1 URL give 3 and 1.
            var inTransitCount = _nonDeliveredOrders?.Count() ?? 0;
            var trackingCount = _nonDeliveredOrders?.Count(order => !string.IsNullOrWhiteSpace(order.TrackingUrl)) ?? 0;
            var deliveredCount = _deliveredOrders?.Count() ?? 0;
            var activationCount = _activatedOrders?.Count() ?? 0;
            var currentActivationState = _activationLaunchPointStatusCard;

            // The first argument tells the helper whether the summary failed to load. Only the
            // image name from this result is used here.
            var data = GreetingMessagesUtil.DetermineGreetingMessageAndImage(_activitySummary == null,
                                                                                    inTransitCount,
                                                                                    trackingCount,
                                                                                    currentActivationState);

            UserGreetingsImageString = data.ImageName;

            var values = GreetingMessagesUtil.DetermineProspectCustomerMessage(inTransitCount,
                                                                                            trackingCount,
                                                                                            currentActivationState,
                                                                                            deliveredCount,
                                                                                            activationCount);

            // Item1 is the text shown to the user, and Item2 is a status value that is only sent
            // to analytics below.
            ProspectStatusMessage = values.Item1;
            status = values.Item2;

            Dictionary<string, object> trackingData = new Dictionary<string, object>()
                {
                    {AnalyticsVariables.Common.CurrPageElemStrValue, status}
                };

            // The greeting-banner event is sent on every load and carries the chosen status value.
            AnalyticsManager?.Track(AnalyticsEvents.OrderShippingStatus.GreetingBanner, trackingData);
        }

        private void SetupOrderStatus()
        {
            // If the list is null, the lifted comparison null > 0 is false. Otherwise the flag is
            // true only when at least one undelivered order has a tracking URL.
            HasOrderStatusSEV = _nonDeliveredOrders?.Count(order => !order.TrackingUrl.IsNullOrWhiteSpace()) > 0;

            if (HasOrderStatusSEV)
            {
                // The card is only replaced when the flag is true; on a reload that finds no
                // tracked orders, the previous card object is kept while the flag turns false.
                OrderStatusSEV = new OrderStatusSEV(orders: _nonDeliveredOrders);
            }
        }

        private void GetHelpWithActivation()
        {
            AnalyticsManager?.Track(AnalyticsEvents.Activation.GetHelpWithActivationAction);

            // Opens the help URL from configuration in the native web view; nothing happens if no
            // web handler is available.
            WebHandler?.ShowNativeWebViewController(_configurationManager.GetHelpWithActivationUrl);
        }

        private void StartActivation()
        {
            string event_name = string.Empty;

            // The button text set in LoadData decides whether the return or the start event is
            // tracked.
            if (StartActivationButtonText == LocalizedStrings.Activation_ReturnToActivation)
            {
                event_name = AnalyticsEvents.Activation.ReturnToActivationAction;
            }
            else if (StartActivationButtonText == LocalizedStrings.Activation_StartActivation)
            {
                event_name = AnalyticsEvents.Activation.StartActivationAction;
            }
     
            AnalyticsManager?.Track(event_name);

            // Navigation is left to the view's callback and is skipped when none is attached.
            OnNavigateToActivationDashboard?.Invoke();
        }

        private void SignOut()
        {            
            // Exceptions from either the tracking call or the sign-out call are logged at debug
            // level and swallowed, so the command does not fault from them.
            try
            {
                // track sign out tap
                AnalyticsManager.Track(AnalyticsConstants.EventNames.Settings.Home.LogoutAction);
            
                // Sign out of the app
                _accountService.SignOut(true);

            }
            catch (Exception e)
            {
                Logger.Debug(TAG, "Unable to sign out", e);
            }
        }

        #endregion
    }
}
