/*
 * Drives a screen that explains why phone and location permissions are wanted, then hands off to
 * the permissions manager to raise the runtime requests and reacts to what the user chose.
 * Continue starts the requests, and Start does the same straight away when the screen has been
 * shown before. After the user answers,
 * HandleOnPhoneAndLocationPermissionsResultAfterUserInteraction either shows a device-settings
 * alert for blocked permissions or dismisses the screen, while CheckForPermissionsResultOnResume
 * dismisses once both permissions are granted. Dismissal runs through OnDismissPage, which may
 * start the connection manager, marks the screen as displayed and notifies the account handler.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class PermissionsContextPromptsViewModel : ScreenViewModel
    {
        /// <summary>
        /// Services are resolved from the DependencyContainer as field initializers, so they are
        /// fetched when the view model is constructed rather than passed in.
        /// </summary>
        readonly IAccountManager _accountManager = DependencyContainer.Get<IAccountManager>();
        readonly IPermissionsManager _permissionsManager = DependencyContainer.Get<IPermissionsManager>();
        readonly IMelleRiaConnectionManager _melleRiaConnectionManager = DependencyContainer.Get<IMelleRiaConnectionManager>();

        public PermissionsContextPromptsViewModel()
        {
            ScreenTitle = LocalizedStrings.PermissionPrompt_InitialFlow_PageTitle;
            ContinueButtonCTA = LocalizedStrings.Continue;
            ImageName = "connection_manager";
            SkipButtonCTA = LocalizedStrings.Skip;
            TitleText = LocalizedStrings.PermissionPrompt_InitialFlow_Title;

            DescriptionTexts = new List<string>
            {
                LocalizedStrings.PermissionPrompt_InitialFlow_Description1,
                LocalizedStrings.PermissionPrompt_InitialFlow_Description2
            };

            // Continue raises the runtime requests, while Skip dismisses directly without asking
            // for anything.
            ContinueButtonCommand = ReactiveCommand.Create(HandleRunTimePermissions);
            SkipButtonCommand = ReactiveCommand.Create(OnDismissPage);
        }

        /// <summary>
        /// Set by the view and invoked only from the settings alert's primary button; if it is left
        /// null, tapping that button only records analytics.
        /// </summary>
        public System.Action OnNavigateToDeviceSettings { get; set; }

        /// <summary>
        /// Being true makes TrackScreenInitialization report the render immediately instead of
        /// waiting for a data load.
        /// </summary>
        protected override bool HasOnlyPreloadedData => true;

        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.ConnectionManager.WifiAutoConnectPageView;

        /// <summary>
        /// Read through to the permissions manager on every access; OnDismissPage sets it, so later
        /// visits take the repeat-visit path in Start.
        /// </summary>
        public bool PermissionsContextPromptsViewAlreadyDisplayed
        {
            get { return _permissionsManager.PermissionsContextPromptsViewAlreadyDisplayed; }
        }

        public List<string> DescriptionTexts { get; set; }

        public ReactiveCommand<Unit, Unit> ContinueButtonCommand { get; set; }

        public ReactiveCommand<Unit, Unit> SkipButtonCommand { get; set; }

        public string ContinueButtonCTA { get; set; }
        
        public string ImageName { get; set; }

        public string SkipButtonCTA { get; set; }

        public string TitleText { get; set; }

        /// <summary>
        /// On a repeat visit the explanation is skipped and the requests are raised before the base
        /// start runs; this also tracks a continue-button event even though nothing was tapped.
        /// </summary>
        public override Task Start()
        {
            if (PermissionsContextPromptsViewAlreadyDisplayed)
            {
                HandleRunTimePermissions();
            }

            return base.Start();
        }

        public override void TrackScreenInitialization()
        {
            // The additional-info value is the inverse of the displayed flag: No on a repeat
            // visit, Yes on the first.
            var values = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender },
                { AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageAppSection, AnalyticsConstantsFile.AnalyticsVariables.Common.AppShell },
                { AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, PermissionsContextPromptsViewAlreadyDisplayed ? AnalyticsConstantsFile.AnalyticsValues.ConnectionManager.No : AnalyticsConstantsFile.AnalyticsValues.ConnectionManager.Yes }
            };
            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, values);

            if (HasOnlyPreloadedData)
            {
                // HasOnlyPreloadedData is always true here, so a Complete render event follows
                // every initialization event.
                TrackScreenRendered(false, null);
            }
        }

        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            var renderingStatus = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;

            // A caller-supplied dictionary is filled in place, and Dictionary.Add throws
            // ArgumentException if it already holds any of the three keys added below.
            if (values == null)
            {
                values = new Dictionary<string, object>();
            }

            values.Add(AnalyticsConstants.Variables.RenderingStatus, renderingStatus);
            values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageAppSection, AnalyticsConstantsFile.AnalyticsVariables.Common.AppShell);
            values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, PermissionsContextPromptsViewAlreadyDisplayed ? AnalyticsConstantsFile.AnalyticsValues.ConnectionManager.No : AnalyticsConstantsFile.AnalyticsValues.ConnectionManager.Yes);
            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        /// <summary>
        /// Uses the status calls without an argument and dismisses only when both permissions are
        /// granted; any other mix leaves the screen showing.
        /// </summary>
        public void CheckForPermissionsResultOnResume()
        {
            var phoneResult = _permissionsManager.GetPhonePermissionStatus();
            var locationResult = _permissionsManager.GetLocationPermissionStatus();
            var isPhonePermissionGranted = phoneResult == PermissionStatus.PermissionGranted;
            var isLocationPermissionGranted = locationResult == PermissionStatus.PermissionGranted;
            if(isPhonePermissionGranted && isLocationPermissionGranted)
            {
                OnDismissPage();
            }
        }

        public void HandleOnPhoneAndLocationPermissionsResultAfterUserInteraction()
        {
            var phoneResult = _permissionsManager.GetPhonePermissionStatus(true);
            var locationResult = _permissionsManager.GetLocationPermissionStatus(true);

            // The don't-ask-again flag is recorded before the alert decision, whatever branch
            // follows.
            DetermineDontAskAgain(phoneResult, locationResult);

            var isPhoneDontAskAgain = phoneResult == PermissionStatus.PermissionDontAskAgain;
            var isPhoneGranted = phoneResult == PermissionStatus.PermissionGranted;
            var isLocationDontAskAgain = locationResult == PermissionStatus.PermissionDontAskAgain;

            // The alert appears when phone is don't-ask-again whatever location is, or when phone
            // is granted and location is don't-ask-again. For example, phone granted and location
            // granted falls through to dismissal, and so does phone merely denied with location
            // don't-ask-again.
            if (isPhoneDontAskAgain || (isPhoneDontAskAgain && isLocationDontAskAgain) || (isPhoneGranted && isLocationDontAskAgain))
            {
                var permissionPrompt = PermissionResultsPromptsUtil.GetContextPromptAlertOptions(phoneResult, locationResult);
                
                // With no prompt from the util, the method returns without dismissing, so the
                // screen stays up.
                if (permissionPrompt.contextPrompt == null)
                {
                    return;
                }

                // The settings-confirmation event carries only the phone status text, captured
                // from this call, even when it is location that is blocked.
                permissionPrompt.contextPrompt.OnPrimaryButtonCallToAction = () =>
                {
                    OnNavigateToDeviceSettings?.Invoke();

                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.ConnectionManager.ViewSettingsAction);
                    Console.WriteLine(phoneResult.ToString());
                    
                    var currPagePermDenialVal = new Dictionary<string, object>
                    {
                        { AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStrValue,  phoneResult.ToString()}
                    };
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.ConnectionManager.SettingsConfirmationAction, currPagePermDenialVal);
                    
                    return Task.CompletedTask;
                };

                // Declining dismisses the page between the skip and modal-cancel events.
                permissionPrompt.contextPrompt.OnSecondaryButtonCallToAction = () =>
                {
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.ConnectionManager.PageSkipAction);
                    OnDismissPage();
                    AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.CommonActions.ModalCancel);
                    return Task.CompletedTask;
                };

                // The prompt's page-view event is sent before the alert is shown.
                AnalyticsManager?.Track(permissionPrompt.pageViewEventName);
                AlertHandler?.ShowAlert(permissionPrompt.contextPrompt);
                return;
            }

            OnDismissPage();
        }

        /// <summary>
        /// Sets the manager flag when at least one permission is don't-ask-again and the other is
        /// granted or don't-ask-again. For example, phone don't-ask-again with location merely
        /// denied leaves it unset. It never clears the flag.
        /// </summary>
        void DetermineDontAskAgain(PermissionStatus phonePermissionStatus, PermissionStatus locationPermissionStatus)
        {
            var phoneGranted = phonePermissionStatus == PermissionStatus.PermissionGranted;
            var phoneDenied = phonePermissionStatus == PermissionStatus.PermissionDontAskAgain;
            var locationGranted = locationPermissionStatus == PermissionStatus.PermissionGranted;
            var locationDenied = locationPermissionStatus == PermissionStatus.PermissionDontAskAgain;
            
            if ((phoneGranted  && locationDenied) || (phoneDenied && locationGranted) || (phoneDenied && locationDenied))
            {
                _permissionsManager.UserOptedForDontAskAgainPermissionsPrompts = true;
            }
        }

        /// <summary>
        /// Also reached from Start on repeat visits, so the continue event is tracked in that case
        /// too.
        /// </summary>
        void HandleRunTimePermissions()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ContinueButtonAction);
            _permissionsManager?.HandlePhoneAndLocationRunTimePermissions();
        }

        /// <summary>
        /// Only the phone permission gates starting the connection manager, and it is not started
        /// again when already running. A null connection manager counts as not running, and the
        /// start call then does nothing.
        /// </summary>
        void OnDismissPage()
        {
            var isPhoneGranted = _permissionsManager.GetPhonePermissionStatus() == PermissionStatus.PermissionGranted;
            var isConnectionManagerRunning = _melleRiaConnectionManager?.IsConnectionManagerRunning ?? false;

            if (isPhoneGranted && !isConnectionManagerRunning)
            {
                _melleRiaConnectionManager?.StartConnectionManager();
            }

            // Setting this flag makes the next Start request permissions immediately instead of
            // showing the explanation again.
            _permissionsManager.PermissionsContextPromptsViewAlreadyDisplayed = true;
            _accountManager.AccountHandler?.OnPermissionRequestDismiss();
        }
    }
}
