/*
 * The shared base for view models. It builds on ReactiveUI change notification and resolves
 * analytics, configuration and presenter services from DependencyContainer at construction. UI
 * handlers (alerts, HUD, toasts and others) are settable properties, and every call through them
 * is null-conditional, so a missing handler skips its UI. HandleUserInitializedAsyncTask wraps a
 * user-started task: it shows the HUD, logs failures, and either rethrows them or shows an error
 * modal through HandleEx.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Presenter.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public class BaseViewModel : ReactiveObject, IViewModel
    {
        /// <summary>
        /// Holds subscriptions owned by this view model so they can be disposed together.
        /// </summary>
        public CompositeDisposable LocalDisposables = new CompositeDisposable();

        public int FRPSortOrder { get; set; }

        private readonly string TAG = typeof(BaseViewModel).Name;

        private string _screenTitle;
        public string ScreenTitle
        {
            get { return _screenTitle; }
            set { SetProperty(ref _screenTitle, value); }
        }

        public ViewModelStatus Status { get; set; }

        public IActionSheetHandler ActionSheetHandler { get; set; }
        public IAlertHandler AlertHandler { get; set; }
        public IAppFeedbackHandler AppFeedbackHandler { get; set; }
        public ICacheRefreshHandler CacheRefreshHandler { get; set; }
        public IChatHandler ChatHandler { get; set; }
        public IClipboardHandler ClipboardHandler { get; set; }
        public IDialerHandler DialerHandler { get; set; }
        public IExpandedHandler ExpandedHandler { get; set; }

        public IKeyboardHandler KeyboardHandler { get; set; }
        protected IAnalyticsManager AnalyticsManager { get; private set; }
        protected IConfigurationManager ConfigManager { get; private set; }
        protected IDynamicConfigurationManager DynamicConfigManager { get; private set; }
        public IProductExpandedHandler ProductExpandableHandler { get; set; }
        public IProgressHUDHandler ProgressHUDHandler { get; set; }
        public IPullToRefreshHandler PullToRefreshHandler { get; set; }
        public IScrollHandler ScrollHandler { get; set; }
        public IToastHandler ToastHandler { get; set; }
        public IWebHandler WebHandler { get; set; }
        public IPresenter Presenter { get; set; }
        public CompositeDisposable InheritedParentDisposables { get; set; }

        /// <summary>
        /// These lookups run in every subclass constructor, so the container must be set up before
        /// any view model is created.
        /// </summary>
        protected BaseViewModel()
        {
            AnalyticsManager = DependencyContainer.Get<IAnalyticsManager>();
            DynamicConfigManager = DependencyContainer.Get<IDynamicConfigurationManager>();
            ConfigManager = DependencyContainer.Get<IConfigurationManager>();
            Presenter = DependencyContainer.Get<IPresenter>();
        }

        protected virtual string InitializedAnalyticsId { get { return null; } }


        /// <summary>
        /// Sends two events with the same name: first with a NoRender status, then with Complete.
        /// For alert types other than Generic and Redirect, the event name stays string.Empty.
        /// </summary>
        public void TrackModalErrorScreenPageView(AlertType alertType)
        {
            string eventCase = string.Empty;

            switch (alertType)
            {
                case AlertType.Generic:
                    eventCase = AnalyticsConstants.EventNames.Error.ErrorGeneric.PageView;
                    break;
                case AlertType.Redirect:
                    eventCase = AnalyticsConstants.EventNames.Error.Error401.PageView;
                    break;
            }

            var trackingDictionary = new Dictionary<string, object>
	        {
	            {AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender}
	        };
            AnalyticsManager?.Track(eventCase, trackingDictionary);

            trackingDictionary = new Dictionary<string, object>
	        {
	            {AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.Complete}
	        };
            AnalyticsManager?.Track(eventCase, trackingDictionary);
        }

        public void TrackPageLoadErrorScreenPageView(string currPageAppSection, PageLoadErrorType pageLoadErrorType)
        {
            PageLoadErrorUtil.TrackPageLoadErrorPageView(currPageAppSection, pageLoadErrorType, AnalyticsManager);
        }


        /// <summary>
        /// RaiseAndSetIfChanged assigns and raises only when the value differs. CallerMemberName
        /// fills in the calling property's name.
        /// </summary>
        protected void SetProperty<T>(ref T backingField, T value, [CallerMemberName] string propertyName = null)
        {
            this.RaiseAndSetIfChanged(ref backingField, value, propertyName);
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Uses the Presenter resolved in the constructor unless it was replaced through the public
        /// setter.
        /// </summary>
        public void Complete()
        {
            Presenter.CompleteViewModel(this);
        }

        /// <summary>
        /// Shows the alert first, then tracks the display event. The variables go into the tracking
        /// call only when given.
        /// </summary>
        protected void DisplayAlert(string modalDisplayEventCase, AlertOptions alertOptions,
            Dictionary<string, object> dynamicVariables = null, bool invokeOnMainThread = false)
        {
            AlertHandler?.ShowAlert(alertOptions, invokeOnMainThread);

            if (dynamicVariables == null)
            {
                AnalyticsManager?.Track(modalDisplayEventCase);
            }
            else
            {
                AnalyticsManager?.Track(modalDisplayEventCase, dynamicVariables);
            }
        }

        /// <summary>
        /// Shows the HUD with progressMessage and awaits the task. The first matching catch clause
        /// handles a failure. Each flag controls whether its exception type is rethrown from
        /// HandleEx or turned into an error modal. Unauthorized failures always go to token expiry
        /// and are never rethrown. When a failure is swallowed, the method returns default(T): null
        /// for reference types, 0 for int. Callers therefore cannot tell a failure apart from a
        /// genuine default result.
        /// </summary>
        protected async Task<T> HandleUserInitializedAsyncTask<T>(Task<T> task, string progressMessage = "",
            ErrorModalAlertOptions errorModalAlertOptions = null, bool invokeErrorModalOnMainThread = false,
            bool throwLocalEx = false, bool throwApiClAuthEx = false, bool throwApiClLockedEx = false,
            bool throwApiBadReqEx = false, bool throwApiClEx = false)
        {
            try
            {
                ProgressHUDHandler?.ShowProgressHUD(progressMessage);

                return await task;
            }
            catch (ApiClientUnauthorizedException e)
            {
                Logger.Error(TAG, "HandleUserIntializedAsyncTask() Failed Auth: ", e);
                DependencyContainer.Get<IAuthenticationManager>()?.AuthenticationHandler?.OnTokenExpired();
            }
            catch (LocalException e)
            {
                Logger.Error(TAG, "HandleUserIntializedAsyncTask() Failed LocalException: ", e);
                HandleEx(e, throwLocalEx, errorModalAlertOptions, invokeErrorModalOnMainThread);
            }
            catch (ApiClientAuthenticationException e)
            {
                Logger.Error(TAG, "HandleUserIntializedAsyncTask() Failed Client Authentication: ", e);
                HandleEx(e, throwApiClAuthEx, errorModalAlertOptions, invokeErrorModalOnMainThread);
            }
            catch (ApiClientLockedException e)
            {
                Logger.Error(TAG, "HandleUserIntializedAsyncTask() Failed Bad Request: ", e);
                HandleEx(e, throwApiClLockedEx, errorModalAlertOptions, invokeErrorModalOnMainThread);
            }
            catch (ApiBadRequestException e)
            {
                Logger.Error(TAG, "HandleUserIntializedAsyncTask() Failed Bad Request: ", e);
                HandleEx(e, throwApiBadReqEx, errorModalAlertOptions, invokeErrorModalOnMainThread);
            }
            catch (ApiClientException e)
            {
                Logger.Error(TAG, "HandleUserIntializedAsyncTask() Failed: ", e);
                HandleEx(e, throwApiClEx, errorModalAlertOptions, invokeErrorModalOnMainThread);
            }
            catch (Exception e)
            {
                var message = (e is ApiClientException e1) 
                    ? e1.HttpResponseMessage.ToString() 
                    : e.ToString();
                
                Logger.Error(TAG, "HandleUserIntializedAsyncTask() Failed: ", message);
                // The general catch never rethrows; it always shows the error modal.
                HandleEx(e, false, errorModalAlertOptions, invokeErrorModalOnMainThread);
            }
            finally
            {
                // The HUD is dismissed even when HandleEx throws out of a catch clause.
                ProgressHUDHandler?.DismissProgressHUD();
            }

            return default(T);
        }

        /// <summary>
        /// When throwEx is set, the exception leaves the caller's catch clause at this point,
        /// before any alert. Otherwise, null options are replaced with a default
        /// ErrorModalAlertOptions, and its alert, event name and variables go to
        /// AlertHandler.DisplayAlert together with the analytics manager.
        /// </summary>
        private void HandleEx(Exception exception, bool throwEx, ErrorModalAlertOptions errorModalAlertOptions, bool invokeErrorModalOnMainThread)
        {
            if (throwEx)
            {
                throw exception;
            }

            if (errorModalAlertOptions == null)
            {
                errorModalAlertOptions = new ErrorModalAlertOptions();
            }

            var alertOptions = errorModalAlertOptions.AlertOptions;
            var modalDisplayEventCase = errorModalAlertOptions.ModalDisplayEventCase;
            var modalDisplayDynamicVariables = errorModalAlertOptions.ModalDisplayDynamicVariables;
            AlertHandler?.DisplayAlert(AnalyticsManager, modalDisplayEventCase, alertOptions, modalDisplayDynamicVariables, invokeErrorModalOnMainThread);
        }
    }
}
