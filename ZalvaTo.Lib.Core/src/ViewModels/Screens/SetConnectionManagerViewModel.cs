/*
 * A settings screen model for switching the connection manager service on or off. Its two commands
 * call private methods that start or stop the service through the injected manager and log an
 * analytics event. Both then raise a change notification for ConnectionManagerEnabled, which reads
 * the running state from the manager on each read instead of storing it. Turning on starts the
 * service only when phone permission is granted. Otherwise a prompt utility picks alert options
 * from the phone and location permission statuses, and the alert's primary button hands off to
 * OnNavigateToDeviceSettings. Because HasOnlyPreloadedData is true, TrackScreenInitialization is
 * immediately followed by TrackScreenRendered.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class SetConnectionManagerViewModel : ScreenViewModel
    {
        /// <summary>
        /// Both managers are resolved from the container when the instance is built.
        /// _permissionsManager is dereferenced directly in TurnConnectionManagerOn.
        /// _melleRiaConnectionManager is always reached through null-conditional access, so a null
        /// manager skips the start and stop calls and makes ConnectionManagerEnabled false.
        /// </summary>
        private readonly IPermissionsManager _permissionsManager = DependencyContainer.Get<IPermissionsManager>();
        private readonly IMelleRiaConnectionManager _melleRiaConnectionManager = DependencyContainer.Get<IMelleRiaConnectionManager>();

        /// <summary>
        /// Invoked from the permission alert's primary button between two analytics events; if
        /// unset, pressing the button only records those events.
        /// </summary>
        public Action OnNavigateToDeviceSettings { get; set; }
        /// <summary>
        /// Being true makes TrackScreenInitialization report the rendered event straight away
        /// instead of waiting for a load.
        /// </summary>
        protected override bool HasOnlyPreloadedData => true;
        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.ConnectionManager.WifiAutoConnectPageView;

        /// <summary>
        /// Recomputed from the manager on every read. A bound view sees a new value only after
        /// NotifyPropertyChanged("ConnectionManagerEnabled"), which each toggle method raises.
        /// </summary>
        public bool ConnectionManagerEnabled => _melleRiaConnectionManager?.IsConnectionManagerRunning ?? false;
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> TurnConnectionManagerOffCommand { get; private set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> TurnConnectionManagerOnCommand { get; private set; }

        public string AdditionalDescription { get; private set; }
        public string Description { get; private set; }
        public string OffButtonCTAText { get; private set; }
        public string OnButtonCTAText { get; private set; }
        public string SectionTitle { get; private set; }

        public SetConnectionManagerViewModel()
        {
            // The texts are assigned once here and have no change notification, so later changes
            // in the resource values do not reach these properties.
            ScreenTitle = LocalizedStrings.Settings_SetConnectionManagerTitle;
            AdditionalDescription = LocalizedStrings.Settings_AllowConnectionManagerTertiaryDescription;
            Description = LocalizedStrings.Settings_AllowConnectionManagerSecondaryDescription;
            OffButtonCTAText = LocalizedStrings.Settings_ConnectionManagerButtonOff;
            OnButtonCTAText = LocalizedStrings.Settings_ConnectionMangerButtonOn;
            SectionTitle = LocalizedStrings.Settings_ConnectionManager;

            // No canExecute observable is passed, so both commands can always run whatever the
            // current state is.
            TurnConnectionManagerOnCommand = ReactiveCommand.Create(TurnConnectionManagerOn);
            TurnConnectionManagerOffCommand = ReactiveCommand.Create(TurnConnectionManagerOff);
        }

        public override void TrackScreenInitialization()
        {
            // The page view carries rendering status NoRender plus two tags, page-view info and
            // the Settings app section, which TrackScreenRendered sends again.
            Dictionary<string, object> initializationValues =
                new Dictionary<string, object>() {
                    {
                        AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender
                    },
                    {
                        AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo,
                        AnalyticsConstantsFile.AnalyticsValues.ConnectionManager.Yes
                    },
                    {
                        AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageAppSection,
                        AnalyticsConstantsFile.AnalyticsVariables.Common.Settings
                    }
                    };
            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, initializationValues);

            if (HasOnlyPreloadedData)
            {
                TrackScreenRendered(false, null);
            }
        }

        /// <summary>
        /// Adds the status and the same two tags to the caller's dictionary in place, or to a new
        /// one when values is null. Dictionary.Add throws ArgumentException if any of these three
        /// keys is already present. The event is sent under the page-view id, not a separate
        /// rendered id.
        /// </summary>
        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            // For example, hasError false, as passed from TrackScreenInitialization, gives
            // Complete.
            string renderingStatus = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;
            if (values == null)
            {
                values = new Dictionary<string, object>();
            }

            values.Add(AnalyticsConstants.Variables.RenderingStatus, renderingStatus);
            values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, AnalyticsConstantsFile.AnalyticsValues.ConnectionManager.Yes);
            values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageAppSection,
                AnalyticsConstantsFile.AnalyticsVariables.Common.Settings);
            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        private void TurnConnectionManagerOff()
        {
            _melleRiaConnectionManager?.StopConnectionManagerInstance();
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.ConnectionManager.TurnAutoConnectOff);
            // Raised after the stop so the binding rereads the running state from the manager.
            NotifyPropertyChanged("ConnectionManagerEnabled");
        }

        private void TurnConnectionManagerOn()
        {
            var phonePermissionStatus = _permissionsManager.GetPhonePermissionStatus();
            // Only a granted phone permission starts the service. Location permission is read only
            // in the other branch, to pick the prompt.
            if (phonePermissionStatus == PermissionStatus.PermissionGranted)
            {
                _melleRiaConnectionManager?.StartConnectionManager();
                AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.ConnectionManager.TurnAutoConnectOn);
            }
            else
            {
                var locationPermissionStatus = _permissionsManager.GetLocationPermissionStatus();
                (AlertOptions alertOptions, string alertEventAction) = PermissionResultsPromptsUtil.GetContextPromptAlertOptions(phonePermissionStatus, locationPermissionStatus);
                if (alertOptions == null)
                {
                    NotifyPropertyChanged("ConnectionManagerEnabled");
                    return;
                }
                // The primary action records a view-settings event, runs the navigation callback,
                // then records a confirmation whose element value is the phone status name, e.g.
                // the enum name from phonePermissionStatus.ToString(). It returns a completed task
                // because none of its work is awaited.
                alertOptions.OnPrimaryButtonCallToAction = () =>
                {
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.ConnectionManager.ViewSettingsAction);
                    OnNavigateToDeviceSettings?.Invoke();

                    Dictionary<string, object> action = new Dictionary<string, object>
                    {
                        { AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStrValue, phonePermissionStatus.ToString() }
                    };
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.ConnectionManager.SettingsConfirmationAction, action);
                    return Task.CompletedTask;
                };
                // The secondary action records a page skip and a modal cancel and changes no
                // state.
                alertOptions.OnSecondaryButtonCallToAction = () =>
                {
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.ConnectionManager.PageSkipAction);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
                    return Task.CompletedTask;
                };

                // The prompt's event is tracked even when AlertHandler is null and no alert
                // appears.
                AnalyticsManager?.Track(alertEventAction);
                AlertHandler?.ShowAlert(alertOptions);

            }
            // Reached after a start and after a prompt. In the prompt case the start call was
            // skipped, so the bound value is reread from the manager's unchanged state.
            NotifyPropertyChanged("ConnectionManagerEnabled");
        }
    }
}
