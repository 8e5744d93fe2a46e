/*
 * Drives the chat SDK lifecycle for the app. SetupSELRANIAClient initialises the SDK singleton,
 * stores it in _instance, assigns a user built from the encrypted account number and session, then
 * attaches the deep-link, login, web-link and chat-event handlers. OpenChat runs that setup lazily
 * on first use. Token expiry arrives either from the authentication manager hook or from the chat
 * event handler. Both routes go to the main thread, then either show a sign-in alert on the
 * current activity or, if that activity is finishing, force-remove the session.
 */
using AndroidX.AppCompat.App;
using Com.Selrania.Chatsdk;
using Com.Selrania.Chatsdk.Handler;
using Microsoft.AppCenter.Analytics;
using ZalvaTo.App.Droid.SELRANIAHandlers;
using ZalvaTo.App.Droid.Extensions;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Presenter.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace ZalvaTo.App.Droid.Managers
{
    /// <summary>
    /// Wraps the SELRANIA chat SDK: sets up the client and its handlers, keeps the chat user in step
    /// with sign-in, and reacts to token expiry.
    /// </summary>
    public class SELRANIAManager : IASAPPManager
    {
        /// <summary>
        /// Null until SetupSELRANIAClient runs; OpenChat treats null as the signal to initialise,
        /// and ClearSELRANIASession does nothing while it is null.
        /// </summary>
        private SELRANIA _instance;

        /// <summary>
        /// Dependencies are pulled from DependencyContainer in field initialisers, which run before
        /// the constructor body, so _authenticationManager is set by the time the constructor hooks
        /// TokenExpired.
        /// </summary>
        private readonly IApplicationManager _applicationManager = DependencyContainer.Get<IApplicationManager>();
        private readonly IAuthenticationService _authenticationService = DependencyContainer.Get<IAuthenticationService>();
        private readonly IAuthenticationManager _authenticationManager = DependencyContainer.Get<IAuthenticationManager>();
        private readonly ILocalAuthenticationManager _localAuthenticationManager = DependencyContainer.Get<ILocalAuthenticationManager>();
        private readonly IAnalyticsManager _analyticsManager = DependencyContainer.Get<IAnalyticsManager>();
        private readonly IConfigurationManager _configurationManager = DependencyContainer.Get<IConfigurationManager>();
        private readonly IAccountManager _accountManager = DependencyContainer.Get<IAccountManager>();
        private readonly IPresenter _presenter = DependencyContainer.Get<IPresenter>();
        private readonly IThreadManager _threadManager = DependencyContainer.Get<IThreadManager>();

        public SELRANIAManager()
        {
            // This is an assignment, not a subscription: it replaces any TokenExpired handler set
            // earlier, so each new SELRANIAManager takes the hook over.
            _authenticationManager.TokenExpired = OnTokenExpired;
        }

        /// <summary>
        /// Reads the SDK singleton directly, so it does not depend on SetupSELRANIAClient having run
        /// on this instance.
        /// </summary>
        public static bool IsSelraniaActivityPresent()
        {
            return SELRANIA.Instance.DoesSELRANIAActivityExist;
        }

        public async Task SetupSELRANIAClient()
        {
            // Each value is null when the configuration manager is null, and all are passed to
            // SELRANIAConfig unchecked.
            var appId = _configurationManager?.SELRANIAAppId;
            var apiHostName = _configurationManager?.SELRANIAApiHostName;
            var clientSecret = _configurationManager?.SELRANIAClientSecret;

            var config = new SELRANIAConfig(
                appId,
                apiHostName,
                clientSecret
                );

            // Init must come before reading SELRANIA.Instance, and the instance must be stored before
            // SetSELRANIAUser, which writes to _instance.User.
            SELRANIA.Init(_applicationManager.Application, config);
            _instance = SELRANIA.Instance;
            await SetSELRANIAUser();
            // The flag is nullable: debug logging is changed only when configuration supplies a
            // value, and is otherwise left untouched.
            var selraniaDebugFlag = _configurationManager?.SELRANIADebugFlag;
            if (selraniaDebugFlag != null)
            {
                _instance.SetDebugLoggingEnabled(selraniaDebugFlag.Value);
            }
            _instance.DeepLinkHandler = new SELRANIADeepLinkHandler(_presenter);
            _instance.UserLoginHandler = new SELRANIAUserLoginHandler(_instance, _authenticationService, _accountManager);
            _instance.WebLinkHandler = new SELRANIAWebLinkHandler(_presenter);
            // Passing OnTokenExpired gives the chat event handler the same expiry path as the
            // authentication manager hook.
            _instance.ChatEventHandler = new SELRANIAChatEventHandler(OnTokenExpired, _authenticationManager);
        }

        /// <summary>
        /// Three cases: with no instance, full setup runs; with an anonymous user, the user is
        /// rebuilt to cover a sign-in after setup; otherwise the existing user is kept.
        /// </summary>
        public async Task OpenChat()
        {
            if (_instance == null)
            {
                await SetupSELRANIAClient();
            }
            else if (_instance.User.IsAnonymousUser)
            {
                // Set new user in case they signed-in after SELRANIA was initialized
                await SetSELRANIAUser();
            }

            // Takes the context of ActivityTracker's current fragment, so a fragment must be
            // current when chat opens.
            _instance.OpenChat(ActivityTracker.CurrentFragment.Context);
        }

        public void ClearSELRANIASession()
        {
            if (_instance != null)
            {
                // Replaces the user with one that has a null identifier and a null session, but
                // keeps the SDK instance, so a later OpenChat skips setup.
                _instance.User = new SELRANIAUser(null, new SELRANIARequestContextProvider(null));
            }
        }

        private void OnTokenExpired()
        {
            // Runs the alert-or-removal step on the main thread, inline if already there, because
            // it may display an alert.
            _threadManager.InvokeOnMainThread(OnDisplayAlertOrForceRemoveSession);
        }

        private void OnDisplayAlertOrForceRemoveSession()
        {
            var options = new AlertOptions()
            {
                Title = LocalizedStrings.Alert_RedirectTitle,
                Message = LocalizedStrings.Alert_RedirectMessage,
                AlertType = AlertType.Generic,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_RedirectCallToAction,
                OnPrimaryButtonCallToAction = OnPrimaryButtonPressed,
            };

            try
            {
                var currentCompatActivity = ActivityTracker.CurrentCompatActivity;
                // The alert is shown only on an activity that is not finishing; otherwise the
                // session is removed directly.
                if (!currentCompatActivity.IsFinishing)
                {
                    currentCompatActivity.DisplayAlert(options);

                    Analytics.TrackEvent($"SELRANIAManager - DisplayAlert()");
                }
                else
                {
                    if (_localAuthenticationManager != null)
                    {
                        _localAuthenticationManager.ShouldAutoPromptBiometricsLogin = false;
                    }
                    _authenticationManager?.ForceRemoveSession();

                    Analytics.TrackEvent($"SELRANIAManager - ForceRemoveSession()");
                }
            }
            catch (Exception e)
            {
                // Any failure, including a null current activity, is only recorded as an analytics
                // event with the full exception text.
                Analytics.TrackEvent($"SELRANIAManager - Error during OnDisplayAlertOrForceRemoveSession() : {e.ToString()}");
            }
        }

        /// <summary>
        /// Runs synchronously and returns a completed task; exceptions are caught and tracked
        /// rather than passed back to the alert.
        /// </summary>
        private Task OnPrimaryButtonPressed()
        {
            try
            {
                _analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.LoggedOutLoginDialogOKButtonClickAction, null);
                _authenticationManager?.AuthenticationHandler?.ForceSignOut();

                Analytics.TrackEvent("SELRANIAManager - OnPrimaryButtonPressed() Success");
            }
            catch (Exception e)
            {
                Analytics.TrackEvent($"SELRANIAManager - OnPrimaryButtonPressed() Error: {e.ToString()}");
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds the chat user from the encrypted account number and the current SELRANIA session;
        /// the identifier is null when there is no account manager.
        /// </summary>
        private async Task SetSELRANIAUser()
        {
            // Use Encrypter AccountNumber
            var userIdentifier = _accountManager != null ? Encrypter.Encrypt(_accountManager.AccountNumber) : null;
            // The session is fetched before the user is replaced, and _instance must already hold
            // the SDK instance, as SetupSELRANIAClient arranges.
            var session = await _authenticationService?.GetSELRANIASession();
            _instance.User = new SELRANIAUser(userIdentifier, new SELRANIARequestContextProvider(session));
        }
    }
}
