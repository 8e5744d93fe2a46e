// Stand-in for Mono.Android's Android.App, Android.Content (with PM and Res), Android.OS, Android.Net and Android.Provider, plus ActivityHost, the hooks a host drives them through.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.App
{
    /// <summary>What the host that plays the phone sets and calls. Every hook has a working default.</summary>
    public static class ActivityHost
    {
        /// <summary>Replaces the default StartActivity (which creates the activity and runs its lifecycle).</summary>
        public static Action<Context, Intent> StartActivityHook;
        /// <summary>Replaces the default Finish (which returns to the activity below).</summary>
        public static Action<Activity> FinishHook;
        /// <summary>The main loop Handler, View.Post and the lifecycle post to; null runs inline (or on SynchronizationContext.Current).</summary>
        public static SynchronizationContext MainLoop;
        /// <summary>Folder with layout/, values/, menu/ (default $ZALVATO_RES or &lt;base&gt;/Resources).</summary>
        public static string ResourceFolder = Environment.GetEnvironmentVariable("ZALVATO_RES") ?? Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>The app's generated Resource class (default: a loaded type named ZalvaTo.App.Droid.Resource).</summary>
        public static Type ResourceClass;
        /// <summary>Text of every Toast, dialog and Snackbar shown, in order.</summary>
        public static readonly List<string> ShownMessages = new List<string>();
        /// <summary>The activity stack, top last.</summary>
        public static readonly List<Activity> Stack = new List<Activity>();
        public static Activity Current => Stack.LastOrDefault(a => !a.IsFinishing) ?? Stack.LastOrDefault();

        public static void ShowMessage(string text)
        {
            ShownMessages.Add(text);
        }

        public static void Post(Action action, long delayMillis = 0)
        {
            var loop = MainLoop ?? SynchronizationContext.Current;
            if (delayMillis > 0)
            {
                var timer = default(Timer);
                timer = new Timer(_ => { timer.Dispose(); if (loop != null) loop.Post(s => action(), null); else action(); }, null, delayMillis, Timeout.Infinite);
            }
            else if (loop != null) loop.Post(_ => action(), null);
            else action();
        }

        /// <summary>Creates the activity the intent names and runs OnCreate, OnStart and OnResume, pausing and stopping the one below; a single-top activity on top, or one ClearTop reaches, gets the intent instead.</summary>
        public static Activity Launch(Intent intent, Action<int, Result, Intent> resultTarget = null, int requestCode = -1)
        {
            var type = intent.ComponentType ?? throw new ArgumentException("Intent names no activity");
            var singleTop = (intent.Flags & ActivityFlags.SingleTop) != 0 || type.GetCustomAttribute<ActivityAttribute>() is { LaunchMode: not LaunchMode.Multiple };
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
                foreach (var a in Stack.ToList()) Destroy(a);
            else if ((intent.Flags & ActivityFlags.ClearTop) != 0 && Stack.Any(a => a.GetType() == type) || singleTop && Current?.GetType() == type)
            {
                var target = Stack.Last(a => a.GetType() == type);
                foreach (var a in Stack.Skip(Stack.IndexOf(target) + 1).ToList()) Destroy(a);
                if (singleTop)
                {
                    target.Intent = intent;
                    target.DispatchNewIntent(intent);
                    target.Resume();
                    return target;
                }
                Destroy(target);
            }
            var below = Current;
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.ResultTarget = resultTarget;
            activity.RequestCode = requestCode;
            if (below != null && below.State == Activity.Resumed) below.Pause();
            Stack.Add(activity);
            activity.Create(null);
            if (activity.IsFinishing) { Destroy(activity); below?.Resume(); return activity; }
            activity.Resume();
            if (below != null && Stack.Contains(below)) below.Stop();
            return activity;
        }

        /// <summary>Ends the activity and returns to the one below, handing back its result.</summary>
        public static void Return(Activity activity)
        {
            if (!Stack.Contains(activity)) return;
            var wasTop = Current == activity || Stack.Last() == activity;
            if (activity.State == Activity.Resumed) activity.Pause();
            Stack.Remove(activity);
            var below = Stack.LastOrDefault();
            activity.ResultTarget?.Invoke(activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (wasTop && below != null) below.Resume();
            Destroy(activity);
        }

        static void Destroy(Activity activity)
        {
            // An activity's windows go with it.
            foreach (var dialog in Dialog.OpenDialogs.Where(d => d.Context == activity).ToList()) dialog.Dismiss();
            Stack.Remove(activity);
            activity.Teardown();
        }

        /// <summary>What the back key does: closes the top dialog if it may be cancelled, else tells the activity.</summary>
        public static void Back()
        {
            var dialog = Dialog.ShownDialogs.LastOrDefault();
            if (dialog == null) Current?.OnBackPressed();
            else if (dialog.Cancelable) dialog.Cancel();
        }

        /// <summary>Chooses an options-menu item (or Android.Resource.Id.Home for the up arrow) on the current activity.</summary>
        public static bool SelectMenuItem(int itemId)
        {
            var activity = Current;
            if (activity == null) return false;
            var item = activity.OptionsMenu?.FindItem(itemId) ?? new Views.MenuItem(itemId, null);
            return item.IsEnabled && activity.DispatchOptionsItemSelected(item);
        }

        internal static Type FindResourceClass()
        {
            if (ResourceClass != null) return ResourceClass;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType("ZalvaTo.App.Droid.Resource", false);
                if (t != null) return ResourceClass = t;
            }
            return null;
        }
    }

    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Name { get; set; }
        public string Theme { get; set; }
    }

    public class Application : ContextWrapper
    {
        static Application _current;
        readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { _current = this; }
        public Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { _current = this; }

        public static Context Context => _current ?? (Context)(_current = new Application());
        internal static Application Current => _current;

        public virtual void OnCreate() { }
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => _callbacks.Add(callback);
        internal void Dispatch(Action<IActivityLifecycleCallbacks> call) { foreach (var c in _callbacks.ToList()) call(c); }
        public override Context ApplicationContext => this;

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public class Activity : ContextWrapper
    {
        internal const int Created = 1, Started = 2, Resumed = 3, Destroyed = -1;
        internal int State;
        internal Action<int, Result, Intent> ResultTarget;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal IMenu OptionsMenu;
        Window _window;
        FragmentManager _fragmentManager;

        public Activity() { }
        public Activity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Intent Intent { get; set; } = new Intent();
        public Window Window => _window ??= new Window(this);
        public Application Application => Application.Current ?? (Application)Application.Context;
        public override Context ApplicationContext => Application;
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed => State == Destroyed;
        public string Title { get; set; }
        public View CurrentFocus => Window.DecorView.FindFocus();
        public void RunOnUiThread(Action action) => ActivityHost.Post(action);
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public MenuInflater MenuInflater => new MenuInflater(this);
        public FragmentManager FragmentManager => _fragmentManager ??= new FragmentManager(this);
        public ComponentName ComponentName => new ComponentName(this, GetType());

        protected virtual void OnCreate(Bundle savedInstanceState) => Application.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        protected virtual void OnStart() => Application.Dispatch(c => c.OnActivityStarted(this));
        protected virtual void OnRestart() { }
        protected virtual void OnResume() => Application.Dispatch(c => c.OnActivityResumed(this));
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() => Application.Dispatch(c => c.OnActivityPaused(this));
        protected virtual void OnStop() => Application.Dispatch(c => c.OnActivityStopped(this));
        protected virtual void OnDestroy() => Application.Dispatch(c => c.OnActivityDestroyed(this));
        protected virtual void OnSaveInstanceState(Bundle outState) => Application.Dispatch(c => c.OnActivitySaveInstanceState(this, outState));
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnSupportNavigateUp() => false;

        // The lifecycle steps the host runs, in Android's order.
        internal virtual void Create(Bundle state) { State = Created; OnCreate(state); if (IsFinishing) return; State = Started; OnStart(); }
        internal virtual void Resume()
        {
            if (State == Resumed || State == Destroyed) return;
            if (State < Started) { OnRestart(); State = Started; OnStart(); }
            State = Resumed;
            OnResume();
            OnPostResume();
            InvalidateOptionsMenu();
        }
        internal virtual void Pause() { if (State == Resumed) { State = Started; OnPause(); } }
        internal virtual void Stop() { Pause(); if (State == Started) { OnSaveInstanceState(new Bundle()); State = Created; OnStop(); } }
        internal virtual void Teardown() { Stop(); if (State != Destroyed) { IsFinishing = true; State = Destroyed; OnDestroy(); } }
        internal void DispatchNewIntent(Intent intent) => OnNewIntent(intent);
        internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        internal virtual bool DispatchOptionsItemSelected(IMenuItem item) => OnOptionsItemSelected(item);
        internal virtual void CreateOptionsMenu(IMenu menu) => OnCreateOptionsMenu(menu);
        internal virtual void PrepareOptionsMenu(IMenu menu) => OnPrepareOptionsMenu(menu);

        public void InvalidateOptionsMenu()
        {
            if (State != Resumed) return;
            var menu = new Menu();
            CreateOptionsMenu(menu);
            PrepareOptionsMenu(menu);
            OptionsMenu = menu;
        }

        public virtual void SetContentView(int layoutResID)
        {
            Window.ContentParent.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Window.ContentParent, true);
        }
        public virtual void SetContentView(View view) { Window.ContentParent.RemoveAllViews(); Window.ContentParent.AddView(view); }
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            if (ActivityHost.FinishHook != null) ActivityHost.FinishHook(this);
            else ActivityHost.Post(() => ActivityHost.Return(this));
        }
        public void FinishAffinity() { foreach (var a in ActivityHost.Stack.ToList()) a.Finish(); }
        /// <summary>Delivers the intent to the named activity below this one, finishing those above it; with none in the stack, only this one finishes and the answer is false.</summary>
        public bool NavigateUpTo(Intent upIntent)
        {
            var found = ActivityHost.Stack.Any(a => a != this && a.GetType() == upIntent.ComponentType);
            if (found) { upIntent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop); StartActivity(upIntent); }
            Finish();
            return found;
        }
        public void SetResult([GeneratedEnum] Result resultCode) => ResultCode = resultCode;
        public void SetResult([GeneratedEnum] Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void StartActivityForResult(Intent intent, int requestCode) => StartForResult(intent, requestCode, DeliverResult);
        internal void StartForResult(Intent intent, int requestCode, Action<int, Result, Intent> target)
        {
            intent.ResultTarget = target;
            intent.RequestCode = requestCode;
            StartActivity(intent);
        }
        /// <summary>
        /// Does nothing in this stub, where Android plays the given enter and exit animations on
        /// the next activity change.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        /// <summary>
        /// Ignores the theme id in this stub; Android applies that theme to the activity.
        /// </summary>
        public void SetTheme(int resid) { }
        /// <summary>
        /// Shows no permission prompt in this stub. The results are posted through
        /// ActivityHost.Post and come from CheckSelfPermission, which here always answers Granted.
        /// On Android the system asks the user and may report Denied.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            ActivityHost.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => CheckSelfPermission(p)).ToArray()));
        /// <summary>
        /// Always false in this stub. Android answers true after the user has denied a permission
        /// without choosing not to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        IDialogInterfaceOnDismissListener _dismissListener;
        Window _window;
        public Dialog(Context context) { Context = context; }
        /// <summary>
        /// Drops the theme id in this stub, where Android styles the dialog with it.
        /// </summary>
        public Dialog(Context context, int theme) : this(context) { }
        public Context Context { get; }
        public Window Window => _window ??= new Window(Context);
        public bool IsShowing { get; private set; }
        public View ContentView { get; protected set; }
        public event EventHandler DismissEvent;
        public virtual void SetContentView(View view) => ContentView = view;
        public virtual void SetTitle(string title) => Title = title;
        public void SetTitle(int titleId) => Title = Context.GetString(titleId);
        internal string Title;
        internal bool Cancelable = true;
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _dismissListener = listener;
        public virtual void Show()
        {
            IsShowing = true;
            OpenDialogs.Add(this);
            if (ShownDialogs.Contains(this)) ActivityHost.ShowMessage(Describe());
        }
        /// <summary>The dialog's title and texts, as the host prints them.</summary>
        public virtual string Describe() => string.Join(" | ", new[] { Title }.Concat(Views.View.TextsOf(ContentView)).Where(s => !string.IsNullOrEmpty(s)));
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            OpenDialogs.Remove(this);
            _dismissListener?.OnDismiss(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        public void Cancel() => Dismiss();
        public View FindViewById(int id) => ContentView?.FindViewById(id);
        /// <summary>Dialogs on screen, for the host to print and tap into.</summary>
        public static readonly List<Dialog> OpenDialogs = new List<Dialog>();
        /// <summary>The open dialogs a person sees: a dialog shows in its activity's window, so one of an activity below waits until that activity is on top again.</summary>
        public static IEnumerable<Dialog> ShownDialogs => OpenDialogs.Where(d => !(d.Context is Activity activity) || activity == ActivityHost.Current);
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<int, Widget.Button> _buttons = new Dictionary<int, Widget.Button>();
        internal string Message;
        public AlertDialog(Context context) : base(context) { }
        public void SetMessage(string message) => Message = message;
        public void SetView(View view) => SetContentView(view);
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Widget.Button(Context) { Text = text };
            button.Click += (s, e) => { handler?.Invoke(this, new DialogClickEventArgs(whichButton)); Dismiss(); };
            _buttons[whichButton] = button;
        }
        public Widget.Button GetButton(int whichButton) => _buttons.TryGetValue(whichButton, out var b) ? b : _buttons[whichButton] = new Widget.Button(Context);
        public IEnumerable<Widget.Button> Buttons => _buttons.Values;
        public override string Describe() => string.Join(" | ", new[] { Title, Message }.Concat(Views.View.TextsOf(ContentView)).Concat(_buttons.Values.Select(b => "[" + b.Text + "]")).Where(s => !string.IsNullOrEmpty(s)));

        public class Builder
        {
            readonly AlertDialog _dialog;
            public Builder(Context context) { _dialog = new AlertDialog(context); }
            public Builder(Context context, int theme) : this(context) { }
            public Builder SetTitle(string title) { _dialog.SetTitle(title); return this; }
            public Builder SetMessage(string message) { _dialog.SetMessage(message); return this; }
            public Builder SetView(View view) { _dialog.SetView(view); return this; }
            public Builder SetCancelable(bool cancelable) { _dialog.SetCancelable(cancelable); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton((int)DialogButtonType.Negative, text, handler); return this; }
            /// <summary>
            /// Returns the same AlertDialog instance on every call in this stub. Android's
            /// Builder.create builds a new dialog each time it is called.
            /// </summary>
            public AlertDialog Create() => _dialog;
            public AlertDialog Show() { _dialog.Show(); return _dialog; }
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    /// <summary>The framework fragment (android.app), only for the deprecated DialogFragment.</summary>
    public class Fragment : Java.Lang.Object
    {
        public bool RetainInstance { get; set; }
        public Activity Activity { get; internal set; }
        public Context Context => Activity;
        public View View { get; internal set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public string GetString(int resId) => Activity?.GetString(resId);
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Activity activity) { Activity = activity; }
        internal Activity Activity { get; }
    }

    public enum DialogFragmentStyle { Normal = 0, NoTitle = 1, NoFrame = 2, NoInput = 3 }

    public class DialogFragment : Fragment
    {
        Dialog _dialog;
        public Dialog Dialog => _dialog;
        /// <summary>
        /// Only stored in this stub and never handed to the dialog that Show creates, so that
        /// dialog keeps its own default of true. Android's DialogFragment applies this flag to its
        /// dialog.
        /// </summary>
        public bool Cancelable { get; set; } = true;
        /// <summary>
        /// Does nothing in this stub; Android sets the dialog's style and theme from these
        /// arguments.
        /// </summary>
        public void SetStyle(DialogFragmentStyle style, int theme) { }
        public virtual void Show(FragmentManager manager, string tag)
        {
            Activity = manager.Activity;
            OnCreate(null);
            View = OnCreateView(LayoutInflater.From(Activity), null, null);
            _dialog = new Dialog(Activity);
            _dialog.SetContentView(View);
            _dialog.Show();
            OnResume();
        }
        public virtual void Dismiss() { OnPause(); _dialog?.Dismiss(); }
    }

    public class KeyguardManager : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at true in this stub. Android reports whether the device is actually protected by
        /// a PIN, pattern or password.
        /// </summary>
        public bool IsKeyguardSecure => true;
    }

    public enum UiNightMode { Auto = 0, No = 1, Yes = 2 }

    public class UiModeManager : Java.Lang.Object
    {
        public UiNightMode NightMode { get; set; } = UiNightMode.No;
    }
}

namespace Android.App.Slices
{
    public class Slice : Java.Lang.Object { }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AccessibilityService = "accessibility", BiometricService = "biometric", ClipboardService = "clipboard",
            FingerprintService = "fingerprint", InputMethodService = "input_method", KeyguardService = "keyguard",
            LayoutInflaterService = "layout_inflater", TelephonyService = "phone", UiModeService = "uimode";

        static readonly Dictionary<string, Java.Lang.Object> Services = new Dictionary<string, Java.Lang.Object>();
        static readonly Dictionary<string, SharedPreferences> Preferences = new Dictionary<string, SharedPreferences>();

        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Context ApplicationContext => App.Application.Context;
        public virtual Resources Resources => Resources.Instance;
        public AssetManager Assets { get; } = new AssetManager();
        public virtual string PackageName => "com.albeto.melleria.zalvato";
        public PackageManager PackageManager { get; } = new PackageManager();
        public Resources.Theme Theme { get; } = new Resources.Theme();
        public Java.Util.Concurrent.IExecutor MainExecutor { get; } = new Java.Util.Concurrent.MainExecutor();
        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService) return LayoutInflater.From(this);
            lock (Services)
            {
                if (!Services.TryGetValue(name, out var s))
                    Services[name] = s = name switch
                    {
                        AccessibilityService => new Views.Accessibility.AccessibilityManager(),
                        ClipboardService => new ClipboardManager(),
                        InputMethodService => new Views.InputMethods.InputMethodManager(),
                        KeyguardService => new App.KeyguardManager(),
                        UiModeService => new App.UiModeManager(),
                        FingerprintService => new Hardware.Fingerprints.FingerprintManager(),
                        BiometricService => new Hardware.Biometrics.BiometricManager(),
                        TelephonyService => new Telephony.TelephonyManager(),
                        _ => null
                    };
                return s;
            }
        }

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => string.Format(Resources.GetString(resId), formatArgs.Select(a => (object)a?.ToString()).ToArray());
        public Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);
        /// <summary>
        /// Ignores the mode in this stub. The store is kept in memory in a static map shared by
        /// every Context, one per name, and is lost when the process ends. Android keeps
        /// preferences in a file.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (Preferences) return Preferences.TryGetValue(name, out var p) ? p : Preferences[name] = new SharedPreferences();
        }
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);
        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, attrs);
        /// <summary>
        /// Answers Granted for any permission string in this stub. Android returns Denied for a
        /// permission the app has not been granted.
        /// </summary>
        public Permission CheckSelfPermission(string permission) => Permission.Granted;

        public virtual void StartActivity(Intent intent)
        {
            if (ActivityHost.StartActivityHook != null) ActivityHost.StartActivityHook(this, intent);
            else if (intent.ComponentType != null) ActivityHost.Post(() => ActivityHost.Launch(intent, intent.ResultTarget, intent.RequestCode));
            else ActivityHost.ShowMessage("Opens " + (intent.Data?.ToString() ?? intent.Action));
            // A web address opens in the browser, over the app.
            if (intent.ComponentType == null && intent.Action == Intent.ActionView && intent.Data?.Scheme is "http" or "https")
                ActivityHost.Post(() => ActivityHost.Launch(new Intent(this, typeof(BrowserActivity)) { Data = intent.Data }));
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class ContentResolver : Java.Lang.Object { }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type) { ClassName = type.FullName; }
        public string ClassName { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000, ClearTop = 0x04000000,
        ReorderToFront = 0x00020000, NoAnimation = 0x00010000, ClearTask = 0x00008000
    }

    public enum FileCreationMode { Private = 0, Append = 0x8000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW", ActionDial = "android.intent.action.DIAL",
            ActionSend = "android.intent.action.SEND", ActionSendto = "android.intent.action.SENDTO", ExtraText = "android.intent.extra.TEXT",
            ExtraEmail = "android.intent.extra.EMAIL", ExtraSubject = "android.intent.extra.SUBJECT";
        internal Action<int, App.Result, Intent> ResultTarget;
        internal int RequestCode = -1;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(Context packageContext, Java.Lang.Class cls) { ComponentType = cls.Type; }

        /// <summary>The activity class the intent starts.</summary>
        public Type ComponentType { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; }
        Bundle Ensure() => Extras ??= new Bundle();

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, string value) { Ensure().PutString(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Ensure().PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, int value) { Ensure().PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { Ensure().PutLong(name, value); return this; }
        public Intent PutExtra(string name, double value) { Ensure().PutDouble(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Ensure().Put(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Ensure().PutBundle(name, value); return this; }
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras == null ? defaultValue : Extras.GetBoolean(name, defaultValue);
        public override string ToString() => $"Intent {{ {ComponentType?.Name ?? Action} {Data} }}";
    }

    public interface IDialogInterface { void Dismiss(); void Cancel(); }
    public interface IDialogInterfaceOnDismissListener { void OnDismiss(IDialogInterface dialog); }
    public interface IDialogInterfaceOnClickListener { void OnClick(IDialogInterface dialog, int which); }
    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        bool Contains(string key);
        IDictionary<string, object> All { get; }
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>Preferences kept in memory; an editor's changes land on Commit or Apply.</summary>
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public IDictionary<string, object> All { get { lock (_values) return new Dictionary<string, object>(_values); } }
        T Get<T>(string key, T def) { lock (_values) return _values.TryGetValue(key, out var v) && v is T t ? t : def; }
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public bool Contains(string key) { lock (_values) return _values.ContainsKey(key); }
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences _prefs;
            readonly List<Action<Dictionary<string, object>>> _changes = new List<Action<Dictionary<string, object>>>();
            public Editor(SharedPreferences prefs) { _prefs = prefs; }
            ISharedPreferencesEditor Put(string key, object value) { _changes.Add(d => d[key] = value); return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) { _changes.Add(d => d.Remove(key)); return this; }
            public ISharedPreferencesEditor Clear() { _changes.Add(d => d.Clear()); return this; }
            /// <summary>
            /// The queued changes are applied in the order they were added, under the store's lock,
            /// and nothing is written to disk. The result is always true here, while Android
            /// returns false when the write fails. Apply below runs this same synchronous path,
            /// whereas Android writes in the background.
            /// </summary>
            public bool Commit()
            {
                lock (_prefs._values) { foreach (var c in _changes) c(_prefs._values); }
                _changes.Clear();
                return true;
            }
            public void Apply() => Commit();
        }
    }

    public class ClipData : Java.Lang.Object
    {
        public string Label { get; private set; }
        public string Text { get; private set; }
        public static ClipData NewPlainText(string label, string text) => new ClipData { Label = label, Text = text };
        public override string ToString() => Text;
    }

    public class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip { get; set; }
        public bool HasPrimaryClip => PrimaryClip != null;
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    [Flags] public enum ConfigChanges { Orientation = 128, ScreenSize = 1024, Keyboard = 16, KeyboardHidden = 32, UiMode = 512 }
    [Flags] public enum PackageInfoFlags { Activities = 1, MetaData = 128 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; } = "1.0.0";
        public int VersionCode { get; set; } = 1;
        public string PackageName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Returns a fresh PackageInfo with version "1.0.0" and code 1 for any name in this stub,
        /// and ignores the flags. Android throws NameNotFoundException for a package that is not
        /// installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { PackageName = packageName };
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo { PackageName = packageName };
    }
}

namespace Android.Content.Res
{
    /// <summary>Looks resources up by the app's generated Resource class and its Resources/values XML.</summary>
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        static Dictionary<(string, string), string> _values;
        static readonly Dictionary<(string, int), string> Names = new Dictionary<(string, int), string>();

        public static Resources System => Instance;
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();

        static readonly Dictionary<string, string> ClassOf = new Dictionary<string, string>
        {
            ["id"] = "Id", ["layout"] = "Layout", ["string"] = "String", ["color"] = "Color", ["drawable"] = "Drawable",
            ["dimen"] = "Dimension", ["style"] = "Style", ["anim"] = "Animation", ["menu"] = "Menu", ["attr"] = "Attribute", ["font"] = "Font", ["mipmap"] = "Mipmap"
        };

        /// <summary>The int fields of Resource.&lt;Type&gt;, by name (exact, then any case).</summary>
        static Dictionary<string, int> Table(string type)
        {
            lock (Tables)
            {
                if (Tables.TryGetValue(type, out var t)) return t;
                var nested = ActivityHost.FindResourceClass()?.GetNestedType(ClassOf.TryGetValue(type, out var n) ? n : type, BindingFlags.Public);
                t = new Dictionary<string, int>();
                foreach (var f in nested?.GetFields(BindingFlags.Public | BindingFlags.Static) ?? Array.Empty<FieldInfo>())
                    if (f.FieldType == typeof(int)) { t[f.Name] = (int)f.GetValue(null); t.TryAdd(f.Name.ToLowerInvariant(), (int)f.GetValue(null)); }
                return Tables[type] = t;
            }
        }
        static readonly Dictionary<string, Dictionary<string, int>> Tables = new Dictionary<string, Dictionary<string, int>>();

        /// <summary>The id of @type/name, 0 when unknown.</summary>
        public int GetIdentifier(string name, string defType, string defPackage) =>
            name != null && (Table(defType).TryGetValue(name, out var id) || Table(defType).TryGetValue(name.ToLowerInvariant(), out id)) ? id : 0;

        /// <summary>The name of resource id (type id, layout, string...), null when unknown.</summary>
        public static string NameOf(string type, int id)
        {
            lock (Names)
            {
                if (Names.TryGetValue((type, id), out var name)) return name;
                return Names[(type, id)] = Table(type).FirstOrDefault(kv => kv.Value == id).Key;
            }
        }

        public string GetResourceEntryName(int resid) => NameOf("id", resid) ?? NameOf("layout", resid) ?? NameOf("string", resid);

        /// <summary>A value from Resources/values/*.xml ("string", "color", "dimen"...).</summary>
        internal static string Value(string type, string name)
        {
            if (_values == null)
            {
                var values = new Dictionary<(string, string), string>();
                var dir = Path.Combine(ActivityHost.ResourceFolder, "values");
                if (Directory.Exists(dir))
                    foreach (var file in Directory.GetFiles(dir, "*.xml"))
                        foreach (var e in XDocument.Load(file).Root.Elements())
                            if (e.Attribute("name") != null) values[(e.Name.LocalName, e.Attribute("name").Value)] = e.Value;
                _values = values;
            }
            if (name == null) return null;
            _values.TryGetValue((type, name), out var v);
            return v;
        }

        /// <summary>Resolves a layout attribute value: a literal, or @string/x and @color/x references.</summary>
        internal static string Resolve(string value)
        {
            if (value == null || !value.StartsWith("@") || !value.Contains('/')) return value;
            var parts = value.TrimStart('@', '+').Split('/');
            var v = Value(parts[0], parts[1]);
            return v != null && v.StartsWith("@") && v != value ? Resolve(v) : v;
        }

        /// <summary>
        /// Gives an empty string for an id with no entry in this stub, where Android throws
        /// Resources.NotFoundException.
        /// </summary>
        public string GetString(int id) => Value("string", NameOf("string", id)) ?? "";
        public string GetString(int id, params object[] args) => string.Format(GetString(id), args);
        public Graphics.Color GetColor(int id) => new Graphics.Color(ColorValue(id));
        public Graphics.Color GetColor(int id, Theme theme) => GetColor(id);
        internal static int ColorValue(int id)
        {
            var v = Resolve(Value("color", NameOf("color", id)));
            // A colour name that is missing or does not parse falls back to opaque black in this
            // stub. Android throws NotFoundException for an unknown id.
            try { return Graphics.Color.ParseColor(v).ToArgb(); } catch (Exception) { return unchecked((int)0xFF000000); }
        }
        public ColorStateList GetColorStateList(int id) => ColorStateList.ValueOf(new Graphics.Color(ColorValue(id)));
        /// <summary>
        /// Returns 0 for an unknown id in this stub, where Android throws. Only the dp and sp
        /// suffixes are scaled, both by Density, so 16sp at density 2 gives 32. Any other unit,
        /// such as pt or mm, returns its bare number, which Android would convert.
        /// </summary>
        public float GetDimension(int id)
        {
            var v = Value("dimen", NameOf("dimen", id));
            if (v == null) return 0;
            var num = new string(v.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            float.TryParse(num, global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out var f);
            return v.EndsWith("dp") || v.EndsWith("sp") ? f * DisplayMetrics.Density : f;
        }
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
        public Graphics.Drawables.Drawable GetDrawable(int id)
        {
            var file = Path.Combine(ActivityHost.ResourceFolder, "drawable", NameOf("drawable", id) + ".xml");
            // A <bitmap> drawable inflates to a BitmapDrawable, as on the phone.
            return File.Exists(file) && XDocument.Load(file).Root.Name.LocalName == "bitmap"
                ? new Graphics.Drawables.BitmapDrawable(new Graphics.Bitmap { Width = 1, Height = 1 }) { ResourceId = id }
                : new Graphics.Drawables.Drawable { ResourceId = id };
        }
        public Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);

        public class Theme : Java.Lang.Object
        {
            /// <summary>
            /// Never resolves an attribute in this stub: it always clears Data and returns false.
            /// Android looks the attribute up in the theme.
            /// </summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs) { outValue.Data = 0; return false; }
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public UiMode UiMode { get; set; } = UiMode.NightNo;
    }

    [Flags] public enum UiMode { NightUndefined = 0, NightNo = 16, NightYes = 32, NightMask = 48 }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(ActivityHost.ResourceFolder, "..", "Assets", fileName));
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors) { Colors = colors; }
        public int[] Colors { get; }
        public int DefaultColor => Colors.Length > 0 ? Colors[0] : 0;
        public static ColorStateList ValueOf(Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
    }

    /// <summary>Styled attributes read from the layout element by the attr names the styleable lists.</summary>
    public class TypedArray : Java.Lang.Object
    {
        readonly string[] _values;
        public TypedArray(IAttributeSet set, int[] attrs)
        {
            _values = (attrs ?? Array.Empty<int>()).Select(id => set?.GetAttributeValue(null, Resources.NameOf("attr", id) ?? "")).ToArray();
        }
        public string GetString(int index) => index < _values.Length ? Resources.Resolve(_values[index]) : null;
        public bool GetBoolean(int index, bool defValue) => bool.TryParse(GetString(index), out var b) ? b : defValue;
        public int GetInt(int index, int defValue) => int.TryParse(GetString(index), out var i) ? i : defValue;
        public bool HasValue(int index) => GetString(index) != null;
        /// <summary>
        /// Ignores the index in this stub and always returns a new empty Drawable. Android returns
        /// the drawable set for that attribute, or null when none is set.
        /// </summary>
        public Graphics.Drawables.Drawable GetDrawable(int index) => new Graphics.Drawables.Drawable();
        /// <summary>
        /// Does nothing in this stub; Android returns the array to its pool, and the array must not
        /// be used afterwards.
        /// </summary>
        public void Recycle() { }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes { Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33 }

    public static class Build
    {
        public static string Manufacturer { get; set; } = "ZalvaTo";
        public static string Model { get; set; } = "Host";
        public static string Brand => Manufacturer;
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Tiramisu;
            public static string Release { get; set; } = "13";
        }
    }

    public static class SystemClock
    {
        public static long UptimeMillis() => Environment.TickCount64;
    }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _map = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { foreach (var kv in other._map) _map[kv.Key] = kv.Value; }
        public int Size() => _map.Count;
        public bool IsEmpty => _map.Count == 0;
        public ICollection<string> KeySet() => _map.Keys.ToList();
        public bool ContainsKey(string key) => _map.ContainsKey(key);
        public void Remove(string key) => _map.Remove(key);
        public void Clear() => _map.Clear();
        internal void Put(string key, object value) => _map[key] = value;
        public object Get(string key) => _map.TryGetValue(key, out var v) ? v : null;
        T Get<T>(string key, T def) => _map.TryGetValue(key, out var v) && v is T t ? t : def;
        public void PutString(string key, string value) => _map[key] = value;
        public void PutBoolean(string key, bool value) => _map[key] = value;
        public void PutInt(string key, int value) => _map[key] = value;
        public void PutLong(string key, long value) => _map[key] = value;
        public void PutDouble(string key, double value) => _map[key] = value;
        public void PutBundle(string key, Bundle value) => _map[key] = value;
        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public long GetLong(string key) => Get(key, 0L);
        public long GetLong(string key, long defaultValue) => Get(key, defaultValue);
        public double GetDouble(string key) => Get(key, 0d);
        public double GetDouble(string key, double defaultValue) => Get(key, defaultValue);
        public Bundle GetBundle(string key) => Get<Bundle>(key, null);
    }

    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        static readonly Looper Other = new Looper();
        /// <summary>The main looper on the main loop (or anywhere while the host sets no loop), another one elsewhere.</summary>
        public static Looper MyLooper() => ActivityHost.MainLoop == null || SynchronizationContext.Current == ActivityHost.MainLoop ? MainLooper : Other;
    }

    public class Handler : Java.Lang.Object
    {
        readonly List<Action> _cancelled = new List<Action>();
        public Handler() { }
        /// <summary>
        /// Ignores the looper in this stub. Every post goes through ActivityHost.Post, so it lands
        /// on the main loop, or runs inline, whichever looper was passed.
        /// </summary>
        public Handler(Looper looper) { }
        public bool Post(Action action) { ActivityHost.Post(() => Run(action)); return true; }
        public bool Post(Java.Lang.IRunnable runnable) => Post(runnable.Run);
        public bool PostDelayed(Action action, long delayMillis) { ActivityHost.Post(() => Run(action), delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable runnable, long delayMillis) => PostDelayed(runnable.Run, delayMillis);
        /// <summary>
        /// Works differently from Android in this stub. Each call records the action once, and the
        /// next run of that same delegate instance is skipped, even if that run is posted after
        /// this call. Android removes only callbacks already pending and leaves later posts alone.
        /// Passing a different delegate made from the same method does not match, because
        /// List.Remove compares delegates by equality.
        /// </summary>
        public void RemoveCallbacks(Action action) { lock (_cancelled) _cancelled.Add(action); }
        void Run(Action action)
        {
            lock (_cancelled) if (_cancelled.Remove(action)) return;
            action();
        }
    }

    public class CancellationSignal : Java.Lang.Object
    {
        public bool IsCanceled { get; private set; }
        public void Cancel() => IsCanceled = true;
    }

}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _value;
        Uri(string value) { _value = value; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public string Scheme => _value.Contains(':') ? _value.Substring(0, _value.IndexOf(':')) : null;
        public string Host => System.Uri.TryCreate(_value, UriKind.Absolute, out var u) ? u.Host : null;
        public string Path => System.Uri.TryCreate(_value, UriKind.Absolute, out var u) ? u.AbsolutePath : null;
        public override string ToString() => _value;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionSettings = "android.settings.SETTINGS";
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE", AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION",
                UseFingerprint = "android.permission.USE_FINGERPRINT", UseBiometric = "android.permission.USE_BIOMETRIC", CallPhone = "android.permission.CALL_PHONE",
                Camera = "android.permission.CAMERA";
        }
    }

    public static class Resource
    {
        public static class Id
        {
            public const int Background = 16908288, Content = 16908290, Home = 16908332, Progress = 16908301, Text1 = 16908308;
        }
        public static class Attribute
        {
            public const int StateEnabled = 16842910, StateSelected = 16842913, StateChecked = 16842912, StatePressed = 16842919, ActionBarSize = 16843499, SelectableItemBackground = 16843534, ListDivider = 16843284;
        }
        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049, SimpleListItem1 = 17367043;
        }
        public static class Style
        {
        }
    }
}
