/*
 * Extension methods on Activity that show dialogs, run slide transitions and hide the soft
 * keyboard. The three DisplayAlert overloads and DisplayAlternateAlert follow one pattern. Each
 * creates an AlertDialog and wraps an options object in a custom view whose OnDismiss closes that
 * dialog. Each registers the view as the dismiss listener, makes the dialog non-cancelable, sets
 * the view as content and shows it. Dark-mode backgrounds are set on the dialog window after Show.
 * The application manager is looked up from the dependency container on each call, while the
 * analytics manager is resolved once when the class is first used.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using AlertView = ZalvaTo.App.Droid.Views.AlertView;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class ActivityExtensions
    {
        /// <summary>
        /// Theme resource id handed to AlertDialog.Builder whenever a full-screen alert is
        /// requested; the no-mobile-service alert uses it unconditionally.
        /// </summary>
        private const int FullScreenDialogTheme = 16974401;

        /// <summary>
        /// Resolved once during static initialization, so it reflects what the container holds at
        /// that moment; the error path calls it null-conditionally, so a null result just skips
        /// tracking.
        /// </summary>
        private static readonly IAnalyticsManager AnalyticsManager =
            DependencyContainer.Get<IAnalyticsManager>();
        
        /// <summary>
        /// Unlike the other overloads, any exception raised while building or showing this alert is
        /// caught and reported as an application-error analytics event instead of reaching the
        /// caller.
        /// </summary>
        public static void DisplayAlert(this Activity activity, Lib.Core.Models.AlertOptions alertOptions)
        {
            try
            {
                // IsFullScreen selects the builder with the full-screen theme; otherwise the
                // activity's default dialog theme applies.
                var alert = alertOptions.IsFullScreen
                    ? new AlertDialog.Builder(activity, FullScreenDialogTheme).Create()
                    : new AlertDialog.Builder(activity).Create();
                // The view gets alert.Dismiss as OnDismiss so it can close the dialog that hosts
                // it.
                var alertView = new AlertView(activity)
                {
                    AlertOptions = alertOptions,
                    OnDismiss = alert.Dismiss
                };
                // The view is also the dismiss listener, so it is told when the dialog closes by
                // any route.
                alert.SetOnDismissListener(alertView);
                // Back presses and outside touches no longer close the dialog, so closing depends
                // on a Dismiss call such as the view's OnDismiss.
                alert.SetCancelable(false);
                alert.SetView(alertView);
                alert.Show();
                
                // if we are displaying in dark mode use the dark background
                var applicationManager = DependencyContainer.Get<IApplicationManager>();
                // The dark background is applied only to full-screen alerts; a missing application
                // manager leaves the default background.
                if (applicationManager != null && applicationManager.IsDarkModeTurnedOn &&
                    alertOptions.IsFullScreen)
                {
                    var drawable = new ColorDrawable(Color.ParseColor("#001019"));
                    alert.Window.SetBackgroundDrawable(drawable);
                }
            }
            catch (Exception e)
            {
                // Caps the message for the analytics payload: a formatted string longer than 1000
                // characters is cut to its first 999, so 1500 characters become 999, while exactly
                // 1000 stays whole.
                var exceptionMessage = $"AlertView Exception Message: {e?.Message}".Length > 1000 ? $"AlertView Exception Message: {e?.Message}".Substring(0, 999) : $"AlertView Exception Message: {e?.Message}";
                var exceptionType = $"AlertView Exception Type: {e.GetType().Name}";
                var trackingDict = new Dictionary<string, object>()
                {
                    { AnalyticsConstants.Variables.Common.AppErrorMessage , exceptionMessage},
                    { AnalyticsConstants.Variables.Common.AppClientErrorCode , exceptionType}
                };
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ApplicationError, 
                    trackingDict);
            }
        }
        
        /// <summary>
        /// Same flow as the AlertView overload but with an AlternateAlertView, no dark-mode
        /// background and no exception handling, so failures propagate to the caller.
        /// </summary>
        public static void DisplayAlternateAlert(this Activity activity, Lib.Core.Models.AlertOptions alertOptions)
        {
            var alert = alertOptions.IsFullScreen
                ? new AlertDialog.Builder(activity, FullScreenDialogTheme).Create()
                : new AlertDialog.Builder(activity).Create();

            var alertView = new AlternateAlertView(activity)
            {
                AlertOptions = alertOptions,
                OnDismiss = alert.Dismiss
            };
            alert.SetOnDismissListener(alertView);
            alert.SetCancelable(false);
            alert.SetView(alertView);
            alert.Show();
        }

        /// <summary>
        /// Payment-processing alerts always use the default dialog theme; there is no full-screen
        /// option or dark background here.
        /// </summary>
        public static void DisplayAlert(this Activity activity, Lib.Core.Models.PaymentProcessingAlertOptions alertOptions)
        {
            var alert = new AlertDialog.Builder(activity).Create();

            var alertView = new PaymentProcessingAlertView(activity)
            {
                AlertOptions =  alertOptions,
                OnDismiss = alert.Dismiss
            };
            alert.SetOnDismissListener(alertView);
            alert.SetCancelable(false);
            alert.SetView(alertView);
            alert.Show();
        }
        
        /// <summary>
        /// Uses the stock dialog title, message and buttons instead of a custom view, styled by
        /// AlertDialogStyle.
        /// </summary>
        public static void DisplayNativeAlert(this Activity activity, Lib.Core.Models.AlertOptions options)
        {
            var alert = new AlertDialog.Builder(activity, Resource.Style.AlertDialogStyle).Create();
            alert.SetTitle(options.Title);
            alert.SetMessage(options.Message);
            // The positive button is added every time; its callback is optional and skipped when
            // null.
            alert.SetButton((int)DialogButtonType.Positive, options.PrimaryButtonCallToActionText,
                (sender, e) =>
                {
                    options.OnPrimaryButtonCallToAction?.Invoke();
                });
            // The negative button is added only when secondary text is present, so null or empty
            // text gives a one-button dialog.
            if (!string.IsNullOrEmpty(options.SecondaryButtonCallToActionText))
            {
                alert.SetButton((int)DialogButtonType.Negative, options.SecondaryButtonCallToActionText,
                    (sender, e) =>
                    {
                        options.OnSecondaryButtonCallToAction?.Invoke();
                    });
            }

            alert.SetCancelable(false);
            alert.Show();
            
            // if darkmode is turned on we need to make sure we are displaying
            // the correct background color
            var applicationManager = DependencyContainer.Get<IApplicationManager>();
            // Unlike DisplayAlert, the dark background here does not depend on full-screen mode.
            if (applicationManager != null && applicationManager.IsDarkModeTurnedOn)
            {
                var drawable = new ColorDrawable(Color.ParseColor("#002133"));
                alert.Window.SetBackgroundDrawable(drawable);
            }

            // Button colors are set after Show, because AlertDialog creates its buttons when the
            // dialog is shown.
            alert.GetButton((int)DialogButtonType.Positive).SetTextColor(
                ColorUtil.GetColor(activity, Resource.Color.colorPrimaryBlue));
            
            alert.GetButton((int)DialogButtonType.Negative).SetTextColor(
                ColorUtil.GetColor(activity, Resource.Color.colorPrimaryBlue));
            
            alert.GetButton((int)DialogButtonType.Neutral).SetTextColor(
                ColorUtil.GetColor(activity, Resource.Color.colorPrimaryBlue));
        }

        /// <summary>
        /// Always full-screen, with the dark background whenever dark mode is on.
        /// </summary>
        public static void DisplayAlert(this Activity activity, Lib.Core.Models.NoMobileServiceAlertOptions noMobileServiceAlertOptions)
        {
            var alert = new AlertDialog.Builder(activity, FullScreenDialogTheme).Create();

            var alertView = new NoMobileServiceAlertView(activity)
            {
                NoMobileServiceAlertOptions = noMobileServiceAlertOptions,
                OnDismiss = alert.Dismiss
            };
            alert.SetOnDismissListener(alertView);
            alert.SetCancelable(false);
            alert.SetView(alertView);
            alert.Show();
            
            // if darkmode is turned on we need to make sure we are displaying
            // the correct background color
            var applicationManager = DependencyContainer.Get<IApplicationManager>();
            if (applicationManager != null && applicationManager.IsDarkModeTurnedOn)
            {
                var drawable = new ColorDrawable(Color.ParseColor("#001019"));
                alert.Window.SetBackgroundDrawable(drawable);
            }
        }

        /// <summary>
        /// The transition override follows StartActivity directly so it applies to this launch,
        /// using right_in for the new screen and left_out for the current one.
        /// </summary>
        public static void StartActivityWithSlideAnimation(this Activity activity, Intent intent)
        {
            activity.StartActivity(intent);
            activity.OverridePendingTransition(Resource.Animation.right_in, Resource.Animation.left_out);
        }

        /// <summary>
        /// Called right after Finish so the left_in and right_out pair applies to this closing.
        /// </summary>
        public static void FinishWithSlideAnimation(this Activity activity)
        {
            activity.Finish();
            activity.OverridePendingTransition(Resource.Animation.left_in, Resource.Animation.right_out);
        }

        /// <summary>
        /// Does nothing when no view has focus, since the window token comes from the focused view.
        /// </summary>
        public static void DismissKeyboard(this Activity activity)
        {
            if (activity.CurrentFocus != null)
            {
                InputMethodManager inputManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken, HideSoftInputFlags.None);
            }
        }
    }
}
