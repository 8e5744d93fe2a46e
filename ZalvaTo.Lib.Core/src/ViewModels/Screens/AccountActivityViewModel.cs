/*
 * Drives the account activity screen. On start it checks whether the activity page is under
 * maintenance and either shows that alert or loads data. Loading stops pending accounts with a
 * sign-out alert. Otherwise it starts the billing, payment, plan and device requests together,
 * waits for all of them and stores the results in fields; feature flags decide which requests
 * start and which stored results are replaced. Those fields then feed, in a fixed order, the
 * lines, greeting, order status, payment, usage and banner pieces that the view binds to. Host
 * views supply the callbacks for image updates, line selection, activation navigation and the
 * activation image space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DataFactories;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class AccountActivityViewModel : ScreenViewModel
    {
        /// <summary>
        /// Captured once when the view model is constructed, so it does not advance while the
        /// screen stays open.
        /// </summary>
        public TimeSpan TimeOfDay { get; set; } = DateTime.Now.TimeOfDay;
        public string LinesOverviewText = LocalizedStrings.Activity_LinesOverview;
        /// <summary>
        /// Sets the static button and title texts and wraps the two activation actions in reactive
        /// commands for the view to bind. The start button text set here is the default; LoadData
        /// may later switch it to the return-to-activation text.
        /// </summary>
        public AccountActivityViewModel()
        {
            ScreenTitle = LocalizedStrings.NavTitle_Activity;
            StartActivationButtonText = LocalizedStrings.Activation_StartActivation;
            GetHelpWithActivationButtonText = LocalizedStrings.Activation_GetHelpWithActivation;

            StartActivationCommand = ReactiveCommand.Create(StartActivation);
            GetHelpWithActivationCommand = ReactiveCommand.Create(GetHelpWithActivation);
        }

        public override bool PullToRefreshEnabled => true;

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.Activity.PageView;

        /// <summary>
        /// Maintenance is checked before anything is loaded. When the activity page is listed as
        /// under maintenance, only the page error alert is shown, and neither the contact-us view
        /// model nor any data is created.
        /// </summary>
        public override async Task Start()
        {
            PagesUnderMaintenance? pageUnderMaintenance = PageLoadUtil.DetermineIfPageIsUnderMaintenance(MaintenancePageKey.Activity, AccountManager?.PagesUnderMaintenance);
            if (pageUnderMaintenance == null)
            {
                ContactUsViewModel = SupportContactUsViewModel.NewInstance(AlertHandler, DialerHandler, WebHandler);
                await LoadData();
            }
            else
            {
                OnPageErrorAlert(pageUnderMaintenance.Title, pageUnderMaintenance.Message, AnalyticsConstants.Variables.MaintenancePage.CurrentPageAppSection_activity, PageLoadErrorType.maintenancePage);
            }
        }

        /// <summary>
        /// After the base handling, collapses any expanded rows in the usage summary so the screen
        /// reopens collapsed. The null check covers a screen that never finished loading.
        /// </summary>
        public override void NavigatingAway()
        {
            base.NavigatingAway();

            CurrentUsageViewModel?.CollapseAllExpandableViews();
        }

        #region System Actions

        /// <summary>
        /// Raised from the UserGreetingsImageString setter after the change notification, so the
        /// host can redraw the greeting image.
        /// </summary>
        public Action OnImageUpdated { get; set; }
        public Action<string, PhysicalDeviceType> OnLineSelected { get; set; }
        public Action OnNavigateToActivationDashboard { get; set; }
        /// <summary>
        /// Receives HasActivationInProgressSpace each time the greeting is determined, letting the
        /// host show or hide the activation image area.
        /// </summary>
        public Action<bool> OnSetupActivationImageSpaceView { get; set; }

        #endregion

        #region Variables

        /// <summary>
        /// Read once at construction; it is passed to the analytics data built after loading.
        /// </summary>
        private readonly DateTime _today = DependencyContainer.Get<IDateProvider>().Today;
        /// <summary>
        /// Refilled on every load by SetupAccountActivityVMLoadTasks and awaited as a group in
        /// LoadData.
        /// </summary>
        private readonly List<Task> _accountActivityVMLoadTasks = new List<Task>();
        private readonly IAccountManager _accountManager = DependencyContainer.Get<IAccountManager>();
        private readonly IAccountService _accountService = DependencyContainer.Get<IAccountService>();
        private readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();
        private readonly ICustomerService _customerService = DependencyContainer.Get<ICustomerService>();
        private readonly IConfigurationManager _configurationManager = DependencyContainer.Get<IConfigurationManager>();
        private readonly IMobilePaymentMethodService _mobilePaymentMethodService = DependencyContainer.Get<IMobilePaymentMethodService>();
        private readonly IPlanService _planService = DependencyContainer.Get<IPlanService>();
        /// <summary>
        /// The fields from here down to _isHGPEnabled hold the results of the last load. Flag-gated
        /// ones keep their previous value when their flag is off.
        /// </summary>
        private ActivitySummaryDTO? _activitySummary;
        private PaymentMethodDTO? _autoPaymentMethod;
        private OTMPStatus? _otmpStatus;
        private bool _isHGPEnabled;
        /// <summary>
        /// Decides the greeting image and message, the activation button text and whether
        /// activation can start. It is only recomputed when the Activation flag is on.
        /// </summary>
        private ActivationLaunchPointStatusCard _activationLaunchPointStatusCard;
        private Task<ActivitySummaryDTO?>? _activitySummaryTask;
        private Task<PaymentMethodDTO?>? _autoPaymentMethodTask;
        private Task<Dictionary<PlanType, string>>? _plannedGroupCopyTextTask;
        private Task<Dictionary<string, List<PlanType>>>? _planGroupsTask;
        private Task<List<string>>? _planGroupSortOrderTask;
        private Task<OTMPStatus?>? _otmpStatusTask;
        private Task<bool>? _isHGPEnabledTask;
        private Task<List<DeviceV2>?>? _listOfDevicesTask;

        #endregion

        #region Bindable Variables

        private bool _hasNextPayment;
        private bool _hasOrderStatusSEV;
        private bool _hasPastDue;
        private bool _hasActivationInProgressSpace;
        private bool _canStartActivation;
        private string _userGreetingsTitle;
        private string _userGreetingImageString;
        private string _userGreetingMessage;
        private string _startActivationButtonText;
        private AddNextPaymentViewModel _addNextPaymentViewModel;
        private CurrentUsageViewModel _currentUsageViewModel;
        private OrderStatusSEV _orderStatusSEV;
        private PastDuePaymentViewModel _pastDuePaymentViewModel;
        private SupportContactUsViewModel _contactUsViewModel;
        private YourLinesViewModel _yourLinesViewModel;

        #endregion

        #region Cached Properties to Refresh

        /// <summary>
        /// The kinds of cache refresh this screen declares to its base class, covering plan,
        /// nickname, line, activation, payment and order shipping changes.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new()
        {
            CacheRefreshType.PlanChange,
            CacheRefreshType.NicknameChange,
            CacheRefreshType.AddALine,
            CacheRefreshType.LineActivationStatusChange,
            CacheRefreshType.OTMPPaymentSuccessful,
            CacheRefreshType.PaymentMethodsUpdate,
            CacheRefreshType.OrderShippingStatus,
            CacheRefreshType.ActivationDashboardChange
        };

        #endregion

        #region Commands

        public ReactiveCommand<Unit, Unit> StartActivationCommand;
        public ReactiveCommand<Unit, Unit> GetHelpWithActivationCommand;

        #endregion

        #region Bindable Properties

        public bool HasNextPayment
        {
            get => _hasNextPayment;
            set => SetProperty(ref _hasNextPayment, value);
        }

        public bool HasOrderStatusSEV
        {
            get => _hasOrderStatusSEV;
            set => SetProperty(ref _hasOrderStatusSEV, value);
        }

        public bool HasPastDue
        {
            get => _hasPastDue;
            set => SetProperty(ref _hasPastDue, value);
        }

        public bool HasActivationInProgressSpace
        {
            get => _hasActivationInProgressSpace;
            set => SetProperty(ref _hasActivationInProgressSpace, value);
        }

        public bool CanStartActivation
        {
            get => _canStartActivation;
            // Private setter because only LoadData decides it, from the activation launch point
            // card.
            private set => SetProperty(ref _canStartActivation, value);
        }

        public string? YourLinesText => LocalizedStrings.Activity_YourLines;

        public string? GetHelpWithActivationButtonText { get; set; }

        public string? UserGreetingsTitle
        {
            get => _userGreetingsTitle;
            set
            {
                SetProperty(ref _userGreetingsTitle, value);
                NotifyPropertyChanged(nameof(UserGreetingsTitle));
            }
        }

        public string? UserGreetingsImageString
        {
            get => _userGreetingImageString;
            set
            {
                SetProperty(ref _userGreetingImageString, value);
                NotifyPropertyChanged(nameof(UserGreetingsImageString));
                // The image callback runs after the notification, so a host reading the property
                // in the callback sees the new value.
                OnImageUpdated?.Invoke();
            }
        }

        public string? UserGreetingMessage
        {
            get => _userGreetingMessage;
            set
            {
                SetProperty(ref _userGreetingMessage, value);
                NotifyPropertyChanged(nameof(UserGreetingMessage));
            }
        }

        public string? StartActivationButtonText
        {
            get => _startActivationButtonText;
            set => SetProperty(ref _startActivationButtonText, value);
        }

        public AddNextPaymentViewModel? AddNextPaymentViewModel
        {
            get => _addNextPaymentViewModel;
            set => SetProperty(ref _addNextPaymentViewModel, value);
        }

        public CurrentUsageViewModel? CurrentUsageViewModel
        {
            get => _currentUsageViewModel;
            set => SetProperty(ref _currentUsageViewModel, value);
        }

        public OrderStatusSEV? OrderStatusSEV
        {
            get => _orderStatusSEV;
            set => SetProperty(ref _orderStatusSEV, value);
        }

        public PastDuePaymentViewModel? PastDuePaymentViewModel
        {
            get => _pastDuePaymentViewModel;
            set => SetProperty(ref _pastDuePaymentViewModel, value);
        }

        public SupportContactUsViewModel? ContactUsViewModel
        {
            get => _contactUsViewModel;
            set => SetProperty(ref _contactUsViewModel, value);
        }

        /// <summary>
        /// Builds the greeting from the loaded state; a null _activitySummary selects the fallback
        /// title and message. The title has every "!" removed. The message helper receives the
        /// count of non-delivered orders and the count of those with a non-blank tracking URL. For
        /// example, 3 orders with 2 tracked pass 3 and 2, and null orders pass 0 and 0. The
        /// returned log text is sent with the greeting banner analytics event.
        /// </summary>
        private void DetermineGreeting()
        {
            UserGreetingsTitle = GreetingMessagesUtil.DetermineGreetingTitleBasedOnTimeOfDay(_activitySummary == null, _accountManager?.DisplayName);
            UserGreetingsTitle = UserGreetingsTitle.Replace("!", "");

            var logMsg = string.Empty;
            (UserGreetingsImageString, UserGreetingMessage, logMsg) = GreetingMessagesUtil.DetermineGreetingMessageAndImage(_activitySummary == null, _nonDeliveredOrders?.Count() ?? 0, _nonDeliveredOrders?.Count(order => !string.IsNullOrWhiteSpace(order.TrackingUrl)) ?? 0, _activationLaunchPointStatusCard);
            // True only for the card meaning an activation is in progress or devices from one
            // order still await activation; every other card hides the space.
            HasActivationInProgressSpace = _activationLaunchPointStatusCard == ActivationLaunchPointStatusCard.AnyDeviceActivationInProgressOrAdditionalDevicesAwaitingActivationInOneOrder;
            OnSetupActivationImageSpaceView?.Invoke(HasActivationInProgressSpace);
            var additionalAnalyticsData = new Dictionary<string, object?>
            {
                { AnalyticsVariables.Common.CurrPageElemStrValue, logMsg },
            };
            AnalyticsManager?.Track(AnalyticsEvents.OrderShippingStatus.GreetingBanner, additionalAnalyticsData);
        }

        public YourLinesViewModel? YourLinesViewModel
        {
            get => _yourLinesViewModel;
            set => SetProperty(ref _yourLinesViewModel, value);
        }

        #endregion

        /// <summary>
        /// Used as the OK action of the pending-account alert. It records both the OK and the modal
        /// cancel events, then signs out. It returns a completed task because the sign-out call is
        /// not awaited here.
        /// </summary>
        private Task ForceSignout()
        {
            AnalyticsManager?.Track(AnalyticsEvents.CommonActions.GenericOkButton);
            AnalyticsManager?.Track(AnalyticsEvents.CommonActions.ModalCancel);

            _accountService?.SignOut(true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts as an empty list and is replaced only when the OrderShippingStatus flag is on, so
        /// with the flag off it keeps its previous value.
        /// </summary>
        List<Order>? _nonDeliveredOrders = new List<Order>();
        List<DeviceV2> _listOfDevices = new List<DeviceV2>();
        /// <summary>
        /// The work is passed as a delegate to HandleLoadData together with a factory for the
        /// analytics data. That factory reads _activitySummary only when it is invoked, so it sees
        /// the summary this load stored.
        /// </summary>
        private async Task LoadData()
        {
            Func<Task> loadDataAction = async () =>
                {
                    // A pending account gets a full-screen alert whose only button signs the user
                    // out. It returns before any request starts.
                    if (_accountManager.AccountStatus == AccountStatus.Pending)
                    {
                        AlertHandler?.ShowAlert(new AlertOptions
                        {
                            AlertType = AlertType.Generic,
                            IsFullScreen = true,
                            Title = LocalizedStrings.Account_Status_Pending_Title,
                            Message = LocalizedStrings.Account_Status_Pending_Message,
                            PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                            OnPrimaryButtonCallToAction = ForceSignout,
                            SecondaryButtonCallToActionText = null,
                            OnSecondaryButtonCallToAction = null
                        });

                        var additionalAnalyticsData = new Dictionary<string, object?>
                        {
                            { AnalyticsConstants.Variables.Common.ModalName, _accountManager.AccountStatus.ToString()}
                        };
                        AnalyticsManager?.Track(AnalyticsEvents.GenericAuthErrorModal.ActivationStatusModalView, additionalAnalyticsData);

                        return;
                    }

                    // Every request is started before the single wait, so the calls run
                    // concurrently rather than one after another.
                    SetupAccountActivityVMLoadTasks();
                    await Task.WhenAll(_accountActivityVMLoadTasks);

                    // Results are read only after the combined wait, so a missing task, as happens
                    // with a flag off on the first load, gives null.
                    _activitySummary = _activitySummaryTask?.Result;
                    _autoPaymentMethod = _autoPaymentMethodTask?.Result;
                    var planGroups = _planGroupsTask?.Result;
                    var plannedGroupCopyText = _plannedGroupCopyTextTask?.Result;
                    var planGroupSortOrder = _planGroupSortOrderTask?.Result;
                    // With a flag off, the old field value is reassigned to itself, so results
                    // from an earlier load survive.
                    _otmpStatus = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMPStatus) ? _otmpStatusTask?.Result : _otmpStatus;
                    _nonDeliveredOrders = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OrderShippingStatus) ? _activitySummary?.FilterDeliveredOrders() : _nonDeliveredOrders;
                    if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.Activation))
                    {
                        _listOfDevices = _listOfDevicesTask?.Result;
                        // Both the summary and the device list are needed to pick a launch point.
                        // If either is null the card is NoSpaceToDisplay, which also makes
                        // CanStartActivation false.
                        _activationLaunchPointStatusCard = (_activitySummary is not null && _listOfDevices is not null) ? _activitySummary.DetermineActivityLandingPageActivationLaunchPoint(DynamicConfigManager, _listOfDevices) : ActivationLaunchPointStatusCard.NoSpaceToDisplay;
                        StartActivationButtonText = _activationLaunchPointStatusCard == ActivationLaunchPointStatusCard.AnyDeviceActivationInProgressOrAdditionalDevicesAwaitingActivationInOneOrder ? LocalizedStrings.Activation_ReturnToActivation : LocalizedStrings.Activation_StartActivation;
                        CanStartActivation = _activationLaunchPointStatusCard != ActivationLaunchPointStatusCard.NoSpaceToDisplay;
                    }
                    // A null HGP result counts as false when the CPUC flag is on.
                    _isHGPEnabled = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.CPUC) ? _isHGPEnabledTask?.Result ?? false : _isHGPEnabled;

                    // The order matters: the greeting and order status need _nonDeliveredOrders
                    // and the launch point card set above, and the payment and banner steps use
                    // _autoPaymentMethod and _otmpStatus. SetupYourLinesViewModel and SetupBanner
                    // dereference _activitySummary with the null-forgiving operator.
                    SetupYourLinesViewModel();

                    DetermineGreeting();

                    SetupOrderStatus();

                    SetupNextOrPastDuePaymentViewModel();

                    SetupCurrentUsageSummaryViewModel(planGroups, plannedGroupCopyText, planGroupSortOrder);

                    SetupBanner();
                };
            await HandleLoadData(loadDataAction, () => _activitySummary.CreateAccountActivityAnalyticsData(_today), true);
        }

        /// <summary>
        /// Creates a fresh task for each request. The OTMP status and device tasks are only created
        /// when their flags are on; otherwise their fields keep whatever they held before, possibly
        /// null, and that value is still placed in the list given to SetupTasks.
        /// </summary>
        private void SetupAccountActivityVMLoadTasks()
        {
            _activitySummaryTask = _billingService.GetActivitySummary();
            _isHGPEnabledTask = _billingService.IsHGPEnabled();
            _autoPaymentMethodTask = _mobilePaymentMethodService.GetAutoPaymentMethod();
            _planGroupsTask = _planService.GetPlanGroups();
            _plannedGroupCopyTextTask = _planService.GetAllDistinctPlanGroupedCopyText();
            _planGroupSortOrderTask = _planService.GetPlanGroupSortOrder();
            if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMPStatus))
            {
                _otmpStatusTask = _mobilePaymentMethodService.GetOTMPStatus();
            }
            if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.Activation))
            {
                _listOfDevicesTask = _customerService.GetDevices();
            }

            _accountActivityVMLoadTasks.SetupTasks(new List<Task>
            {
                _activitySummaryTask,
                _isHGPEnabledTask,
                _planGroupsTask,
                _plannedGroupCopyTextTask,
                _planGroupSortOrderTask,
                _autoPaymentMethodTask,
                _otmpStatusTask,
                _listOfDevicesTask
            });
        }

        /// <summary>
        /// The banner category is chosen first from the auto-pay method, balance summary, flags,
        /// OTMP status and HGP state. The factory then turns that category into banner options,
        /// which DetermineBannerAlertViewModel applies.
        /// </summary>
        private void SetupBanner()
        {
            var bannerAlertType = BannerAlertUtil.DetermineBannerAlertCategoryType(_autoPaymentMethod, _activitySummary!.AccountBalanceSummary, DynamicConfigManager, _otmpStatus, _isHGPEnabled);
            var bannerOptions = BannerAlertsFactory.GetBannerAlert(_configurationManager, bannerAlertType, _autoPaymentMethod, _activitySummary.AccountBalanceSummary, _otmpStatus);
            DetermineBannerAlertViewModel(bannerOptions, _autoPaymentMethod);
        }

        /// <summary>
        /// With no activity summary the usage view model is left as it was. Otherwise it is rebuilt
        /// from the summary's reportable devices and the plan grouping data, any of which may be
        /// null.
        /// </summary>
        private void SetupCurrentUsageSummaryViewModel(Dictionary<string, List<PlanType>>? planGroups, Dictionary<PlanType, string>? plannedGroupCopyText, List<string>? planGroupSortOrder)
        {
            if (_activitySummary is not null)
            {
                CurrentUsageViewModel = new CurrentUsageViewModel(_activitySummary.FilterUnreportableDevices(), planGroups, plannedGroupCopyText, planGroupSortOrder);
            }
        }

        /// <summary>
        /// Shows at most one payment card. Both flags are reset first so a previous load's card
        /// does not linger. Unpaid above zero with the OTMP flag on shows the past-due card and
        /// returns. For example, Unpaid 25 shows past due, while Unpaid null or 0 falls through.
        /// </summary>
        private void SetupNextOrPastDuePaymentViewModel()
        {
            #region VISIBILITY_LOGIC
            HasPastDue = false;
            HasNextPayment = false;

            bool hasPastDue = _activitySummary?.AccountBalanceSummary?.Unpaid != null && (_activitySummary?.AccountBalanceSummary?.Unpaid ?? 0) > 0;

            HasPastDue = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP) && hasPastDue;
            if (HasPastDue)
            {
                PastDuePaymentViewModel = PastDuePaymentViewModel.NewInstance(LocalDisposables, _activitySummary?.AccountBalanceSummary, _autoPaymentMethod, _activitySummary.HgpEnabled);
                return;
            }

            // With HideNextPaymentCard on, a visible next payment is still hidden when the total
            // balance is zero, a null balance counting as zero, so both cards stay off.
            if (_activitySummary?.NextPayment != null && DynamicConfigManager.GetFeatureFlag(FeatureFlagType.HideNextPaymentCard) && _activitySummary.NextPayment.Visible && (_activitySummary?.AccountBalanceSummary?.TotalBalance ?? 0) == 0)
            {
                return;
            }

            if (_activitySummary?.NextPayment != null)
            {
                // At this point HasNextPayment simply follows the next payment's Visible flag. The
                // new card is told whether the current balance is above zero.
                HasNextPayment = !HasPastDue && (_activitySummary?.NextPayment?.Visible ?? false);
                if (HasNextPayment)
                {
                    AddNextPaymentViewModel = AddNextPaymentViewModel.NewInstance(LocalDisposables, _activitySummary?.NextPayment, (_activitySummary?.AccountBalanceSummary?.Current ?? 0) > 0);
                }
            }
            #endregion
        }

        /// <summary>
        /// Shows the order status card when at least one non-delivered order has a non-blank
        /// tracking URL. A null order list makes the lifted comparison false. When the card is
        /// hidden, the previous OrderStatusSEV object is left in place.
        /// </summary>
        private void SetupOrderStatus()
        {
            HasOrderStatusSEV = _nonDeliveredOrders?.Count(order => !order.TrackingUrl.IsNullOrWhiteSpace()) > 0;
            if (HasOrderStatusSEV)
            {
                OrderStatusSEV = new OrderStatusSEV(_nonDeliveredOrders, string.Empty, string.Empty, true, true);
            }
        }

        private void SetupYourLinesViewModel()
        {
            // Activation-ready lines are removed from the list the lines view gets. For example, 4
            // lines with 1 activation-ready pass 3.
            var lines = _activitySummary?.LineSummaries?.Where(l => l.LineStatus == LineStatusType.ActivationReady).ToList();
            var remainingLines = _activitySummary?.LineSummaries?.Except(lines)?.ToList();
            var yourLinesViewModel = YourLinesViewModel.NewInstance(remainingLines, _activitySummary!.StandaloneUser, WebHandler);
            // Host callbacks and handlers are forwarded to the new lines view model before it is
            // published. Leaving the app from it triggers an AddALine cache refresh, so the screen
            // reloads on return.
            yourLinesViewModel.OnLineSelected = OnLineSelected;
            yourLinesViewModel.WebHandler = WebHandler;
            yourLinesViewModel.AlertHandler = AlertHandler;
            yourLinesViewModel.OnLeavingApp = () => TriggerCacheRefresh(CacheRefreshType.AddALine);
            YourLinesViewModel = yourLinesViewModel;
        }

        /// <summary>
        /// Tracks the action, then opens the configured activation help URL in a native web view.
        /// </summary>
        private void GetHelpWithActivation()
        {
            AnalyticsManager?.Track(AnalyticsEvents.Activation.GetHelpWithActivationAction);
            WebHandler?.ShowNativeWebViewController(_configurationManager.GetHelpWithActivationUrl);
        }

        /// <summary>
        /// The analytics event is picked by comparing the current button text with the two
        /// localized texts. If neither matches, an empty event name is tracked. Navigation to the
        /// activation dashboard happens in every case, through the host callback.
        /// </summary>
        private void StartActivation()
        {
            var eventName = string.Empty;
            if (StartActivationButtonText == LocalizedStrings.Activation_ReturnToActivation)
            {
                eventName = AnalyticsEvents.Activation.ReturnToActivationAction;
            }
            else if (StartActivationButtonText == LocalizedStrings.Activation_StartActivation)
            {
                eventName = AnalyticsEvents.Activation.StartActivationAction;
            }
            AnalyticsManager?.Track(eventName);
            OnNavigateToActivationDashboard?.Invoke();
        }
    }
}
