/*
 * Drives an error page for three kinds of load failure. The constructor picks the title, message,
 * image and analytics page-view id from the error type and any title or message overrides, and
 * exposes a retry command that awaits a delegate set by the caller. A link press shows an
 * external-web alert for the link found in the message text and tracks each step. Repeated taps on
 * a debug trigger swap the message for the stored exception text.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Models;
using System;
using ZalvaTo.Lib.Core.Utils;
using AnalyticsConstants = ZalvaTo.Lib.Core.Resources.AnalyticsConstants;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PageLoadErrorViewModel : BaseViewModel
    {
        /// <summary>
        /// Counts debug-trigger taps since the last reveal and is reset to zero after each reveal.
        /// </summary>
        private int _debugClickEventIterations;
        private string _titleText;
        private string _messageText;

        /// <summary>
        /// Expression-bodied, so it maps whatever PageLoadErrorType holds when it is read.
        /// </summary>
        protected override string InitializedAnalyticsId => DeterminePageView(PageLoadErrorType);

        public PageLoadErrorViewModel(CompositeDisposable parentDisposables, string title = null, string message = null, PageLoadErrorType pageLoadErrorType = PageLoadErrorType.unableToLoad)
        {
            InheritedParentDisposables = parentDisposables;
            PageLoadErrorType = pageLoadErrorType;
            // Both maintenance and info-unavailable pages count as under maintenance, which
            // selects the blank-phone image instead of the generic alert.
            IsUnderMaintenance = pageLoadErrorType == PageLoadErrorType.maintenancePage
                || pageLoadErrorType == PageLoadErrorType.infoUnavailable;
            TitleText = title ?? LocalizedStrings.LoadingError_Title;
            MessageText = message ?? LocalizedStrings.LoadingError_Message;
            // HasUrl is computed only here, so setting MessageText later, as debug mode does, does
            // not update it.
            HasUrl = MessageText.ExtractWebLink().Length > 0;
            TryAgainText = LocalizedStrings.LoadingError_TryAgain;
            ImageName = IsUnderMaintenance ? "blank_phone_temp" : "generic_alert";
            TryAgainCommand = ReactiveCommand.CreateFromTask(TryAgain);
        }

        public string TryAgainText { get; set; }

        public string ImageName { get; set; }

        public string ExceptionString { get; set; }

        public bool HasUrl { get; set; }

        public bool IsUnderMaintenance { get; private set; }

        public Action OnRemoveMaintenancePage { get; set; }

        public Action<string> OnDebugModeTurnedOn { get; set; }

        public PageLoadErrorType PageLoadErrorType { get; set; }

        public Func<Task> OnTryAgain { get; set; }

        public ReactiveCommand<Unit, Unit> TryAgainCommand { get; set; }
        public string TitleText 
        {
            get => _titleText;
            set => this.SetProperty(ref _titleText, value);
        }

        public string MessageText 
        {
            get => _messageText;
            set => this.SetProperty(ref _messageText, value);
        }

        private async Task TryAgain()
        {
            // With no OnTryAgain set, the command simply completes and the retry button does
            // nothing.
            if (OnTryAgain != null)
            {
                await OnTryAgain();
            }
       }

        public void OnLinkPressed()
        {
            var cancelAction = new Action(() =>
            {
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.PageLoadError.MaintainencePage.LeaveMelleRiaileToMaintenanceCancel, null);
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, null);
            });

            var confirmAction = new Action(() =>
            {
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.PageLoadError.MaintainencePage.LeaveMelleRiaileToMaintenanceLetsGo, null);
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, null);
            });

            // Events run in this order: link action, then the modal is shown, then the modal-shown
            // event. The confirm and cancel events fire later from the alert's actions.
            AnalyticsManager.Track(AnalyticsConstants.EventNames.PageLoadError.MaintainencePage.MaintenanceLinkAction, null);
            var alertOptions = AlertUtil.CreateExternalWebOptions(WebHandler, MessageText.ExtractWebLink(), null, null, confirmAction, cancelAction);
            AlertHandler?.ShowAlert(alertOptions);
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.PageLoadError.MaintainencePage.LeaveMelleRiaileToMaintenaneceModal, null);
        }

        public void TurnOnDebugMode()
        {
            // The test is strictly greater than 10. Starting from zero, calls one through eleven
            // only count up to 11, and the twelfth call reveals ExceptionString and resets the
            // count, so every twelfth tap triggers it.
            if (_debugClickEventIterations > 10)
            {
                MessageText = ExceptionString;
                OnDebugModeTurnedOn?.Invoke(MessageText);
                _debugClickEventIterations = 0;
            }
            else
            {
                _debugClickEventIterations++;
            }
        }

        private string DeterminePageView(PageLoadErrorType pageLoadErrorType)
        {
            switch (pageLoadErrorType)
            {
                case PageLoadErrorType.maintenancePage:
                    return AnalyticsConstants.EventNames.PageLoadError.MaintainencePage.PageView;
                case PageLoadErrorType.infoUnavailable:
                    return AnalyticsConstants.EventNames.PageLoadError.InfoUnAvailablePage.PageView;
                // unableToLoad and any other value fall through to the unable-to-load page view.
                default:
                    return AnalyticsConstants.EventNames.PageLoadError.UnableToLoadPage.PageView;
            }
        }
    }
}
