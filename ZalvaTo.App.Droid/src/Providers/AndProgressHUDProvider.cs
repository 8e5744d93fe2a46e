/*
 * Shows and hides a modal loading overlay with AndHUD and tells accessibility users that work is
 * in progress. ShowAsync opens the overlay once and cancels any earlier announcement. It then
 * waits half a second, announces In_Progress if the overlay is still up, and starts a timer for
 * one more announcement. Dismiss cancels that token and timer, clears the shown flag, hides the
 * overlay and runs the completion callback. Failures in Dismiss go to analytics instead of
 * propagating.
 */
using AndroidHUD;
using ZalvaTo.App.Droid.Providers.Interfaces;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Timer = System.Timers.Timer;

namespace ZalvaTo.App.Droid.Providers
{
    public class AndProgressHUDProvider : IProgressHUDProvider
    {
        private const int AnnouncementInitialWaitTime = 500;
        /// <summary>
        /// Timer interval in milliseconds; together with the 500 ms delay, the follow-up
        /// announcement comes about 5.5 s after ShowAsync unless the overlay is dismissed first.
        /// </summary>
        private const int AnnouncementTotalWaitTime = 5000;

        private readonly string TAG = nameof(AndProgressHUDProvider);
        private readonly IAnalyticsManager AnalyticsManager = DependencyContainer.Get<IAnalyticsManager>();

        private Timer _accessibilityAnnouncementTimer;
        private CancellationTokenSource _tokenSource;

        /// <summary>
        /// Guards against stacking overlays: ShowAsync does nothing while this is true.
        /// </summary>
        public bool IsCurrentlyPresented { get; set; } = false;

        public async Task ShowAsync(Android.App.Activity activity, string loadingMessage = "")
        {
            // A second ShowAsync while the overlay is shown returns at once, leaving the message
            // and timer as they are.
            if (!IsCurrentlyPresented)
            {
                IsCurrentlyPresented = true;

                AndHUD.Shared.Show(activity, loadingMessage, -1, MaskType.Black);

                // Stop previous timer
                _tokenSource?.Cancel();
                _accessibilityAnnouncementTimer?.Stop();

                // Start new timer that will be canceled as soon as loading spinner goes away
                _tokenSource = new CancellationTokenSource();
                var token = _tokenSource.Token;
                // Awaiting the background task means ShowAsync completes only after the initial
                // delay and timer start, or after a cancellation, which AnnounceInProgress
                // catches.
                await Task.Run(async () =>
                {
                    await AnnounceInProgress(activity, token);
                });
            }
        }

        public void Dismiss(Android.App.Activity activity, Action completionAction)
        {
            try
            {
                // Calling Dismiss when nothing is shown still hides AndHUD and invokes the
                // callback; only the cancellation is skipped.
                if (IsCurrentlyPresented)
                {
                    // Only cancel on dismiss if previously displayed
                    _tokenSource?.Cancel();
                    _accessibilityAnnouncementTimer?.Stop();
                }

                IsCurrentlyPresented = false;

                AndHUD.Shared.Dismiss();
                completionAction?.Invoke();
            }
            catch (Exception e)
            {
                var expectedErrorMessageLength = ($"AlertView Exception Message: {e?.Message}").Length;
                // Caps the logged message: text of up to 1000 characters is kept whole, and longer
                // text is cut to its first 999, so 1200 characters become 999.
                var logErrorMessage = expectedErrorMessageLength <= 1000
                    ? $"AlertView Exception Message: {e?.Message}"
                    : $"AlertView Exception Message: {e?.Message}".Substring(0, 999);
                var logClientErrorCode = $"AndProgressHUDProvider Exception Type: {e.GetType().Name}";
                var logEvent = new Dictionary<string, object>
                {
                       { AnalyticsConstants.Variables.Common.AppErrorMessage, logErrorMessage },
                       { AnalyticsConstants.Variables.Common.AppClientErrorCode, logClientErrorCode }
                };
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ApplicationError, logEvent);
            }
        }

        private async Task AnnounceInProgress(Android.Content.Context context, CancellationToken token)
        {
            try
            {
                // Wait to provide announcement to allow previous announcement to complete
                await Task.Delay(AnnouncementInitialWaitTime, token);

                // Dismissing the overlay cancels the token, so this runs while it is still shown.
                if (IsCurrentlyPresented)
                {
                    AccessibilityUtil.Announce(context, LocalizedStrings.In_Progress);
                }

                _accessibilityAnnouncementTimer = new Timer(AnnouncementTotalWaitTime)
                {
                    AutoReset = true,
                };
                // The handler captures the activity passed to ShowAsync, so that activity stays
                // referenced while the timer lives.
                _accessibilityAnnouncementTimer.Elapsed += (sender, e) =>
                {
                    AccessibilityAnnouncementTimerElapsed(context);
                };
                _accessibilityAnnouncementTimer.Start();
            }
            catch (TaskCanceledException ce)
            {
                Logger.Info(TAG, $"{nameof(AnnounceInProgress)}() Failed: ", ce);
            }
            catch (Exception e)
            {
                Logger.Error(TAG, $"{nameof(AnnounceInProgress)}() Failed: ", e);
            }
        }

        private void AccessibilityAnnouncementTimerElapsed(Android.Content.Context context)
        {
            // Announce even if spinner does not show for accessibility preference
            AccessibilityUtil.Announce(context, LocalizedStrings.In_Progress);
            // AutoReset is true, but stopping here after the first tick gives one follow-up
            // announcement per timer.
            _accessibilityAnnouncementTimer.Stop();
        }
    }
}
