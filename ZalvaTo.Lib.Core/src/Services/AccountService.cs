/*
 * Signs a user in and out and clears what a session leaves behind, using collaborators pulled from
 * the dependency container when an instance is built. SignIn starts the app-version check first
 * and lets it run while authentication and the profile fetch proceed. It then waits for that check
 * and the navigation config load together. An outdated app removes the new session and the
 * persisted cache, then throws. SignOut only drops the session, so callers clear caches with the
 * two Clear methods as needed.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;

namespace ZalvaTo.Lib.Core.Services
{
    public class AccountService : Base.BaseService, IAccountService
	{
        /// <summary>
        /// Every field is resolved once, when the service is constructed, so an existing instance
        /// keeps the objects it got then.
        /// </summary>
        private readonly IASAPPManager _selraniaManager = DependencyContainer.Get<IASAPPManager>();
        private readonly IAuthenticationManager _authenticationManager = DependencyContainer.Get<IAuthenticationManager>();
        private readonly IBannerAlertManager _bannerAlertManager = DependencyContainer.Get<IBannerAlertManager>();
        private readonly IImageManager _imageManager = DependencyContainer.Get<IImageManager>();
        private readonly ILocalAuthenticationManager _localAuthenticationManager = DependencyContainer.Get<ILocalAuthenticationManager>();
        private readonly INavConfigManager _navConfigManager = DependencyContainer.Get<INavConfigManager>();
        /// <summary>
        /// Both caches come from the same cache manager. The session cache is wiped by
        /// ClearSessionCache; the persisted one only by ClearPersistentCache or an outdated-app
        /// sign-in.
        /// </summary>
        private readonly ICacheProvider _sessionCache = DependencyContainer.Get<ICacheManager>().SessionCache;
        private readonly ICacheProvider _persistedCache = DependencyContainer.Get<ICacheManager>().PersistedCache;
        private readonly IAuthenticationService _authenticationService = DependencyContainer.Get<IAuthenticationService>();
        private readonly IProfileService _profileService = DependencyContainer.Get<IProfileService>();
        private readonly IVersionService _versionService = DependencyContainer.Get<IVersionService>();


        public async Task<string> SignIn(string username, string password, bool rememberMe, string imeiNumber)
        {
            var dynamicConfig = await DynamicConfigurationManager?.GetDynamicConfig();
            // This is not awaited here, so the version check overlaps authentication and the
            // profile request. A null app version, from any missing config level, is still passed
            // on.
            var versionIsOutdatedTask = _versionService.IsAppOutdated(dynamicConfig?.TdcsConfig?.Config?.AppVersion);

            await _authenticationService.Authenticate(username, password, rememberMe, imeiNumber);

            var profile = await _profileService.GetProfile(username);
            var navConfigTask = _navConfigManager.LoadNavConfig();

            await Task.WhenAll(navConfigTask, versionIsOutdatedTask);

            // Reading Result is safe because WhenAll has completed this task. For an outdated app,
            // the just-created session is removed without navigation and the persisted cache is
            // cleared before the exception.
            if (versionIsOutdatedTask.Result)
            {
                SignOut(false);
                ClearPersistentCache();

                throw new LocalException(LocalExceptionType.AppOutdated);
            }

            // fire and forget
            DynamicConfigurationManager?.GetDynamicConfig();
            
            // Reached only when the app is current; the handler receives the raw password and the
            // remember-me choice.
            _authenticationManager.AuthenticationHandler?.OnSignIn(username, password, rememberMe);
            _bannerAlertManager?.SetupBannerAlertsDisplayFlags();

            // Null when the profile call returns no profile.
            return profile?.AccountNumber;
        }

        public void SignOut(bool shouldNavigateToSignInpage = true)
        {
            // Biometric auto-prompt is turned off before the session is removed, on every sign-out
            // path.
            _localAuthenticationManager.ShouldAutoPromptBiometricsLogin = false;

            _authenticationManager.RemoveSession();

            // SignIn passes false, so the handler is not asked to force a sign-out while sign-in
            // fails with its own exception.
            if (shouldNavigateToSignInpage)
            {
                _authenticationManager.AuthenticationHandler?.ForceSignOut();
            }
        }

        /// <summary>
        /// Clears toasts, the SELRANIA session, the session cache, images and banner flags. The
        /// persisted cache is left alone; see ClearPersistentCache.
        /// </summary>
        public void ClearSessionCache()
        {
            ClearServicesOfToastMessaging();
            _selraniaManager.ClearSELRANIASession();
            _sessionCache.DeleteAll();
            _imageManager.Clear();
            _bannerAlertManager?.ResetBannerAlertsDisplayFlags();
        }

        public void ClearPersistentCache()
        {
            _persistedCache.DeleteAll();
        }

        /// <summary>
        /// Each getter returns the authentication manager's current value at call time, with no
        /// caching or checks here.
        /// </summary>
        public string GetPartnerType()
        {
            return _authenticationManager.PartnerType;
        }

        public string GetBillingDivisionID()
        {
            return _authenticationManager.BillingDivisionId;
        }

        public string GetBillingID()
        {
            return _authenticationManager.BillingId;
        }

        public string GetBillingDivision()
        {
            return _authenticationManager.BillingDivision;
        }

        public string GetAgent()
        {
            return _authenticationManager.Agent;
        }

        public string GetSystem()
        {
            return _authenticationManager.System;
        }

        public string GetPrinciple()
        {
            return _authenticationManager.Principle;
        }

        public CustomerType GetCustomerType()
        {
            return _authenticationManager.CustomerType;
        }

        private void ClearServicesOfToastMessaging()
        {
            // Resolved at call time rather than held as fields. Nulling these clears the toast
            // state both services hold whenever the session cache is cleared.
            var mobilePaymentMethodService = DependencyContainer.Get<IMobilePaymentMethodService>();
            var settingsService = DependencyContainer.Get<ISettingsService>();

            mobilePaymentMethodService.ToastMessage = null;
            settingsService.PendingToastMessage = null;
            settingsService.PendingToastModel = null;
        }
    }
}
