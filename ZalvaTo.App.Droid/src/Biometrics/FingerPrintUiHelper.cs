/*
 * Drives the FingerprintManager authentication flow, shows its progress in a title, an icon and a
 * status text view, and reports the outcome to an ICallback. StartListening begins a scan with a
 * fresh cancellation signal and passes this object as the platform callback. StopListening cancels
 * the scan and marks the cancel as self-caused, so the error that follows is ignored. Help and
 * failed-attempt events show a red message that a posted action resets after 1200 ms. Success and
 * fatal errors update the views and notify the callback after a short delay, and once any error
 * has arrived, later messages are no longer reset.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Views;
using Android.Widget;
using Javax.Crypto;

namespace ZalvaTo.App.Droid.Biometrics
{
    public class FingerPrintUiHelper : FingerprintManager.AuthenticationCallback {

        /// <summary>
        /// Delay before an error message is reset, and before a fatal error is passed on to the
        /// callback.
        /// </summary>
        private const long ERROR_TIMEOUT_MILLIS = 1200;

        private const long SUCCESS_DELAY_MILLIS = 800;

        private readonly FingerprintManager _fingerprintManager;

        private readonly TextView _titleTextView;

        private readonly ImageView _icon;

        private readonly TextView _statusMessageTextView;

        private readonly ICallback _callback;

        private readonly Context _context;

        /// <summary>
        /// Set by the first OnAuthenticationError and not cleared after that. While it is true,
        /// ShowError posts _maxAttemptsFailAction instead of the reset, so the error message stays
        /// on screen.
        /// </summary>
        private bool _maxAttemptsFail = false;

        /// <summary>
        /// Kept as a single instance so that RemoveCallbacks can be given the same action that was
        /// posted and cancel a pending reset.
        /// </summary>
        private Action _resetErrorTextAction;

        private Action _maxAttemptsFailAction;

        private CancellationSignal _cancellationSignal;

        /// <summary>
        /// True only between StopListening and the next StartListening, which lets
        /// OnAuthenticationError tell a cancel requested by the app from a real error.
        /// </summary>
        private bool _selfCancelled;

        public interface ICallback
        {
            void OnFingerprintAuthenticationSuccess();

            void OnFingerprintAuthenticationError(string error);

            void OnUserSelfCanceled();
        }

        public FingerPrintUiHelper(Context context, FingerprintManager fingerprintManager, TextView titleTextView, ImageView icon, TextView statusMessageTextView, ICallback callback)
        {
            _context = context;
            _fingerprintManager = fingerprintManager;
            _titleTextView = titleTextView;
            _icon = icon;
            _statusMessageTextView = statusMessageTextView;
            _callback = callback;

            _maxAttemptsFail = false;

            _resetErrorTextAction = new Action(() => {
                _titleTextView.SetText(ZalvaTo.App.Droid.Resource.String.signup_fingerprint_cell_title);
                _statusMessageTextView.SetTextColor(_statusMessageTextView.Resources.GetColor(ZalvaTo.App.Droid.Resource.Color.color_gray3, null));
                _statusMessageTextView.SetText(ZalvaTo.App.Droid.Resource.String.signup_fingerprint_cell_connecting_subText);
                _icon.SetImageResource(ZalvaTo.App.Droid.Resource.Drawable.ic_fp_40px);
            });

            _maxAttemptsFailAction = new Action(() => { });
        }

        /// <summary>
        /// Needs both fingerprint hardware and at least one enrolled fingerprint; StartListening
        /// does nothing when either is missing.
        /// </summary>
        public bool IsFingerprintAuthAvailable()
        {
            return _fingerprintManager.IsHardwareDetected
                && _fingerprintManager.HasEnrolledFingerprints;
        }

        public void StartListening(FingerprintManager.CryptoObject cryptoObject)
        {
            if (!IsFingerprintAuthAvailable())
            {
                return;
            }
            // A new signal is created for each scan, because StopListening discards the old one
            // after cancelling it.
            _cancellationSignal = new CancellationSignal();
            _selfCancelled = false;
            _fingerprintManager.Authenticate(cryptoObject, _cancellationSignal, 0 /* flags */, this, null);
            _icon.SetImageResource(ZalvaTo.App.Droid.Resource.Drawable.ic_fp_40px);
        }

        public void StopListening()
        {
            if (_cancellationSignal != null)
            {
                // Set before Cancel so that the error the platform reports for this cancel is
                // swallowed in OnAuthenticationError.
                _selfCancelled = true;
                _cancellationSignal.Cancel();
                _cancellationSignal = null;
            }
        }

        public override void OnAuthenticationError(FingerprintState errorCode, Java.Lang.ICharSequence errString)
        {
            base.OnAuthenticationError(errorCode, errString);
            // Marks the flow as finished, so the ShowError call below posts the no-op action and
            // the failure message is not reset to the connecting text.
            _maxAttemptsFail = true;
            // A user cancel is reported even when StopListening caused it, because this check runs
            // before the _selfCancelled check.
            if (errorCode == FingerprintState.ErrorUserCanceled)
            {
                _callback?.OnUserSelfCanceled();
                return;
            }
            if (_selfCancelled)
            {
                return;
            }
            var title = _context.GetString(ZalvaTo.App.Droid.Resource.String.signup_fingerprint_error_sign_in_failed);
            var errorStr = _context.GetString(ZalvaTo.App.Droid.Resource.String.signup_fingerprint_error_sign_in_failed_message);
            ShowError(title, errorStr);
            // The callback gets the platform's own error text 1200 ms later, after the localized
            // message shown above has been on screen.
            Action showError = () => _callback?.OnFingerprintAuthenticationError(errString.ToString());
            _icon.PostDelayed(showError, ERROR_TIMEOUT_MILLIS);
        }

        public override void OnAuthenticationHelp(FingerprintState helpCode, Java.Lang.ICharSequence helpString)
        {
            base.OnAuthenticationHelp(helpCode, helpString);
            var title = _context.GetString(ZalvaTo.App.Droid.Resource.String.signup_fingerprint_error_help_hint);
            ShowError(title, helpString.ToString());
        }

        public override void OnAuthenticationFailed()
        {
            base.OnAuthenticationFailed();
            var title = _context.GetString(ZalvaTo.App.Droid.Resource.String.signup_fingerprint_error_help_hint);
            // A scan that did not match shows the connecting subtext under the hint title.
            // ShowError then resets it after 1200 ms, unless an error arrived earlier.
            ShowError(title, _icon.Resources.GetString(ZalvaTo.App.Droid.Resource.String.signup_fingerprint_cell_connecting_subText));
        }

        public override void OnAuthenticationSucceeded(FingerprintManager.AuthenticationResult result)
        {
            base.OnAuthenticationSucceeded(result);
            // Cancels any pending reset so it cannot overwrite the green success message.
            _statusMessageTextView.RemoveCallbacks(_resetErrorTextAction);
            _icon.SetImageResource(ZalvaTo.App.Droid.Resource.Drawable.ic_fp_40px);
            _statusMessageTextView.SetTextColor(_statusMessageTextView.Resources.GetColor(ZalvaTo.App.Droid.Resource.Color.color_green, null));
            _statusMessageTextView.SetText(Resource.String.signup_fingerprint_success_message);
            Action notifySuccess = () => _callback?.OnFingerprintAuthenticationSuccess();
            // The callback runs 800 ms later, so the success state is shown first.
            _icon?.PostDelayed(notifySuccess, SUCCESS_DELAY_MILLIS);
        }

        private void ShowError(string title, string error)
        {
            _titleTextView.SetText(title, TextView.BufferType.Normal);
            _icon.SetImageResource(ZalvaTo.App.Droid.Resource.Drawable.ic_info_32px);
            _statusMessageTextView.SetText(error, TextView.BufferType.Normal);
            _statusMessageTextView.SetTextColor(_statusMessageTextView.Resources.GetColor(ZalvaTo.App.Droid.Resource.Color.color_red, null));
            // Removing first means only the latest error's reset runs. For example, two errors 500
            // ms apart produce one reset, 1200 ms after the second error.
            _statusMessageTextView.RemoveCallbacks(_resetErrorTextAction);
            _statusMessageTextView.Gravity = GravityFlags.Center;
            if (!_maxAttemptsFail)
            {
                _statusMessageTextView.PostDelayed(_resetErrorTextAction, ERROR_TIMEOUT_MILLIS);
            } else {
                _statusMessageTextView.PostDelayed(_maxAttemptsFailAction, ERROR_TIMEOUT_MILLIS);
            }
        }
    }
}
