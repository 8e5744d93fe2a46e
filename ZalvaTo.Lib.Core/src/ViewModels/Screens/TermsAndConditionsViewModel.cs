/*
 * Drives the terms-acceptance screen. The constructor builds the links child view model with the
 * privacy and terms analytics event names and stores the profile service. Start copies the
 * screen's web and alert handlers onto that child. AcceptTermsAndConditionsCommand runs
 * AcceptTermsAndConditions, which shows a progress HUD, tracks the acceptance event and sends
 * acceptance through the profile service. An unauthorized error is logged and reported as an
 * expired token. Any other error shows a generic alert and is logged. The HUD is dismissed in
 * every case.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// <see cref="TermsAndConditionsViewModel"/> provides a way to maintain the data needed for the terms and conditions.
    /// </summary>
    public class TermsAndConditionsViewModel : ScreenViewModel
    {
        #region Service Fields
        private readonly IProfileService _profileService;
        #endregion
        /// <summary>
        /// The class name serves as the tag for this screen's log entries.
        /// </summary>
        private readonly string TAG = typeof(TermsAndConditionsViewModel).Name;

        private TermsAndConditionsLinksViewModel _termsAndConditionsLinksViewModel;

        #region Constructor
        /// <summary>
        /// Terms and conditions view model constructor.
        /// </summary>
        /// <param name="profileService"></param>
        public TermsAndConditionsViewModel(IProfileService profileService)
        {
            // The child is created here, before Start runs, so Start can hand it handlers.
            // Assigning the field directly raises no change notification.
            _termsAndConditionsLinksViewModel = TermsAndConditionsLinksViewModel.NewInstance(
                AnalyticsConstants.EventNames.TermsAndConditions.ViewPrivacyPolicyAction,
                AnalyticsConstants.EventNames.TermsAndConditions.ViewTermsandConditionsAction);
            _profileService = profileService;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// ScreenViewModel initialization after navigation.
        /// </summary>
        /// <returns></returns>
        public override Task Start()
        {
            // Start does not call base.Start and completes synchronously. The handlers are copied
            // at this moment, so later changes to the screen's handlers do not reach the child.
            TermsAndConditionsLinksViewModel.WebHandler = WebHandler;
            TermsAndConditionsLinksViewModel.AlertHandler = AlertHandler;

            return Task.CompletedTask;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Accept privacy and terms tasks
        /// </summary>
        /// <returns></returns>
        private async Task AcceptTermsAndConditions()
        {
            // The finally block dismisses the HUD after success, after an unauthorized error and
            // after any other error.
            try
            {
                // The acceptance event is tracked before the update call, so it is recorded even
                // when the update fails.
                ProgressHUDHandler?.ShowProgressHUD();
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.TermsAndConditions.AcceptTermsConditionsPolicyAction);

                // Accept the terms and privacy then do post login navigation
                await _profileService.UpdateTermsAndConditions(true);
            }
            catch (ApiClientUnauthorizedException e)
            {
                // The unauthorized case is caught ahead of the general catch. It shows no alert
                // and signals token expiry to the authentication handler, if one is present.
                Logger.Error(TAG, "AcceptTermsAndConditions() Failed: ", e);
                AuthenticationManager?.AuthenticationHandler?.OnTokenExpired();
            }
            catch (Exception e)
            {
                // show an alert for terms not accepted
                var alertOptions = new AlertOptions
                {
                    Title = LocalizedStrings.Alert_GenericErrorTitle,
                    Message = LocalizedStrings.Alert_GenericErrorMessage,
                    OnPrimaryButtonCallToAction = () =>
                    {
                        // Pressing the alert's primary button only records the OK action. The
                        // callback returns a completed task because the alert expects a
                        // Task-returning action.
                        AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                        return Task.CompletedTask;
                    }
                };
                // The alert is shown before the error is logged.
                AlertHandler?.ShowAlert(alertOptions);

                Logger.Error(TAG, "AcceptTermsAndConditions() Failed: ", e);
            }
            finally
            {
                // clear the loading
                ProgressHUDHandler?.DismissProgressHUD();
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Accept tems and privacy
        /// </summary>
        /// <returns></returns>
        public ReactiveCommand<Unit, Task> AcceptTermsAndConditionsCommand => ReactiveCommand.Create(AcceptTermsAndConditions);
        #endregion

        #region ScreenViewModel Abstract and Inherited Properties
        /// <summary>
        /// Initialized analytics id
        /// </summary>
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.TermsAndConditions.PageView;

        //We don't want to show the user loading screen when the app is already preloaded
        protected override bool HasOnlyPreloadedData => true;
        #endregion

        #region Albeto Logo Properties
        /// <summary>
        /// These are fixed image resource names used by the view.
        /// </summary>
        public string AlbetoLogoImageName { get => "albeto_logo"; }
        public string BackgroundImageName { get => "sign_in_background"; }
        #endregion
        #region Terms and Conditions
        /// <summary>
        /// Acceptance view model
        /// </summary>
        public TermsAndConditionsLinksViewModel TermsAndConditionsLinksViewModel
        {
            get => _termsAndConditionsLinksViewModel;
            set => SetProperty(ref _termsAndConditionsLinksViewModel, value);
        }

        /// <summary>
        /// Each text property reads its localized string on every access.
        /// </summary>
        public string WelcomeText { get => LocalizedStrings.TermsAndConditions_Welcome; }
        public string PleaseAcceptText { get => LocalizedStrings.TermsAndConditions_PleaseAccept; }
        public string AcceptText { get => LocalizedStrings.TermsAndConditions_Accept; }
        #endregion
    }
}
