/*
 * Loads and saves a user's notification preferences for a modal settings screen. Start finishes
 * the base start-up and then calls the LoadNotificationsPreferencesData hook. Subclasses override
 * that hook and fill AccountSettings. When the modal's save action calls SaveValidate,
 * OnSaveSettings sends AccountSettings through the settings service, then asks for the cache
 * refresh named by CacheToBeRefreshed, and returns whether the update succeeded. Two helpers
 * convert between a ContactMethod value and the list of "EMAIL"/"TEXT" codes that AccountSettings
 * uses.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public class BaseNotificationPreferencesViewModel : ScreenViewModel, IModalViewModel
    {
        private readonly string TAG = typeof(BaseNotificationPreferencesViewModel).Name;

        /// <summary>
        /// Both helpers use these codes, so a conversion in one direction and back gives the same
        /// result: TextAndEmail maps to ["TEXT","EMAIL"], and that list maps back to TextAndEmail.
        /// </summary>
        private const string EMAIL = "EMAIL";
        private const string TEXT = "TEXT";

        private readonly ISettingsService _settingsService;
        private bool _saveEnabled;

        /// <summary>
        /// The base passes None to TriggerCacheRefresh after a successful save. Subclasses override
        /// this to name the cache that should be refreshed.
        /// </summary>
        public virtual CacheRefreshType CacheToBeRefreshed
        {
            get { return CacheRefreshType.None; }
        }

        public Action OnPickerEditingAction { get; set; }
        public Action OnPickerDismissAction { get; set; }

        public BaseNotificationPreferencesViewModel(ISettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        /// <summary>
        /// The base start is awaited first, so its setup is done before any preference data loads.
        /// </summary>
        public override async Task Start()
        {
            await base.Start();
            await LoadNotificationsPreferencesData();
        }


        /// <summary>
        /// Hook for subclasses to load preferences. The base version does nothing and completes at
        /// once.
        /// </summary>
        protected virtual Task LoadNotificationsPreferencesData()
        {
            return Task.CompletedTask;
        }



        protected AccountSettings AccountSettings { get; set; }

        public Action<bool> OnSaveEnabledUpdated { get; set; }

        public bool SaveEnabled
        {
            get { return _saveEnabled; }
            // SetProperty raises a change notification only when the value differs. The callback,
            // however, runs on every assignment, even when the value is the same.
            protected set
            {
                SetProperty(ref _saveEnabled, value);
                OnSaveEnabledUpdated?.Invoke(_saveEnabled);
            }
        }

        public bool HasRightCTA
        {
            get { return true; }
        }

        public Action OnCloseDismissed
        {
            get { return null; }
        }

        public Action OnSaveDismissed
        {
            get { return null; }
        }

        /// <summary>
        /// Closing the modal is always allowed.
        /// </summary>
        public Task<bool> CloseValidate()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Validating a save means performing it. The result is true only when
        /// UpdateAccountSettings completed without throwing.
        /// </summary>
        public virtual Task<bool> SaveValidate()
        {
            return OnSaveSettings();
        }

        public void TrackCloseSelected()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericCancelAction);
        }

        public virtual void TrackSaveSelected()
        {

        }

        public void TrackModalDismissed()
        {

        }

        /// <summary>
        /// Shows the progress HUD, sends the settings, and returns false on any exception. The HUD
        /// is dismissed in finally, whatever the outcome.
        /// </summary>
        private async Task<bool> OnSaveSettings()
        {
            var isSuccess = false;

            try
            {
                ProgressHUDHandler?.ShowProgressHUD("");

                await _settingsService.UpdateAccountSettings(AccountSettings, LocalizedStrings.Toast_UpdatedNotification);
                // This is reached only when the update did not throw, so a failed save never
                // triggers a refresh.
                TriggerCacheRefresh(CacheToBeRefreshed);
                isSuccess = true;
            }
            catch (ApiClientUnauthorizedException e)
            {
                Logger.Error(TAG, "OnSaveSettings() Failed: ", e);
                // The update was given the updated-notification toast text, so the pending toast
                // is cleared here because the save failed.
                _settingsService.PendingToastMessage = null;
                // An unauthorized response goes to the token-expiry handler instead of showing the
                // generic alert.
                AuthenticationManager?.AuthenticationHandler?.OnTokenExpired();
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "OnSaveSettings() Failed: ", e);
                _settingsService.PendingToastMessage = null;

                // Any other failure shows a generic error alert. Its OK button records an
                // analytics event.
                AlertHandler?.ShowAlert(new AlertOptions
                {
                    Title = LocalizedStrings.Alert_GenericErrorTitle,
                    Message = LocalizedStrings.Alert_GenericErrorMessage,
                    OnPrimaryButtonCallToAction = () =>
                    {
                        AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                        return Task.CompletedTask;
                    }
                });
            }
            finally
            {
                ProgressHUDHandler?.DismissProgressHUD();
            }

            return isSuccess;
        }

        /// <summary>
        /// Builds a fresh list on each call, so callers may change it. Any ContactMethod value
        /// other than the three mapped ones returns null.
        /// </summary>
        protected List<string> GetNotificationMethod(ContactMethod contactMethod)
        {
            var contactStrings = new Dictionary<ContactMethod, List<string>>
            {
                { ContactMethod.Email, new List<string> { EMAIL } },
                { ContactMethod.Text, new List<string> { TEXT } },
                { ContactMethod.TextAndEmail, new List<string> { TEXT, EMAIL } },
            };
            if (contactStrings != null && contactStrings.Count > 0 && contactStrings.ContainsKey(contactMethod))
            {
                return contactStrings[contactMethod];
            }
            return null;
        }

        /// <summary>
        /// Reverse of GetNotificationMethod. Null input, or a list with neither code, falls back to
        /// TextAndEmail. For example, ["TEXT"] gives Text and an empty list gives TextAndEmail.
        /// </summary>
        protected ContactMethod DetermineDefaultContactMethod(IList<string> notificationMethods)
        {
            if (notificationMethods == null)
            {
                return ContactMethod.TextAndEmail;
            }

            // Both codes are checked first, so a list holding both is not reported as Email only.
            if (notificationMethods.Contains(EMAIL) && notificationMethods.Contains(TEXT))
            {
                return ContactMethod.TextAndEmail;
            }
            if (notificationMethods.Contains(EMAIL))
            {
                return ContactMethod.Email;
            }
            if (notificationMethods.Contains(TEXT))
            {
                return ContactMethod.Text;
            }
            return ContactMethod.TextAndEmail;
        }
    }
}
