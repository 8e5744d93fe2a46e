/*
 * Drives the main settings screen. Start first checks whether the Settings page is under
 * maintenance; if it is, it raises a page error alert and loads nothing. Otherwise LoadData
 * fetches account settings and rebuilds the child models for contact info, account notifications,
 * data notifications and, when eligible, special offers. RecentCacheRefreshType is shared state:
 * each builder checks it for its own type and resets it to None on a match, which turns that
 * section's latency view on once. After loading, Start wires the web and alert handlers into the
 * policy link models, runs RunSetupControls and shows any pending toast, clearing it. Sign out,
 * biometric management and section actions go through the Action properties.
 */
using System;
using System.Reactive;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.Container;
using ReactiveUI;
using System.Linq;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class SettingsViewModel : ScreenViewModel
    {
        /// <summary>
        /// Log tag used when sign out fails.
        /// </summary>
        private readonly string TAG = typeof(SettingsViewModel).Name;
        private readonly IAccountService _accountService = DependencyContainer.Get<IAccountService>();
        private readonly ISettingsService _settingsService = DependencyContainer.Get<ISettingsService>();
        private readonly IAppVersionManager _appVersionManager = DependencyContainer.Get<IAppVersionManager>();
        private readonly ILocalAuthenticationManager _localAuthenticationManager = DependencyContainer.Get<ILocalAuthenticationManager>();
        private readonly ILocalCredentialsManager _localCredentialsManager = DependencyContainer.Get<ILocalCredentialsManager>();
        private readonly IMelleRiaConnectionManager _melleRiaConnectionManager = DependencyContainer.Get<IMelleRiaConnectionManager>();

        /// <summary>
        /// The most recent account settings from LoadData, replaced on each load, including
        /// pull-to-refresh; null until the first fetch completes.
        /// </summary>
        private AccountSettings _settingsResults;

        /// <summary>
        /// Four of these values, ContactInfoChange, AccountNotificationsSettingsChange,
        /// DataNotificationsSettingsChange and SpecialOffersEnrollmentChange, are matched against
        /// RecentCacheRefreshType by the section builders to switch on that section's latency view.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType> {
            CacheRefreshType.ContactInfoChange,
            CacheRefreshType.SpecialOffersEnrollmentChange,
            CacheRefreshType.PlanChange,
            CacheRefreshType.DataNotificationsSettingsChange,
            CacheRefreshType.OTMPPaymentSuccessful,
            CacheRefreshType.AccountNotificationsSettingsChange,
            CacheRefreshType.ContactInfoVerificationChange,
            CacheRefreshType.AddALine
        };

        /// <summary>
        /// Inserts the current app version into the localized version format.
        /// </summary>
        public string AppVersion => string.Format(LocalizedStrings.Settings_VersionFormat, _appVersionManager.CurrentAppVersion);

        /// <summary>
        /// Expression-bodied, so every read of the property creates a new command instance.
        /// </summary>
        public ReactiveCommand<Unit, Unit> SignOutCommand => ReactiveCommand.Create(SignOut);

        private bool _hasConnectionManager;
        public bool HasConnectionManager
        {
            get { return _hasConnectionManager; }
            set { SetProperty(ref _hasConnectionManager, value); }
        }

        /// <summary>
        /// True only when the biometric policy is enabled and the current username matches the
        /// stored one. It is computed on read and reread after
        /// OnTurnOffSignInWithBiometricsViewDismissed raises its notification.
        /// </summary>
        public bool CurrentUserHasBiometricsPolicyEnabled =>
            _localAuthenticationManager.HasBiometricAuthenticationPolicyEnabled() && _localCredentialsManager.CurrentAndStoredUsernameMatch;

        private TermsAndConditionsLinksViewModel _termsAndConditionsLinksViewModel;
        public TermsAndConditionsLinksViewModel TermsAndConditionsLinksViewModel
        {
            get { return _termsAndConditionsLinksViewModel; }
            set { SetProperty(ref _termsAndConditionsLinksViewModel, value); }
        }

        private CaliforniaPolicyLinksViewModel _californiaPolicyLinksViewModel;
        public CaliforniaPolicyLinksViewModel CaliforniaPolicyLinksViewModel
        {
            get { return _californiaPolicyLinksViewModel; }
            set { SetProperty(ref _californiaPolicyLinksViewModel, value); }
        }

        private ContactInfoSettingsViewModel _contactInfoSettingsViewModel;
        public ContactInfoSettingsViewModel ContactInfoSettingsViewModel
        {
            get { return _contactInfoSettingsViewModel; }
            set { SetProperty(ref _contactInfoSettingsViewModel, value); }
        }

        private DataNotificationsSectionViewModel _dataNotificationsSectionViewModel;
        public DataNotificationsSectionViewModel DataNotificationsSectionViewModel
        {
            get { return _dataNotificationsSectionViewModel; }
            set { SetProperty(ref _dataNotificationsSectionViewModel, value); }
        }

        private ConnectionManagerSectionViewModel _connectionManagerSectionViewModel;
        public ConnectionManagerSectionViewModel ConnectionManagerSectionViewModel
        {
            get { return _connectionManagerSectionViewModel; }
            set { SetProperty(ref _connectionManagerSectionViewModel, value); }
        }

        private AccountNotificationsSectionViewModel _accountNotificationsSectionViewModel;
        public AccountNotificationsSectionViewModel AccountNotificationsSectionViewModel
        {
            get { return _accountNotificationsSectionViewModel; }
            set { SetProperty(ref _accountNotificationsSectionViewModel, value); }
        }

        private SpecialOffersSectionViewModel _specialOffersSectionViewModel;
        public SpecialOffersSectionViewModel SpecialOffersSectionViewModel
        {
            get { return _specialOffersSectionViewModel; }
            set { SetProperty(ref _specialOffersSectionViewModel, value); }
        }

        private SingleElementViewModel _biometricSettingsViewModel;
        public SingleElementViewModel BiometricSettingsViewModel
        {
            get { return _biometricSettingsViewModel; }
            set { SetProperty(ref _biometricSettingsViewModel, value); }
        }

        /// <summary>
        /// ManageSignInWithBiometrics invokes OnDisplayDisableBiometrics or
        /// OnDisplayEnrollInBiometrics, and OnSetConnectionManager is passed on to the connection
        /// manager section when that section is built.
        /// </summary>
        public Action<EditFieldOptions, AccountSettings> OnDisplayEditMobileNumber { get; set; }
        public Action<EditFieldOptions, AccountSettings> OnDisplayEditEmail { get; set; }
        public Action<AccountSettings> OnDisplayDataNotifications { get; set; }
        public Action<AccountSettings> OnDisplayConnectionManager { get; set; }
        public Action OnSetConnectionManager { get; set; }
        public Action OnDisplayDisableBiometrics { get; set; }
        public Action OnDisplayEnrollInBiometrics { get; set; }

        public string SignOutButtonText { get; set; }
        public string PendingToastMessage { get; set; }
        public string InAppCustomerFeedbackTitle { get; set; }
        public string InAppCustomerFeedbackMessage { get; set; }
        public string SignInSettingsText { get; set; }
        public string SignInSettingsDescriptionText { get; set; }
        /// <summary>
        /// Invoked near the end of a successful Start, after data is loaded and the link handlers
        /// are assigned, but before pending toasts are shown.
        /// </summary>
        public Action RunSetupControls { get; set; }

        public Action OnDataLimitEditingAction { get; set; }
        public Action OnDataLimitEditingDismissAction { get; set; }

        /// <summary>
        /// Invoked by LoadData only when special offers are eligible and a special offers section
        /// exists.
        /// </summary>
        public Action OnSetSpecialOffersToastHandler { get; set; }

        private bool _hasAccountNotifications;
        public bool HasAccountNotifications
        {
            get { return _hasAccountNotifications; }
            set { SetProperty(ref _hasAccountNotifications, value); }
        }

        private bool _hasDataNotifications;
        public bool HasDataNotifications
        {
            get { return _hasDataNotifications; }
            set { SetProperty(ref _hasDataNotifications, value); }
        }

        private bool _hasSpecialOffers;
        public bool HasSpecialOffers
        {
            get { return _hasSpecialOffers; }
            set { SetProperty(ref _hasSpecialOffers, value); }
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.Settings.Home.PageView;
        public override bool PullToRefreshEnabled => true;

        public SettingsViewModel()
        {
            // The two link models get their analytics event names now; their WebHandler and
            // AlertHandler are copied over in Start after loading.
            _termsAndConditionsLinksViewModel = TermsAndConditionsLinksViewModel.NewInstance(AnalyticsConstants.EventNames.Settings.Home.ViewPrivacyPolicyAction,
                AnalyticsConstants.EventNames.Settings.Home.ViewTermsandConditionsAction);
            CaliforniaPolicyLinksViewModel = CaliforniaPolicyLinksViewModel.NewInstance(
                AnalyticsConstants.EventNames.CaliforniaPolicyLinks.ViewCcpaPolicyAction,
                AnalyticsConstants.EventNames.CaliforniaPolicyLinks.ViewCcpaDoNotSellAction
            );
            // The biometric row starts with empty details text; selecting it runs
            // ManageSignInWithBiometrics.
            BiometricSettingsViewModel = new SingleElementViewModel(
                primaryText: LocalizedStrings.Settings_ManageSignIn,
                detailsText: "")
            {
                OnElementSelected = ManageSignInWithBiometrics
            };

            ScreenTitle = LocalizedStrings.NavTitle_Settings;
            SignOutButtonText = LocalizedStrings.Settings_SignOutButton;
            SignInSettingsText = LocalizedStrings.Settings_SignInSettings;
            SignInSettingsDescriptionText = LocalizedStrings.Settings_SignInSettingsDescription;
        }

        public override async Task Start()
        {
            // A null result means Settings is not under maintenance. When AccountManager is null,
            // a null page list is passed to the check.
            PagesUnderMaintenance maintenanceMode = PageLoadUtil.DetermineIfPageIsUnderMaintenance(
                                                        MaintenancePageKey.Settings, AccountManager?.PagesUnderMaintenance);

            if (maintenanceMode == null)
            {
                // Awaited first, so handler wiring, RunSetupControls and toasts follow the load.
                await LoadData();

                TermsAndConditionsLinksViewModel.WebHandler = WebHandler;
                TermsAndConditionsLinksViewModel.AlertHandler = AlertHandler;
                CaliforniaPolicyLinksViewModel.WebHandler = WebHandler;
                CaliforniaPolicyLinksViewModel.AlertHandler = AlertHandler;

                RunSetupControls?.Invoke();

                // Each pending toast is shown and then set to null on the settings service so it
                // appears once. If both a message and a model are pending, the message is shown
                // first with default severity.
                if (_settingsService.PendingToastMessage != null)
                {
                    PresentGenericToast(_settingsService.PendingToastMessage, ToastSeverity.DEFAULT);
                    _settingsService.PendingToastMessage = null;
                }

                if (_settingsService.PendingToastModel != null)
                {
                    PresentGenericToast(_settingsService.PendingToastModel);
                    _settingsService.PendingToastModel = null;
                }
            }
            else
            {
                // Shows the maintenance entry's title and message, tagged with the settings
                // section and the maintenance error type; no data is loaded in this branch.
                OnPageErrorAlert.Invoke(maintenanceMode.Title, maintenanceMode.Message,
                    AnalyticsConstants.Variables.MaintenancePage.CurrentPageAppSection_settings, PageLoadErrorType.maintenancePage);
            }
        }

        private async Task LoadData()
        {
            // The load steps are wrapped in a delegate and handed to the inherited HandleLoadData
            // instead of being run directly.
            Func<Task> getWebServiceData = async () =>
            {

                // Visibility of the account notifications section follows the V2Settings flag.
                HasAccountNotifications = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.V2Settings);

                DisplayActiveBanner(BannerAlertManager.ActiveBannerViewModel);

                // Settings are fetched before any section is built. The account and data
                // notification builders read them through null-conditional access.
                _settingsResults = await _settingsService.GetAccountSettings();

                // Refreshes the biometric policy binding on every load.
                OnTurnOffSignInWithBiometricsViewDismissed();
                CreateContactInfoView(_settingsResults);
                CreateAccountNotificationsView(_settingsResults);
                CreateDataNotificationsView(_settingsResults);

                // Requires the flag, non-null settings (the is check fails on null) and a
                // non-blank contact phone. For example, flag on and ContactPhone "  " gives false,
                // so no offers call is made.
                HasSpecialOffers =
                    DynamicConfigManager.GetFeatureFlag(FeatureFlagType.SpecialOffers) &&
                    _settingsResults is AccountSettings &&
                    !string.IsNullOrWhiteSpace(_settingsResults?.ContactPhone);
                if (HasSpecialOffers)
                {
                    var marketingSpecialOffers = await _settingsService.GetMarketingSpecialOffers();
                    CreateSpecialOffersSectionView(marketingSpecialOffers);
                }

                // The section may still be null if the offers result was null. It may also be left
                // over from an earlier load, because a false HasSpecialOffers does not clear it.
                if (HasSpecialOffers && SpecialOffersSectionViewModel != null)
                {
                    OnSetSpecialOffersToastHandler?.Invoke();
                }

                HasConnectionManager = false;
                if (HasConnectionManager)
                {
                    CreateConnectionManagerView(_melleRiaConnectionManager.IsConnectionManagerRunning);
                }
            };

            await HandleLoadData(getWebServiceData);
        }

        /// <summary>
        /// Tracks the logout event before signing out. An exception from either call is logged at
        /// debug level and not rethrown.
        /// </summary>
        private void SignOut()
        {
            try
            {
                AnalyticsManager.Track(AnalyticsConstants.EventNames.Settings.Home.LogoutAction);
                _accountService.SignOut();
            }
            catch (Exception e)
            {
                Logger.Debug(TAG, "Unable to sign out", e);
            }
        }

        /// <summary>
        /// Tracks the button press. A disabled biometric policy shows an alert and stops; otherwise
        /// enrollment in the app chooses the disable flow or the enroll flow.
        /// </summary>
        private void ManageSignInWithBiometrics()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Settings.Home.BiometricsButtonAction);
            if (!_localAuthenticationManager.HasBiometricAuthenticationPolicyEnabled())
            {
                BiometricsDisabledAlert();
                return;
            }

            if (_localAuthenticationManager.EnrolledInBiometricsInApp)
            {
                OnDisplayDisableBiometrics?.Invoke();
            }
            else
            {
                OnDisplayEnrollInBiometrics?.Invoke();
            }
        }

        /// <summary>
        /// After the base class runs, clears the latency flags on the sections that exist; sections
        /// never built are skipped.
        /// </summary>
        public override void NavigatingAway()
        {
            base.NavigatingAway();

            if (ContactInfoSettingsViewModel != null)
            {
                ContactInfoSettingsViewModel.ShowContactInfoLatencyView = false;
            }
            if (DataNotificationsSectionViewModel != null)
            {
                DataNotificationsSectionViewModel.ShowNotificationsLatencyView = false;
            }
            if (SpecialOffersSectionViewModel != null)
            {
                SpecialOffersSectionViewModel.ShowOffersLatencyView = false;
            }
        }

        /// <summary>
        /// Example: RecentCacheRefreshType ContactInfoChange gives lastRefresh true and resets the
        /// type to None, so later builders and later loads see None. A new contact section is built
        /// on every load, tied to LocalDisposables, and given the alert handler after creation.
        /// </summary>
        private void CreateContactInfoView(AccountSettings settingsResults)
        {
            var lastRefresh = false;
            if (RecentCacheRefreshType == CacheRefreshType.ContactInfoChange)
            {
                lastRefresh = true;
                RecentCacheRefreshType = CacheRefreshType.None;
            }

            ContactInfoSettingsViewModel = ContactInfoSettingsViewModel.NewInstance(parentDisposables: LocalDisposables, accountSettings: settingsResults, showContactInfoLatencyView: lastRefresh);
            ContactInfoSettingsViewModel.AlertHandler = AlertHandler;
        }

        private void CreateAccountNotificationsView(AccountSettings settingsResults)
        {
            var lastRefresh = false;
            if (RecentCacheRefreshType == CacheRefreshType.AccountNotificationsSettingsChange)
            {
                lastRefresh = true;
                RecentCacheRefreshType = CacheRefreshType.None;
            }

            // The methods are copied into a list, or left null when missing, and turned into a
            // display name for the Account notification type.
            var accountNotificationMethodDisplayString = ContactMethodUtil.GetContactMethodDisplayName(settingsResults?.AccountNotificationMethods?.ToList(), NotificationType.Account);
            AccountNotificationsSectionViewModel = AccountNotificationsSectionViewModel.NewInstance(lastRefresh, accountNotificationMethodDisplayString);
        }

        private void CreateDataNotificationsView(AccountSettings settingsResults)
        {
            var lastRefresh = false;
            if (RecentCacheRefreshType == CacheRefreshType.DataNotificationsSettingsChange)
            {
                lastRefresh = true;
                RecentCacheRefreshType = CacheRefreshType.None;
            }

            // Shown when V2Settings is on or the account has a data plan; null settings leave only
            // the flag. Example: flag off and HasDataPlan true gives true. A false result does not
            // clear an earlier section.
            HasDataNotifications = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.V2Settings) || (settingsResults?.HasDataPlan ?? false);
            if (HasDataNotifications)
            {
                var dataNotificationMethodDisplayString = ContactMethodUtil.GetContactMethodDisplayName(settingsResults?.DataNotificationMethods?.ToList(), NotificationType.Data);
                DataNotificationsSectionViewModel = DataNotificationsSectionViewModel.NewInstance(accountSettings: settingsResults, showDataLatencyView: lastRefresh, contactMethod: dataNotificationMethodDisplayString);
            }
        }

        /// <summary>
        /// The refresh type is reset before the null check. A SpecialOffersEnrollmentChange is
        /// therefore consumed even when the offers result is null and no section is built.
        /// </summary>
        private void CreateSpecialOffersSectionView(MarketingSpecialOffers marketingSpecialOffersResults)
        {
            var lastRefresh = false;
            if (RecentCacheRefreshType == CacheRefreshType.SpecialOffersEnrollmentChange)
            {
                lastRefresh = true;
                RecentCacheRefreshType = CacheRefreshType.None;
            }

            if (HasSpecialOffers && marketingSpecialOffersResults != null)
            {
                SpecialOffersSectionViewModel = SpecialOffersSectionViewModel.NewInstance(marketingSpecialOffersResults, lastRefresh);
            }
        }

        /// <summary>
        /// Public and also handed as the callback to the biometrics-disabled alert, so closing that
        /// alert rereads the policy binding.
        /// </summary>
        public void OnTurnOffSignInWithBiometricsViewDismissed()
        {
            NotifyPropertyChanged("CurrentUserHasBiometricsPolicyEnabled");
        }

        private void BiometricsDisabledAlert()
        {
            // The alert options are built from the authentication manager, the analytics manager
            // and the dismissal callback.
            AlertHandler?.ShowAlert(
                BiometricsAlertOptionsUtil.GetBiometricsDisabledAlertOptions(_localAuthenticationManager, AnalyticsManager, OnTurnOffSignInWithBiometricsViewDismissed)
            );
        }

        private void CreateConnectionManagerView(bool? connectionManagerStatus)
        {
            // A null status leaves any existing section unchanged.
            if (connectionManagerStatus == null) return;
            ConnectionManagerSectionViewModel = ConnectionManagerSectionViewModel.NewInstance(connectionManagerStatus);
            ConnectionManagerSectionViewModel.OnSetConnectionManager = OnSetConnectionManager;
        }

        /// <summary>
        /// Dereferences ConnectionManagerSectionViewModel directly, so the section must already
        /// have been built by CreateConnectionManagerView. The running state is read from the
        /// manager at the time of the call.
        /// </summary>
        public void ConnectionManagerStatusChanged()
        {
            ConnectionManagerSectionViewModel.UpdateConnectionManagerStatusText(_melleRiaConnectionManager.IsConnectionManagerRunning);
        }
    }
}
