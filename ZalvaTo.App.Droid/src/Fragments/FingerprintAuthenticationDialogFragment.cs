/*
 * Shows a fingerprint sign-in dialog and passes the outcome to the IBiometricPromptCallBack given
 * at construction. OnCreateView inflates the layout and sizes it to the window. It then builds a
 * FingerPrintUiHelper from the title and subtitle views, with this fragment as that helper's
 * callback. OnResume starts the helper listening and OnPause stops it. Callers set the stage and
 * crypto object before the dialog resumes, because OnResume reads both. The helper reports back
 * through the ICallback methods, which forward results to the stored callback and close the dialog
 * as needed.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Biometrics;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;
using static Android.Hardware.Fingerprints.FingerprintManager;
using FingerprintManager = Android.Hardware.Fingerprints.FingerprintManager;


namespace ZalvaTo.App.Droid.Fragments
{
    public class FingerprintAuthenticationDialogFragment : DialogFragment,
        FingerPrintUiHelper.ICallback,
        View.IOnClickListener
    {
        private Button _cancelButton;
        /// <summary>
        /// Starts as FINGERPRINT, the enum's first value, so listening begins on resume even if
        /// SetStage is never called.
        /// </summary>
        private Stage _stage;
        private CryptoObject _cryptoObject;
        private FingerPrintUiHelper _fingerprintUiHelper;
        private IBiometricPromptCallBack _biometricPromptCallBack;

        const string Context_FingerPrint_Service = Context.FingerprintService;

        public FingerprintAuthenticationDialogFragment(IBiometricPromptCallBack biometricPromptCallBack)
        {
            _biometricPromptCallBack = biometricPromptCallBack;
        }

        public enum Stage
        {
            FINGERPRINT,
            NEW_FINGERPRINT_ENROLLED,
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this fragment instance, with its callback, stage and crypto object, across
            // configuration changes such as rotation instead of recreating it.
            RetainInstance = true;
            SetStyle(Android.App.DialogFragmentStyle.Normal, Resource.Style.AppTheme);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog?.SetTitle(Resource.String.sign_in);

            View view = inflater.Inflate(Resource.Layout.fingerPrint, container, false);
            _cancelButton = (Button)view.FindViewById(Resource.Id.CancelButton);
            _cancelButton.SetOnClickListener(this);


            var viewFingerprint = view.FindViewById(Resource.Id.RootLayout);
            Rect r = new Rect();
            // The width is set only while a live activity is attached; otherwise the layout keeps
            // the minimum width it already has.
            if (Activity != null && !Activity.IsFinishing)
            {
                var window = Activity?.Window;
                window?.DecorView.GetWindowVisibleDisplayFrame(r);
                // The minimum width is 90% of the visible window frame, for example 972 px on a
                // 1080 px wide frame.
                viewFingerprint.SetMinimumWidth((int)(r.Width() * 0.9f));
            }

            FingerprintManager fingerprintManager = (FingerprintManager)Android.App.Application.Context.GetSystemService(Context_FingerPrint_Service);
            Title2TextView titleText = (Title2TextView)view.FindViewById(Resource.Id.TitleText);
            ImageView titleIcon = (ImageView)view.FindViewById(Resource.Id.TitleIcon);
            BodyTextView subText = (BodyTextView)view.FindViewById(Resource.Id.SubText);
            subText.UpdateColorType(TextColorType.AlternativeColor);
            _fingerprintUiHelper = new FingerPrintUiHelper(Context, fingerprintManager, titleText, titleIcon, subText, this);
            UpdateStage();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (_stage == Stage.FINGERPRINT)
            {
                // Hands over the crypto object set through SetCryptoObject, which is null if that
                // method was never called.
                _fingerprintUiHelper?.StartListening(_cryptoObject);
            }
        }

        public void SetStage(Stage stage)
        {
            _stage = stage;
        }

        public override void OnPause()
        {
            base.OnPause();
            // Stops listening whenever the dialog leaves the foreground; OnResume starts it again
            // on return.
            _fingerprintUiHelper?.StopListening();
        }

        public void SetCryptoObject(CryptoObject cryptoObject)
        {
            _cryptoObject = cryptoObject;
        }

        private void UpdateStage()
        {
            switch (_stage)
            {
                case Stage.FINGERPRINT:
                    break;
                case Stage.NEW_FINGERPRINT_ENROLLED:
                    break;
            }
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.CancelButton)
            {
                // Cancelling closes the dialog without notifying the biometric callback.
                Dialog?.Dismiss();
            }
        }

        public void OnFingerprintAuthenticationSuccess()
        {
            _biometricPromptCallBack?.DeviceOwnerAuthenticationSuccess();
            Dialog?.Dismiss();
        }


        public void OnFingerprintAuthenticationError(string error)
        {
            // Only success dismisses the dialog; an error is passed on and the dialog stays open.
            _biometricPromptCallBack?.DeviceOwnerAuthenticationError(error);
        }

        public void OnUserSelfCanceled()
        {
            Dialog?.Dismiss();
        }
    }
}
