/*
 * Base class for screen view models. The constructor resolves shared managers from
 * DependencyContainer and subscribes to cache refresh events through a weak reference. Subclasses
 * load data in Start, usually through HandleLoadData: it shows progress, runs the loader, turns
 * each kind of exception into an error callback, and records rendering analytics. Reloads are
 * deferred. Cache events, TriggerCacheRefresh, SetNeedsScreenRefresh and the error page's
 * try-again set one of two flags, and Resume clears them and runs Start again. The class also has
 * helpers for navigation and search analytics, pull-to-refresh, toasts, banner alerts and the
 * dynamic app-feedback prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Events;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;
using HttpRequestException = System.Net.Http.HttpRequestException;


// ReSharper disable once CheckNamespace
namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public class ScreenViewModel : BaseViewModel, ICacheRefreshHandler
    {
        /// <summary>
        /// Log tag passed to Logger in this class.
        /// </summary>
        private readonly string TAG = typeof(ScreenViewModel).Name;
        public IDynamicConfigurationManager DynamicConfigManager { get; private set; }
        private readonly ICacheManager _cacheManager;
        private readonly EventHandler<CacheRefreshEventArgs> _cacheRefreshHandler;
        private readonly string _navigateBackAnalyticsId = AnalyticsConstants.EventNames.Navigation.Back_Deprecated;
        /// <summary>
        /// Set by a matching cache event or by RefreshCurrentScreen. Cleared by Resume just before
        /// it restarts the screen.
        /// </summary>
        private bool _needsCacheRefresh;
        /// <summary>
        /// Set through SetNeedsScreenRefresh or TryScreenRefresh, and cleared together with the
        /// cache flag in Resume.
        /// </summary>
        private bool _needsScreenRefresh;

        /// <summary>
        /// Cache types this screen depends on. With the empty default, cache events never mark the
        /// screen stale and pull-to-refresh raises no cache refresh.
        /// </summary>
        protected virtual List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>();

        /// <summary>
        /// Holds the type of the most recent cache event, matching or not. PullToRefresh overwrites
        /// it before reloading.
        /// </summary>
        public CacheRefreshType RecentCacheRefreshType;
        public readonly IBannerAlertManager BannerAlertManager;

        protected ScreenViewModel()
        {
            AuthenticationManager = DependencyContainer.Get<IAuthenticationManager>();
            AppFeedbackManager = DependencyContainer.Get<IAppFeedbackManager>();
            AccountManager = DependencyContainer.Get<IAccountManager>();
            AppVersionManager = DependencyContainer.Get<IAppVersionManager>();
            BannerAlertManager = DependencyContainer.Get<IBannerAlertManager>();
            _cacheManager = DependencyContainer.Get<ICacheManager>();
            DynamicConfigManager = DependencyContainer.Get<IDynamicConfigurationManager>();
            // The cache manager reaches this instance only through a weak reference, so a screen no
            // longer in use is collected and its finalizer removes the handler.
            var screen = new WeakReference<ScreenViewModel>(this);
            _cacheRefreshHandler = (sender, e) =>
            {
                if (screen.TryGetTarget(out var target))
                {
                    target.OnCacheRefresh(sender, e);
                }
            };
            _cacheManager.CacheRefresh += _cacheRefreshHandler;
            // The error page's try-again goes through TryScreenRefresh, which forces the next
            // Resume to run Start.
            PageLoadErrorViewModel = new PageLoadErrorViewModel(LocalDisposables, null, null, PageLoadErrorType.unableToLoad)
            {
                OnTryAgain = TryScreenRefresh,
                OnRemoveMaintenancePage = RemoveMaintenancePage
            };

            UpdateRequiredViewModel = DependencyContainer.Get<UpdateRequiredViewModel>();
        }

        ~ScreenViewModel()
        {
            _cacheManager.CacheRefresh -= _cacheRefreshHandler;
        }

        public Action OnLoading { get; set; }
        public Action OnLoadSuccess { get; set; }
        public Action<string, string, string, PageLoadErrorType> OnLoadError { get; set; }
        public Action OnRemoveMaitenancePage { get; set; }
        public Action<string, string, string, PageLoadErrorType> OnPageErrorAlert { get; set; }
        public bool IsNavigatedThroughDeepLink { get; set; }
        public Action<BannerViewModel> OnDisplayBanner { get; set; }
        public Action<BannerAlertCategoryType, PaymentMethodDTO> OnBannerCTA { get; set; }
        public Action OnHideBanner { get; set; }
        public PageLoadErrorViewModel PageLoadErrorViewModel { get; private set; }

        public UpdateRequiredViewModel UpdateRequiredViewModel { get; private set; }

        protected IAccountManager AccountManager { get; private set; }
        protected IAuthenticationManager AuthenticationManager { get; private set; }
        protected IAppFeedbackManager AppFeedbackManager { get; private set; }
        protected IAppVersionManager AppVersionManager { get; private set; }

        protected virtual bool HasOnlyPreloadedData => false;

        public virtual bool PullToRefreshEnabled => false;

        /// <summary>
        /// Supplies the abandonment flag, event id and extra values used by the back and footer
        /// navigation trackers. Unless a subclass sets it, it is (false, null, null).
        /// </summary>
        protected virtual (bool isAbandonment, string analyticsEventId, Dictionary<string, object> analyticsValues) AnayticsFeatureAbandonOnNavigatingAway { get; set; }

        /// <summary>
        /// Tracks the back event, with the extra analytics values when there are any. When the
        /// screen counts as an abandonment, it also sends the abandonment event.
        /// </summary>
        public void TrackBackNavigation()
        {
            var analyticsValues = AnayticsFeatureAbandonOnNavigatingAway.analyticsValues;

            if (analyticsValues != null)
            {
                AnalyticsManager?.Track(_navigateBackAnalyticsId, analyticsValues);
            }
            else
            {
                AnalyticsManager?.Track(_navigateBackAnalyticsId);
            }

            if (AnayticsFeatureAbandonOnNavigatingAway.isAbandonment)
            {
                TrackFeatureAbandon();
            }
        }

        public void TrackFeatureAbandon()
        {
            var analyticId = AnayticsFeatureAbandonOnNavigatingAway.analyticsEventId;
            if (!string.IsNullOrEmpty(analyticId))
            {
                AnalyticsManager?.Track(analyticId);
            }
        }

        /// <summary>
        /// The abandonment values are added into the caller's dictionary itself, so the caller sees
        /// them afterwards.
        /// </summary>
        public void TrackFooterNavigation(string footerSelectionEventCase, Dictionary<string, object> dynamicValues)
        {
            var addValues = AnayticsFeatureAbandonOnNavigatingAway.analyticsValues;
            if (addValues != null)
            {
                dynamicValues.AddRange(addValues);
            }
            AnalyticsManager?.Track(footerSelectionEventCase, dynamicValues);
        }

        /// <summary>
        /// Ignored unless the subclass enables pull-to-refresh. A failed reload is only logged at
        /// debug level, and the refresh animation is ended on every path.
        /// </summary>
        public async Task PullToRefreshEventHandler(object sender, EventArgs e)
        {

            if (PullToRefreshEnabled == true)
            {
                try
                {
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.SwipeToRefresh.SwipeToRefreshAction);

                    await PullToRefresh();
                }
                catch (Exception error)
                {
                    Logger.Debug(TAG, "Error caught in ScreenViewModel.PullRefreshEventHandler", error);
                }
                finally
                {
                    PullToRefreshHandler?.EndPullToRefreshAnimation();
                }
            }
        }

        private async Task PullToRefresh()
        {
            // Each listed type is raised on the cache manager before local disposables are cleared
            // and Start runs directly, without waiting for Resume.
            foreach (var CacheRefreshType in CacheRefreshTypes)
            {
                _cacheManager?.OnCacheRefresh(CacheRefreshType);
            }
            LocalDisposables?.Clear();
            // Set after the cache refreshes, so PullToRefresh is the recorded type when Start
            // runs.
            RecentCacheRefreshType = CacheRefreshType.PullToRefresh;
            await Start();
        }

        /// <summary>
        /// Records the screen as not yet rendered. Screens built only from preloaded data are
        /// immediately reported as rendered too.
        /// </summary>
        public virtual void TrackScreenInitialization()
        {
            var analyticsData = new Dictionary<string, object>
            {
                [AnalyticsConstants.Variables.RenderingStatus] = AnalyticsConstants.Values.RenderingStatus.NoRender
            };

            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, analyticsData);

            if (HasOnlyPreloadedData)
            {
                TrackScreenRendered();
            }
        }

        /// <summary>
        /// The rendering status is added to the caller's dictionary with Add, so a dictionary that
        /// already holds that key throws ArgumentException. A deep-linked screen also reports pass
        /// or fail for the deep link.
        /// </summary>
        public virtual void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            var rendered = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;
            if (values == null)
            {
                values = new Dictionary<string, object>();
            }

            values.Add(AnalyticsConstants.Variables.RenderingStatus, rendered);
            AnalyticsManager?.Track(InitializedAnalyticsId, values);

            if (IsNavigatedThroughDeepLink)
            {
                var analyticsData = new Dictionary<string, object>
                {
                    [AnalyticsConstants.Variables.DeepLink.Selrania.OpSuccess] = hasError ? AnalyticsConstants.Values.DeepLink.Selrania.DeepLinkPageFail : AnalyticsConstants.Values.DeepLink.Selrania.DeepLinkPagePass
                };

                AnalyticsManager?.Track(AnalyticsConstants.EventNames.DeepLink.Selrania.SelraniaDeepLinkStopAction, analyticsData);
            }
        }

        public void TrackSupportSearchStarted()
        {
            AnalyticsManager.Track(AnalyticsConstants.EventNames.SupportSearch.SearchStartAction);
        }

        public void TrackSupportSearchStopped(string searchText = "")
        {
            // Non-empty search text counts as a finished search; empty text counts as a cancel
            // without searching.
            if (searchText.IsNotNullOrEmpty())
            {
                AnalyticsManager.Track(AnalyticsConstants.EventNames.SupportSearch.SearchStopAction);
            }
            else
            {
                AnalyticsManager.Track(AnalyticsConstants.EventNames.SupportSearch.CancelWithOutSearch);
            }
        }

        /// <summary>
        /// Default does nothing; screens override it to load their data.
        /// </summary>
        public virtual Task Start()
        {
            return Task.CompletedTask;
        }

        public virtual Task Resume()
        {
            // Reloads only when a flag is set, and clears both flags first. Start is not awaited,
            // so the returned task is already complete while the reload may still be running.
            if (_needsCacheRefresh || _needsScreenRefresh)
            {
                LocalDisposables?.Clear();
                _needsCacheRefresh = false;
                _needsScreenRefresh = false;
                Start();
            }

            return Task.CompletedTask;
        }

        public virtual void NavigatingAway()
        {
        }

        /// <summary>
        /// Tells the cache manager about the change. Unless the screen is being dismissed, it also
        /// marks this screen stale and resumes it, so the screen reloads even when the type is not
        /// in CacheRefreshTypes.
        /// </summary>
        protected void TriggerCacheRefresh(CacheRefreshType type, string id = null, bool isScreenDismissed = false)
        {
            _cacheManager.OnCacheRefresh(type, id);

            if (!isScreenDismissed)
            {
                RefreshCurrentScreen();
            }
        }
        protected async Task HandleLoadData
        (
            Func<Task> onLoadData,
            Func<Dictionary<string, object>> createRenderedAnalyticsData = null,
            bool trackAnalytics = true
        )
        {
            // Rendering analytics are skipped whenever the screen has no InitializedAnalyticsId.
            trackAnalytics = trackAnalytics && !string.IsNullOrEmpty(InitializedAnalyticsId);

            try
            {
                OnLoading?.Invoke();
                ProgressHUDHandler?.ShowProgressHUD("");

                // Waits 20 ms after the loading callback and progress HUD before loading starts.
                await Task.Delay(20);

                // A null onLoadData leaves null to await, which throws NullReferenceException and
                // is reported through the general catch as a load error.
                await onLoadData?.Invoke();

                if (trackAnalytics)
                {
                    TrackScreenRendered(false, createRenderedAnalyticsData?.Invoke());
                }
                OnLoadSuccess?.Invoke();
            }
            catch (ApiClientUnauthorizedException exception)
            {
                // An unauthorized response skips the error callbacks and goes to the token-expired
                // handler after logging.
                Logger.Error(TAG, "HandleLoadData() Failed: ", exception);

                if (trackAnalytics)
                {
                    TrackScreenRendered(true);
                }

                AuthenticationManager?.AuthenticationHandler?.OnTokenExpired();
            }
            catch (ApiClientNotFoundException)
            {
                // A not-found response raises the page error alert with the info-unavailable type
                // and is not logged.
                OnPageErrorAlert?.Invoke(LocalizedStrings.LoadingErrorUnavailable_Title, LocalizedStrings.LoadingErrorUnavailable_Message, AnalyticsConstants.Variables.MaintenancePage.CurrentPageAppSection_genericAppShell, PageLoadErrorType.infoUnavailable);

                if (trackAnalytics)
                {
                    TrackScreenRendered(true);
                }
            }
            catch (WebException webException)
            {
                var errorDetails = webException.ToString();
                // The title greets the user by DisplayName when one is known, and falls back to
                // the no-internet title otherwise.
                var title = string.IsNullOrWhiteSpace(AccountManager.DisplayName) ? LocalizedStrings.Alert_GenericErrorTitle_NoInternetConnection : string.Format(LocalizedStrings.Hi, AccountManager.DisplayName);
                PageLoadErrorUtil.TrackApplicationError(webException, AnalyticsManager);
                OnLoadError?.Invoke(errorDetails, title, LocalizedStrings.Alert_GenericErrorMessage_NoInternetConnection, PageLoadErrorType.unableToLoad);

                if (trackAnalytics)
                {
                    TrackScreenRendered(true);
                }
            }
            catch (HttpRequestException httpException)
            {
                var errorDetails = httpException.ToString();
                // Handled the same way as WebException: greeting or no-internet title, error
                // tracking, then OnLoadError.
                var title = string.IsNullOrWhiteSpace(AccountManager.DisplayName) ? LocalizedStrings.Alert_GenericErrorTitle_NoInternetConnection : string.Format(LocalizedStrings.Hi, AccountManager.DisplayName);
                PageLoadErrorUtil.TrackApplicationError(httpException, AnalyticsManager);
                OnLoadError?.Invoke(errorDetails, title, LocalizedStrings.Alert_GenericErrorMessage_NoInternetConnection, PageLoadErrorType.unableToLoad);

                if (trackAnalytics)
                {
                    TrackScreenRendered(true);
                }
            }
            catch (Exception exception)
            {
                // For API client errors the details are the HTTP response message text rather than
                // the exception text.
                var errorDetails = exception is ApiClientException apiClientException ? apiClientException.HttpResponseMessage.ToString() : exception.ToString();
                Logger.Error(TAG, "HandleLoadData() Failed: ", exception);
                PageLoadErrorUtil.TrackApplicationError(exception, AnalyticsManager);
                OnLoadError?.Invoke(errorDetails, LocalizedStrings.LoadingError_Title, LocalizedStrings.LoadingError_Message, PageLoadErrorType.unableToLoad);

                if (trackAnalytics)
                {
                    TrackScreenRendered(true);
                }
            }
            finally
            {
                // The HUD is dismissed after success and after every handled failure.
                ProgressHUDHandler?.DismissProgressHUD();
            }
        }

        private void OnCacheRefresh(object sender, CacheRefreshEventArgs e)
        {
            // The screen is not reloaded here; a reload happens on the next Resume once the flag
            // is set.
            RecentCacheRefreshType = e.Type;
            // A refresh event for a type this screen uses sets the flag; other types leave an
            // earlier pending refresh in place.
            _needsCacheRefresh = _needsCacheRefresh || (CacheRefreshTypes?.Contains(e.Type) ?? false);
        }

        private void RemoveMaintenancePage()
        {
            OnRemoveMaitenancePage?.Invoke();
        }

        public void SetNeedsScreenRefresh(bool refresh)
        {
            _needsScreenRefresh = refresh;
        }

        /// <summary>
        /// The message goes into the localized toast format. The toast analytics event is sent only
        /// when the raw message is a key in the feature-toast variables map, and its value is the
        /// one looked up there.
        /// </summary>
        public void PresentGenericToast(string customAppendingMessage, ToastSeverity severity = ToastSeverity.DEFAULT)
        {
            ToastHandler?.PresentToast(string.Format(LocalizedStrings.Toast_Message, customAppendingMessage), severity);

            var dynamicValues = AnalyticsConstants.Values.Toasts.GenerateFeatureToastsDynamicVariables;
            if (dynamicValues != null && dynamicValues.Count > 0 && dynamicValues.ContainsKey(customAppendingMessage))
            {
                var dynamicVal = AnalyticsConstants.Values.Toasts.GenerateFeatureToastsDynamicVariables[customAppendingMessage];
                var analyticsVals = new Dictionary<string, object>
                {
                    [AnalyticsConstants.Variables.Common.CurrPageElemStrValue] = dynamicVal
                };
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.Toasts.ToastConfirmSwitch, analyticsVals);
            }
        }

        /// <summary>
        /// Shows the model's message and severity, and tracks its event with its values.
        /// </summary>
        public void PresentGenericToast(ToastModel toastModel)
        {
            ToastHandler?.PresentToast(toastModel.Message, toastModel.Severity);
            AnalyticsManager?.Track(toastModel.AnalyticEvent, toastModel.AnalyticValues);
        }

        /// <summary>
        /// Nothing is checked when no force-update handler is registered. Otherwise the handler
        /// receives the outdated result.
        /// </summary>
        public async Task CheckIsAppOutdated()
        {
            var forceUpdateHandler = AppVersionManager.ForceAppUpdateHandler;

            if (forceUpdateHandler != null)
            {
                var isAppOutdated = await AppVersionManager?.IsAppOutdated();
                forceUpdateHandler.OnForceUpdateRequired(isAppOutdated);
            }
        }

        /// <summary>
        /// Returns Resume's task, which completes without waiting for the restarted Start.
        /// </summary>
        private Task TryScreenRefresh()
        {
            _needsScreenRefresh = true;
            return Resume();
        }

        /// <summary>
        /// Setting the cache flag makes Resume restart the screen whatever cache types were
        /// involved.
        /// </summary>
        private void RefreshCurrentScreen()
        {
            _needsCacheRefresh = true;
            Resume();
        }

        #region Dynamic App Feedback
        private void ViewExternalAppFeedback() => AppFeedbackHandler?.NavigateToExternalAppFeedback();

        private void ViewInAppFeedback() => AppFeedbackHandler?.NavigateToInAppFeedback();
        /// <summary>
        /// The alert needs all four conditions: not force-hidden through the mock account manager,
        /// the attempt flag set, no positive review within the last year, and at most 2 reviews in
        /// that year. For example, 2 reviews qualifies and 3 does not. When AppFeedbackManager is
        /// null, the attempt flag and the review-count test both come out false, so no alert is
        /// shown.
        /// </summary>
        public async Task HandleAppFeedback(bool isDelayRequested = false)
        {
            var isDynamicFeedbackToBeDisplayed = AppFeedbackManager?.ShouldAttemptToDisplayDynamicFeedbackAlert ?? false;
            var isPositiveReviewLeftOrNonCountableWithinLastYear = AppFeedbackManager?.PositiveReviewLeftWithinLastYear() ?? true;
            var isTotalReviewsWithinLastYearLessThanMaxLimit = AppFeedbackManager?.GetTotalNumberOfReviewsLeftWithinLastYear() <= 2;

            if (!DependencyContainer.Get<IMockAccountManager>().DynamicFeedbackForceHide && isDynamicFeedbackToBeDisplayed
                && !isPositiveReviewLeftOrNonCountableWithinLastYear && isTotalReviewsWithinLastYearLessThanMaxLimit)
            {
                if (isDelayRequested)
                {
                    await Task.Delay(3500);
                }
                AlertHandler?.ShowAlert(AlertUtil.CreateDynamicAppFeedbackAlert(ViewExternalAppFeedback, ViewInAppFeedback, AppFeedbackManager, AnalyticsManager), false);
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.ShareFeedback.EnjoyingTheAppModalView);
            }

            // Cleared whether or not the alert was shown, so each time the flag is set it leads to
            // at most one attempt.
            AppFeedbackManager.ShouldAttemptToDisplayDynamicFeedbackAlert = false;

        }
        #endregion

        #region Banner Alert ViewModel

        /// <summary>
        /// Determine Banner Alert ViewModel
        /// </summary>
        /// <param name="bannerAlertOptions">bannerAlertOptions: Object with values that influence which banner alert will be presented</param>
        public void DetermineBannerAlertViewModel
        (BannerAlertOptions bannerAlertOptions, PaymentMethodDTO autoPaymentMethodDetails)
        {
            // When BannerAlertManager is null, or it yields no view model, DisplayActiveBanner
            // hides the banner instead.
            DisplayActiveBanner(BannerAlertManager?.SetupBannerAlertVM(LocalDisposables, bannerAlertOptions, autoPaymentMethodDetails));
        }

        /// <summary>
        /// Display Banner Alert based on configuration passed from individual screen
        /// </summary>
        /// <param name="bannerViewModel">BannerViewModel</param>
        public void DisplayActiveBanner(BannerViewModel bannerViewModel)
        {
            if (bannerViewModel == null)
            {
                OnDimissBannerAlert();
                return;
            }

            var analyticsValues = new Dictionary<string, object>
            {
                [AnalyticsConstants.Variables.Banner.CurrPageElemStrValue] = DetermineBannerAlert(bannerViewModel)
            };

            // Links the banner to this screen: its dismiss goes to OnHideBanner and its call to
            // action goes to OnBannerCTA through BannerCTA.
            bannerViewModel.WebHandler = WebHandler;
            bannerViewModel.OnDismissBanner = OnHideBanner;
            bannerViewModel.OnCTA = BannerCTA;
            OnDisplayBanner?.Invoke(bannerViewModel);
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Banner.GenericBannerDisplay, analyticsValues);
        }

        /// <summary>
        /// The two deprecated payment-method categories are reported under their current names;
        /// every other category is reported under its own name.
        /// </summary>
        private string DetermineBannerAlert(BannerViewModel bannerViewModel)
        {
            if (bannerViewModel.BannerAlertCategoryType == BannerAlertCategoryType.PaymentMethodExpiredDeprecated)
            {
                return BannerAlertCategoryType.PaymentMethodExpired.ToString();
            }

            else if (bannerViewModel.BannerAlertCategoryType == BannerAlertCategoryType.PaymentMethodExpiringSoonDeprecated)
            {
                return BannerAlertCategoryType.PaymentMethodExpiringSoon.ToString();
            }

            return bannerViewModel.BannerAlertCategoryType.ToString();

        }
        public void OnDimissBannerAlert()
        {
            OnHideBanner?.Invoke();
        }

        private void BannerCTA(BannerAlertCategoryType bannerAlertCategoryType, PaymentMethodDTO autoPaymentMethodDetails)
        {
            OnBannerCTA?.Invoke(bannerAlertCategoryType, autoPaymentMethodDetails);
        }

        #endregion

        public void SetIsNavigatedThroughDeepLink(bool isDeepLink)
        {
            IsNavigatedThroughDeepLink = isDeepLink;
        }

        /// <summary>
        /// Explicit interface member that forwards to the protected TriggerCacheRefresh, so outside
        /// code can request a refresh through ICacheRefreshHandler.
        /// </summary>
        void ICacheRefreshHandler.TriggerCacheRefresh(CacheRefreshType type, string id, bool isScreenDismissed)
        {
            TriggerCacheRefresh(type, id, isScreenDismissed);
        }
    }
}
