using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Handlers
{
    /// <summary>
    /// Routes the core's session and account events to screens: a sign-in goes to the terms, or to
    /// the dashboard; a sign-out or an expired token goes back to sign-in. Set in App.OnCreate.
    /// </summary>
    public class AuthenticationHandler : IAuthenticationHandler, IAccountHandler
    {
        private readonly IThreadManager _threadManager;
        private readonly IAccountManager _accountManager;
        private readonly ILocalAuthenticationManager _localAuthenticationManager;

        public AuthenticationHandler(IThreadManager threadManager, IAccountManager accountManager, ILocalAuthenticationManager localAuthenticationManager)
        {
            _threadManager = threadManager;
            _accountManager = accountManager;
            _localAuthenticationManager = localAuthenticationManager;
        }

        private static Context CurrentContext => (Context)Injection.Presenter.ActivityTracker.CurrentActivity ?? App.Instance;

        // The core may call from a timer thread, so every start is marshalled to the main thread.
        private void Start(Intent intent, bool clearTask = false)
        {
            if (clearTask)
            {
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            }
            _threadManager.InvokeOnMainThread(() => CurrentContext.StartActivity(intent));
        }

        // The satisfaction survey, when due, opens over the dashboard and closes itself.
        private void ShowDashboard()
        {
            Start(DashboardActivity.NewIntent(CurrentContext), true);
            if (CsatViewModel.ShouldShowCsat())
            {
                Start(CsatActivity.NewIntent(CurrentContext));
            }
        }

        // After the terms, the biometric enrolment prompt comes first when sign-in asked for it.
        private void ShowHome()
        {
            if (_localAuthenticationManager.ShouldPromptToEnrollInBiometrics)
            {
                Start(EnrollInBiometricsActivity.NewIntent(CurrentContext), true);
            }
            else
            {
                ShowDashboard();
            }
        }

        #region IAuthenticationHandler

        public void OnSignIn(string username, string password, bool rememberMe)
        {
            if (_accountManager.HasAcceptedTermsAndConditions)
            {
                ShowHome();
            }
            else
            {
                Start(TermsAndConditionsActivity.NewIntent(CurrentContext), true);
            }
        }

        public void ForceSignOut() => Start(SignInActivity.NewIntent(CurrentContext), true);

        public void OnFailedCompliance(string username = null, string password = null, bool rememberMe = false)
            => Start(CPNIActivity.NewIntent(CurrentContext, username, password, rememberMe));

        public void OnTokenExpired() => ForceSignOut();

        #endregion

        #region IAccountHandler

        public void OnAcceptedTermsAndConditions() => ShowHome();

        public void OnBiometricAuthenticationEnrollmentDecision() => ShowDashboard();

        public void OnPermissionRequestDismiss() => ShowDashboard();

        /// <summary>
        /// The survey closes itself through its view model's OnDismiss, back to the dashboard.
        /// </summary>
        public void OnCsatDismissed()
        {
        }

        #endregion
    }
}
