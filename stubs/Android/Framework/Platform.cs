// Stand-in for Mono.Android's Android.Webkit (JavaScript run by Jint), Android.Hardware.Biometrics/Fingerprints, Android.Security.Keystore, Android.Telephony and Android.Icu.Text.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Jint;
using Jint.Native;

namespace Android.Webkit
{
    public interface IValueCallback { void OnReceiveValue(Java.Lang.Object value); }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebChromeClient : Java.Lang.Object
    {
    }

    /// <summary>A web view without a page renderer: its JavaScript runs in a Jint engine of its own, with window as the global object.</summary>
    public class WebView : ViewGroup
    {
        Engine _engine;
        WebViewClient _client;
        readonly Dictionary<string, Java.Lang.Object> _interfaces = new Dictionary<string, Java.Lang.Object>();

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public string Title { get; private set; }
        Engine Engine => _engine ??= NewEngine();

        Engine NewEngine()
        {
            var engine = new Engine(o => o.LimitRecursion(512).TimeoutInterval(TimeSpan.FromSeconds(30)));
            engine.Execute("var window = this, self = this; var navigator = { userAgent: 'Mozilla/5.0 (Linux; Android 13)' };");
            return engine;
        }

        /// <summary>A page load starts a new JavaScript context, with the interfaces added so far (as on Android).</summary>
        void NewPage()
        {
            _engine = NewEngine();
            foreach (var i in _interfaces) _engine.SetValue(i.Key, i.Value);
        }

        public void SetWebViewClient(WebViewClient client) => _client = client;
        /// <summary>
        /// The client is dropped, so none of its callbacks are ever made, unlike Android's WebView.
        /// </summary>
        public void SetWebChromeClient(WebChromeClient client) { }
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => _interfaces[interfaceName] = obj;

        /// <summary>"javascript:" URLs run their script; other URLs become the page's address (no page is fetched).</summary>
        public void LoadUrl(string url)
        {
            if (url != null && url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)) { Engine.Execute(url.Substring("javascript:".Length)); return; }
            if (_client?.ShouldOverrideUrlLoading(this, url) == true) return;
            Url = url;
            NewPage();
            _client?.OnPageStarted(this, url, null);
            ActivityHost.Post(() => _client?.OnPageFinished(this, url));
        }

        /// <summary>
        /// The extra headers are ignored, since no request is made.
        /// </summary>
        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => LoadUrl(url);

        /// <summary>Runs the page's scripts (the &lt;script&gt; elements of the data).</summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Url = baseUrl;
            NewPage();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(data ?? "", @"<script[^>]*>([\s\S]*?)</script>", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                Engine.Execute(m.Groups[1].Value);
            ActivityHost.Post(() => _client?.OnPageFinished(this, baseUrl));
        }

        public void LoadData(string data, string mimeType, string encoding) => LoadDataWithBaseURL(null, data, mimeType, encoding, null);

        /// <summary>Evaluates the script and hands the callback its result as JSON, as Android does (a string comes back quoted; undefined as "null").</summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            string json;
            try
            {
                var value = Engine.Evaluate(script);
                Engine.SetValue("__evaluateResult", value);
                var s = Engine.Evaluate("JSON.stringify(__evaluateResult)");
                json = s.IsUndefined() ? "null" : s.AsString();
            }
            catch (System.Exception ex)
            {
                Log.Error("WebView", ex.Message);
                json = "null";
            }
            if (resultCallback != null) ActivityHost.Post(() => resultCallback.OnReceiveValue(new Java.Lang.String(json)));
        }

        public void Destroy() { _engine = null; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute { }
}

namespace Android.Hardware.Biometrics
{
    public enum BiometricCode { Success = 0, ErrorHwUnavailable = 1, ErrorNoneEnrolled = 11, ErrorNoHardware = 12 }
    public enum BiometricErrorCode
    {
        HwUnavailable = 1, UnableToProcess = 2, Timeout = 3, NoSpace = 4, Canceled = 5, Lockout = 7, Vendor = 8,
        LockoutPermanent = 9, UserCanceled = 10, NoBiometrics = 11, HwNotPresent = 12, NegativeButton = 13, NoDeviceCredential = 14
    }
    public enum BiometricAcquiredStatus { Good = 0, Partial = 1, Insufficient = 2, ImagerDirty = 3, TooSlow = 4, TooFast = 5, Vendor = 6 }

    /// <summary>The device's biometrics; the host sets what CanAuthenticate answers.</summary>
    public class BiometricManager : Java.Lang.Object
    {
        public static BiometricCode Availability { get; set; } = BiometricCode.Success;
        public BiometricCode CanAuthenticate() => Availability;
    }

    /// <summary>A prompt shown as a message; the host answers it through Current (Succeed, Fail, Error, Cancel).</summary>
    public class BiometricPrompt : Java.Lang.Object
    {
        string _title, _subtitle, _description;
        IDialogInterfaceOnClickListener _negative;
        AuthenticationCallback _callback;
        CryptoObject _crypto;

        /// <summary>The prompt waiting for an answer, null if none.</summary>
        public static BiometricPrompt Current { get; private set; }

        public void Authenticate(CryptoObject crypto, CancellationSignal cancel, Java.Util.Concurrent.IExecutor executor, AuthenticationCallback callback)
        {
            _crypto = crypto;
            _callback = callback;
            Current = this;
            // The cancellation signal and executor are ignored: callbacks are posted to
            // ActivityHost instead of run on the given executor, and cancelling the signal does
            // not end the prompt.
            ActivityHost.ShowMessage(string.Join(" | ", new[] { _title, _subtitle, _description }.Where(t => !string.IsNullOrEmpty(t))));
        }
        public void Authenticate(CancellationSignal cancel, Java.Util.Concurrent.IExecutor executor, AuthenticationCallback callback) => Authenticate(null, cancel, executor, callback);

        public void Succeed() { Current = null; ActivityHost.Post(() => _callback?.OnAuthenticationSucceeded(new AuthenticationResult(_crypto))); }
        public void Fail() => ActivityHost.Post(() => _callback?.OnAuthenticationFailed());
        public void Error(BiometricErrorCode code, string message) { Current = null; ActivityHost.Post(() => _callback?.OnAuthenticationError(code, new Java.Lang.String(message))); }
        public void Cancel() { Current = null; ActivityHost.Post(() => _negative?.OnClick(null, (int)DialogButtonType.Negative)); Error(BiometricErrorCode.UserCanceled, "Cancelled"); }

        public class Builder : Java.Lang.Object
        {
            readonly BiometricPrompt _prompt = new BiometricPrompt();
            public Builder(Context context) { }
            public Builder SetTitle(string title) { _prompt._title = title; return this; }
            public Builder SetSubtitle(string subtitle) { _prompt._subtitle = subtitle; return this; }
            public Builder SetDescription(string description) { _prompt._description = description; return this; }
            public Builder SetNegativeButton(ICharSequence text, Java.Util.Concurrent.IExecutor executor, IDialogInterfaceOnClickListener listener) { _prompt._negative = listener; return this; }
            /// <summary>
            /// Ignored, since no confirmation step is modelled.
            /// </summary>
            public Builder SetConfirmationRequired(bool requireConfirmation) => this;
            public BiometricPrompt Build() => _prompt;
        }

        public class CryptoObject : Java.Lang.Object
        {
            public CryptoObject(Javax.Crypto.Cipher cipher) { Cipher = cipher; }
            public Javax.Crypto.Cipher Cipher { get; }
        }

        public class AuthenticationResult : Java.Lang.Object
        {
            public AuthenticationResult(CryptoObject crypto) { CryptoObject = crypto; }
            public CryptoObject CryptoObject { get; }
        }

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError([GeneratedEnum] BiometricErrorCode errorCode, ICharSequence errString) { }
            public virtual void OnAuthenticationHelp([GeneratedEnum] BiometricAcquiredStatus helpCode, ICharSequence helpString) { }
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
            public virtual void OnAuthenticationFailed() { }
        }
    }

}

namespace Android.Hardware.Fingerprints
{
    public enum FingerprintState
    {
        ErrorHwUnavailable = 1, ErrorUnableToProcess = 2, ErrorTimeout = 3, ErrorNoSpace = 4, ErrorCanceled = 5, ErrorLockout = 7,
        ErrorVendor = 8, ErrorLockoutPermanent = 9, ErrorUserCanceled = 10, AcquiredGood = 0, AcquiredPartial = 1
    }
    [Flags] public enum FingerprintAuthenticationFlags { None = 0 }

    /// <summary>The pre-API-29 fingerprint path; the stand-in reports API 33, so the app takes BiometricPrompt.</summary>
    public class FingerprintManager : Java.Lang.Object
    {
        /// <summary>
        /// Both are fixed at true here, whatever the host has set for
        /// BiometricManager.Availability.
        /// </summary>
        public bool IsHardwareDetected => true;
        public bool HasEnrolledFingerprints => true;
        /// <summary>
        /// An empty body, so no callback is ever made, whereas Android's FingerprintManager reports
        /// to the callback when authentication ends.
        /// </summary>
        public void Authenticate(CryptoObject crypto, CancellationSignal cancel, [GeneratedEnum] FingerprintAuthenticationFlags flags, AuthenticationCallback callback, Handler handler) { }

        public class CryptoObject : Java.Lang.Object
        {
            public CryptoObject(Javax.Crypto.Cipher cipher) { Cipher = cipher; }
            public Javax.Crypto.Cipher Cipher { get; }
        }

        public class AuthenticationResult : Java.Lang.Object { public CryptoObject CryptoObject { get; } }

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError([GeneratedEnum] FingerprintState errorCode, ICharSequence errString) { }
            public virtual void OnAuthenticationHelp([GeneratedEnum] FingerprintState helpCode, ICharSequence helpString) { }
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
            public virtual void OnAuthenticationFailed() { }
        }
    }
}

namespace Android.Security.Keystore
{
    [Flags] public enum KeyStorePurpose { Encrypt = 1, Decrypt = 2, Sign = 4, Verify = 8 }

    public static class KeyProperties
    {
        public const string BlockModeCbc = "CBC", EncryptionPaddingPkcs7 = "PKCS7Padding";
    }

    public class KeyGenParameterSpec : Java.Lang.Object
    {
        public string Alias { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly KeyGenParameterSpec _spec = new KeyGenParameterSpec();
            public Builder(string keystoreAlias, [GeneratedEnum] KeyStorePurpose purposes) { _spec.Alias = keystoreAlias; }
            public Builder SetBlockModes(params string[] blockModes) => this;
            public Builder SetEncryptionPaddings(params string[] paddings) => this;
            /// <summary>
            /// Ignored, like the block modes and paddings, so keys from this spec need no
            /// authentication, whereas Android's keystore then makes the user authenticate before
            /// the key can be used.
            /// </summary>
            public Builder SetUserAuthenticationRequired(bool required) => this;
            public KeyGenParameterSpec Build() => _spec;
        }
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        /// <summary>The carrier the phone is on; the host may set it.</summary>
        public static string CurrentOperatorName { get; set; } = "";
        public string NetworkOperatorName => CurrentOperatorName;
    }
}

namespace Android.Icu.Text
{
    public class CaseMap : Java.Lang.Object { }
}
