/*
 * Drives the modal where the user turns special-offer text messages on or off and saves the
 * choice. NewInstance seeds the toggle from the stored opt-in value. Each toggle updates
 * HasOptedForMessages and enables Save only while it differs from that stored value. Saving writes
 * the toggle into the shared MarketingSpecialOffers object and calls the settings service. On
 * success it refreshes the enrollment cache and shows a toast; on failure it rolls the toggle and
 * the object back. Page views and toggle changes are sent to analytics with the current opt-in
 * state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views {
    public class SpecialOffersViewModel : ScreenViewModel, Interfaces.IModalViewModel {
        private new const string TAG = "SpecialOffersViewModel";
        /// <summary>
        /// Prefix for the page-view info; the boolean is appended directly, producing for example
        /// "Receive Text Messages: True".
        /// </summary>
        private const string ReceiveTextMessages = "Receive Text Messages: ";
        private readonly ISettingsService _settingsService = DependencyContainer.Get<ISettingsService>();
        private MarketingSpecialOffers _marketingSpecialOffers;
        private bool _hasOptedForMessages;
        private bool _saveEnabled;

        public static SpecialOffersViewModel NewInstance(MarketingSpecialOffers marketingSpecialOffers) {
            var viewModel = DependencyContainer.Get<SpecialOffersViewModel>();
            viewModel._marketingSpecialOffers = marketingSpecialOffers;
            viewModel.ScreenTitle = LocalizedStrings.Settings_SpecialOffersTitle;
            viewModel.SpecialOffersOptInDescription = LocalizedStrings.Settings_SpecialOffersOptInDescription;
            viewModel.SpecialOffersToggleText = LocalizedStrings.Settings_SpecialOffersToggleText;
            viewModel.HasOptedForMessages = marketingSpecialOffers.MarketingOptInValue;
            return viewModel;
        }

        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.OptInSpecialOffers.OptInSpecialOffersSubPage.PageView;
        protected override bool HasOnlyPreloadedData => true;
        public string SpecialOffersOptInDescription { get; set; }
        public string SpecialOffersToggleText { get; set; }
        public Action<bool> OnSaveEnabledUpdated { get; set; }

        public bool HasOptedForMessages {
            get { return _hasOptedForMessages; }
            set { SetProperty(ref _hasOptedForMessages, value); }
        }

        public bool SaveEnabled {
            get { return _saveEnabled; }
            // OnSaveEnabledUpdated fires on every assignment, even when the value is unchanged.
            private set {
                SetProperty(ref _saveEnabled, value);
                OnSaveEnabledUpdated?.Invoke(_saveEnabled);
            }
        }

        public bool HasRightCTA => true;
        public Action OnCloseDismissed { get; set; }
        public Action OnSaveDismissed { get; set; }

        /// <summary>
        /// The modal's save result is the service outcome, so a failed save reports false.
        /// </summary>
        public Task<bool> SaveValidate() {
            return UpdateMarketingSpecialOffers();
        }

        public Task<bool> CloseValidate() {
            return Task.FromResult(true);
        }

        public virtual void TrackSaveSelected() {
        }

        public virtual void TrackCloseSelected() {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericCancelPageAction);
        }

        public void TrackModalDismissed() {
        }

        private async Task<bool> UpdateMarketingSpecialOffers() {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericSaveButtonAction);

            // The model is updated before the call so the service receives the new value; it keeps
            // that value only if the call succeeds.
            _marketingSpecialOffers.MarketingOptInValue = HasOptedForMessages;
            var result = await HandleUserInitializedAsyncTask(_settingsService.UpdateMarketingSpecialOffers(_marketingSpecialOffers), string.Empty, GetTaskFailureAlertOptions());

            if (result) {
                TriggerCacheRefresh(CacheRefreshType.SpecialOffersEnrollmentChange);
                ToastHandler?.PresentToast(LocalizedStrings.Toast_SpecialOffers);
            }
            else {
                // At this point the model already equals the toggle, so this always sets
                // SaveEnabled to false. Example: stored false, the user switches on and the save
                // fails, so Save is disabled, the toggle flips back to false and the model is
                // restored to false.
                CheckSaveEnabled(_marketingSpecialOffers.MarketingOptInValue);
                HasOptedForMessages = !HasOptedForMessages;
                _marketingSpecialOffers.MarketingOptInValue = HasOptedForMessages;
                OnSaveEnabledUpdated?.Invoke(false);
            }

            return result;
        }

        public void OnSwitchToggle(bool enabled) {
            HasOptedForMessages = enabled;
            CheckSaveEnabled(enabled);

            var pageViewValue = new Dictionary<string, object>() {
                {AnalyticsConstants.Variables.Settings.OpToggleState, enabled}
            };
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.OptInSpecialOffers.OptInSpecialOffersSubPage.OptInToggleSwitchAction, pageViewValue);
        }

        private void CheckSaveEnabled(bool enabled) {
            // Save is enabled only when the requested state differs from the stored one; with
            // stored true, toggling off enables it and toggling back on disables it.
            SaveEnabled = enabled != _marketingSpecialOffers.MarketingOptInValue;
        }

        public override void TrackScreenInitialization() {
            var pageViewValue = new Dictionary<string, object>() {
                {AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender},
                {AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, $"{ReceiveTextMessages}{HasOptedForMessages}"}
            };

            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, pageViewValue);

            // This screen only shows preloaded data, so it reports rendering complete right after
            // initialization.
            if (HasOnlyPreloadedData) {
                TrackScreenRendered();
            }
        }

        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null) {
            var renderedStatus = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;

            // A caller's dictionary is filled in place; it must not already contain these two
            // keys, since Dictionary.Add throws on duplicates.
            values = values ?? new Dictionary<string, object>();
            values.Add(AnalyticsConstants.Variables.RenderingStatus, renderedStatus);
            values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, $"{ReceiveTextMessages}{HasOptedForMessages}");

            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        private ErrorModalAlertOptions GetTaskFailureAlertOptions() {
            return new ErrorModalAlertOptions {
                AlertOptions = AlertUtil.CreateErrorAlertOptions(ErrorModalType.MarketingSpecialOffers, AnalyticsManager)
            };
        }
    }
}
