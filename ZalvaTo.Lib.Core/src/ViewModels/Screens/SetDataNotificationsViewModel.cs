/*
 * Backs a modal screen for data notification settings. It is built only from a usage summary and
 * account settings passed in, and it owns two child view models: one for the notification settings
 * and one for usage so far. When the user edits a data limit, the settings child calls private
 * forwarders, which raise actions the view has assigned. Saving goes from SaveValidate to
 * OnSaveSettings, which sends the settings, triggers a cache refresh and reports success as a
 * bool. Failures show an error alert or a token-expiry notice instead.
 */
using Newtonsoft.Json.Linq;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /**
     * SetDataNotificationsViewModel is responsible for handling all View/Presenter concerns
     * related to the Data Notifications screen.  This screen is responsible for allowing the user
     * to view their current data limit settings and data usage so far along with the ability to
     * edit these settings.
     */
    [Obsolete("Deprecated, remove after V2 settings go live")]
    public class SetDataNotificationsViewModel : ScreenViewModel, IModalViewModel
    {
        private readonly string TAG = typeof(SetDataNotificationsViewModel).Name;

        private readonly ISettingsService _settingsService;

        /// <summary>
        /// Starts true; nothing in this class changes it.
        /// </summary>
        public bool ShowUsageSoFarSection = true;

        public Action OnDataLimitEditingAction { get; set; }

        public Action OnDataLimitEditingDismissAction { get; set; }

        public Action OnCloseDismissed { get; set; }
        
        public Action OnSaveDismissed { get; set; }

        /// <summary>
        /// This is the same object given to NewInstance; SaveValidate writes into it and sends it
        /// to the service.
        /// </summary>
        private AccountSettings AccountSettings { get; set; }

        public SetDataNotificationsViewModel(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        /// <summary>
        /// All state comes from the preloaded summary and settings, which matches
        /// HasOnlyPreloadedData; no fetch happens on start.
        /// </summary>
        public static SetDataNotificationsViewModel NewInstance(UsageSummary usageSummary, AccountSettings accountSettings)
        {
            SetDataNotificationsViewModel vm = DependencyContainer.Get<SetDataNotificationsViewModel>();

            vm.AccountSettings = accountSettings;
            vm.ScreenTitle = LocalizedStrings.Settings_SetDataNotifications;

            // The child receives the private forwarders rather than the public actions. The
            // actions are read when an edit happens, so the view may assign them after this
            // instance is built.
            vm.DataNotificationsSettingsViewModel = DataNotificationsSettingsViewModel.NewInstance(accountSettings,
                usageSummary,
                vm.OnDataLimitEditing,
                vm.OnDataLimitEditingDismiss);

            // Finds the first by-the-gig line. A null summary, null line list or no matching line
            // gives an empty plan name.
            var byTheGigLine = usageSummary?.LineUsages?.Find(Utils.LineUsageUtil.IsByTheGigLine);
            vm.UsageSoFarViewModel = UsageSoFarViewModel.NewInstance(Utils.UsageSummaryUtil.CalculateTotalByTheGigDataUsage(usageSummary), byTheGigLine?.PlanName ?? string.Empty);

            return vm;
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.Settings.DataNotification.PageView;

        protected override bool HasOnlyPreloadedData => true;

        public bool HasRightCTA => true;

        public string ScreenTitle { get; set; }

        public DataNotificationsSettingsViewModel DataNotificationsSettingsViewModel { get; private set; }

        public UsageSoFarViewModel UsageSoFarViewModel { get; private set; }

        // methods
        //
        public async Task<bool> OnSaveSettings(AccountSettings settings)
        {
            // Becomes true only when both the update and the cache refresh finish without
            // throwing.
            bool isSuccess = false;

            try
            {
                ProgressHUDHandler?.ShowProgressHUD();

                await _settingsService.UpdateAccountSettings(settings, LocalizedStrings.Toast_UpdatedNotification);

                TriggerCacheRefresh(CacheRefreshType.DataNotificationsSettingsChange);

                isSuccess = true;
            }
            catch (Exceptions.ApiClientUnauthorizedException e)
            {
                Logger.Error(TAG, "OnSaveSettings() Failed: ", e);
                // Both catch blocks set the service's pending toast message to null after a
                // failure, so no pending toast text is left there.
                _settingsService.PendingToastMessage = null;
                AuthenticationManager?.AuthenticationHandler?.OnTokenExpired();
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "OnSaveSettings() Failed: ", e);
                _settingsService.PendingToastMessage = null;
                var alertOptions = new AlertOptions
                {
                    Title = LocalizedStrings.Alert_GenericErrorTitle,
                    Message = LocalizedStrings.Alert_GenericErrorMessage,
                    OnPrimaryButtonCallToAction = () =>
                    {
                        AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                        return Task.CompletedTask;
                    },
                };

                AlertHandler?.ShowAlert(alertOptions);
            }
            finally
            {
                // Runs on success and on both failure paths, so the progress HUD is always
                // dismissed.
                ProgressHUDHandler?.DismissProgressHUD();
            }

            return isSuccess;
        }

        /// <summary>
        /// Only forwards to the view's action; if no action is assigned, nothing happens.
        /// </summary>
        private void OnDataLimitEditingDismiss()
        {
            OnDataLimitEditingDismissAction?.Invoke();
        }

        private void OnDataLimitEditing()
        {
            OnDataLimitEditingAction?.Invoke();
        }

        /// <summary>
        /// Copies the toggle into the settings instance passed in at creation, so that object is
        /// modified even if saving fails.
        /// </summary>
        public Task<bool> SaveValidate()
        {
            AccountSettings.ThresholdNotificationEnabled = DataNotificationsSettingsViewModel.NotificationsEnabled;

            return OnSaveSettings(AccountSettings);
        }

        /// <summary>
        /// Closing never needs validation and always succeeds.
        /// </summary>
        public Task<bool> CloseValidate()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Each Track call here reaches AnalyticsManager through a null check, so nothing is
        /// recorded if no manager is set.
        /// </summary>
        public void TrackCloseSelected()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.CancelAction);
        }

        public void TrackSaveSelected()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.SaveButtonAction);
        }

        public void TrackModalDismissed()
        {
        }
    }
}
