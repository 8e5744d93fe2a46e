// Stand-in for AndroidX (Fragment, AppCompat, RecyclerView, CardView, Core, SwipeRefreshLayout, ViewPager, Browser, Lifecycle): fragments and lists run their lifecycles.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        internal const int Initializing = 0, Created = 1, Started = 2, Resumed = 3;
        internal int State;
        internal int ContainerId;
        internal ViewGroup Container;
        internal FragmentManager Manager;
        FragmentManager _child;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity => Manager?.HostActivity;
        public Context Context => Activity;
        public Context RequireContext() => Context ?? throw new Java.Lang.IllegalStateException("Fragment not attached to a context.");
        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException("Fragment not attached to an activity.");
        public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;
        public Bundle Arguments { get; set; }
        public View View { get; private set; }
        public string Tag { get; internal set; }
        public int Id => ContainerId;
        public bool HasOptionsMenu { get; set; }
        public bool IsAdded => Manager != null && State > Initializing;
        public bool IsVisible => IsAdded && View != null && View.Visibility == ViewStates.Visible;
        public bool IsRemoving { get; internal set; }
        public bool RetainInstance { get; set; }
        public FragmentManager FragmentManager => Manager;
        public Fragment ParentFragment => Manager?.ParentFragment;
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);
        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public void StartActivity(Intent intent) => RequireContext().StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => RequireActivity().StartForResult(intent, requestCode, (code, result, data) => OnActivityResult(code, (int)result, data));
        /// <summary>
        /// Every permission is reported as granted, through a call posted to the host, with no
        /// prompt shown; AndroidX asks the user and reports each permission's real result.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            ActivityHost.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));

        /// <summary>Moves the fragment up or down its lifecycle to the given state, as the FragmentManager does.</summary>
        internal void MoveTo(int target)
        {
            var m = Manager;
            while (State < target)
            {
                if (State == Initializing)
                {
                    OnAttach(Activity); m.Dispatch(c => c.OnFragmentAttached(m, this, Activity));
                    OnCreate(null); m.Dispatch(c => c.OnFragmentCreated(m, this, null));
                    State = Created;
                    CreateView();
                    OnActivityCreated(null); m.Dispatch(c => c.OnFragmentActivityCreated(m, this, null));
                }
                else if (State == Created)
                {
                    if (View == null) CreateView();
                    State = Started;
                    OnStart(); m.Dispatch(c => c.OnFragmentStarted(m, this));
                }
                else
                {
                    State = Resumed;
                    OnResume(); m.Dispatch(c => c.OnFragmentResumed(m, this));
                }
                _child?.MoveTo(State);
                if (Manager == null) return;
            }
            while (State > target)
            {
                _child?.MoveTo(State - 1);
                if (State == Resumed) { State = Started; OnPause(); m.Dispatch(c => c.OnFragmentPaused(m, this)); }
                else if (State == Started) { State = Created; OnStop(); m.Dispatch(c => c.OnFragmentStopped(m, this)); }
                else
                {
                    DestroyView();
                    State = Initializing;
                    OnDestroy(); m.Dispatch(c => c.OnFragmentDestroyed(m, this));
                    OnDetach(); m.Dispatch(c => c.OnFragmentDetached(m, this));
                }
            }
        }

        void CreateView()
        {
            var m = Manager;
            Container = ContainerId == 0 ? null : m.FindContainer(ContainerId);
            View = OnCreateView(LayoutInflater.From(Activity), Container, null);
            if (View == null) return;
            if (View.Parent == null) Container?.AddView(View);
            OnViewCreated(View, null); m.Dispatch(c => c.OnFragmentViewCreated(m, this, View, null));
        }

        internal void DestroyView()
        {
            if (View == null) return;
            OnDestroyView(); Manager.Dispatch(c => c.OnFragmentViewDestroyed(Manager, this));
            (View.Parent as ViewGroup)?.RemoveView(View);
            View = null;
        }

        internal void CollectMenu(IMenu menu, bool prepare)
        {
            if (State < Created) return;
            if (HasOptionsMenu) { if (prepare) OnPrepareOptionsMenu(menu); else OnCreateOptionsMenu(menu, new MenuInflater(Context)); }
            _child?.CollectMenu(menu, prepare);
        }
        internal bool SelectMenuItem(IMenuItem item) => State >= Created && (HasOptionsMenu && OnOptionsItemSelected(item) || _child?.SelectMenuItem(item) == true);
    }

    public class DialogFragment : Fragment
    {
        public Android.App.Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;
        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog(Activity);
        public void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
            Dialog = OnCreateDialog(null);
            if (View != null) Dialog.SetContentView(View);
            Dialog.Show();
        }
        public void Dismiss() { Dialog?.Dismiss(); Manager?.BeginTransaction().Remove(this).Commit(); }
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager _manager;
        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public FragmentManager SupportFragmentManager => _manager ??= new FragmentManager(this);

        public override void OnBackPressed() { if (!SupportFragmentManager.PopBackStackImmediate()) base.OnBackPressed(); }
        internal override void Create(Bundle state) { base.Create(state); if (!IsFinishing) SupportFragmentManager.MoveTo(Fragment.Started); }
        internal override void Resume() { base.Resume(); if (State == Resumed) SupportFragmentManager.MoveTo(Fragment.Resumed); }
        internal override void Pause() { if (State == Resumed) SupportFragmentManager.MoveTo(Fragment.Started); base.Pause(); }
        internal override void Stop() { if (State >= Started) SupportFragmentManager.MoveTo(Fragment.Created); base.Stop(); }
        internal override void Teardown() { Stop(); SupportFragmentManager.MoveTo(Fragment.Initializing); base.Teardown(); }
        internal override void CreateOptionsMenu(IMenu menu) { base.CreateOptionsMenu(menu); SupportFragmentManager.CollectMenu(menu, false); }
        internal override void PrepareOptionsMenu(IMenu menu) { base.PrepareOptionsMenu(menu); SupportFragmentManager.CollectMenu(menu, true); }
        internal override bool DispatchOptionsItemSelected(IMenuItem item) => base.DispatchOptionsItemSelected(item) || SupportFragmentManager.SelectMenuItem(item);
        internal int HostState => State == Resumed ? Fragment.Resumed : State == Started ? Fragment.Started : State == Created ? Fragment.Created : Fragment.Initializing;
    }

    /// <summary>Runs transactions at once: fragments join their container and follow the host's state; a back stack undoes them.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        internal readonly FragmentActivity HostActivity;
        internal readonly Fragment ParentFragment;
        readonly List<Fragment> _added = new List<Fragment>();
        readonly List<FragmentTransaction> _backStack = new List<FragmentTransaction>();
        readonly List<(FragmentLifecycleCallbacks Callback, bool Recursive)> _callbacks = new List<(FragmentLifecycleCallbacks, bool)>();
        int _state;

        internal FragmentManager(FragmentActivity activity) { HostActivity = activity; }
        internal FragmentManager(Fragment parent) { ParentFragment = parent; HostActivity = null; }
        FragmentActivity Host => HostActivity ?? ParentFragment?.Activity;

        public IList<Fragment> Fragments => _added.ToList();
        public int BackStackEntryCount => _backStack.Count;
        public IBackStackEntry GetBackStackEntryAt(int index) => _backStack[index];
        public bool IsDestroyed => _state == Fragment.Initializing && Host?.IsDestroyed == true;
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.ContainerId == id || f.View?.Id == id);
        public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag);
        public void RegisterFragmentLifecycleCallbacks(FragmentLifecycleCallbacks cb, bool recursive) => _callbacks.Add((cb, recursive));
        public void UnregisterFragmentLifecycleCallbacks(FragmentLifecycleCallbacks cb) => _callbacks.RemoveAll(c => c.Callback == cb);
        public void PopBackStack() => ActivityHost.Post(() => PopBackStackImmediate());
        public void PopBackStack(string name, int flags) => ActivityHost.Post(() => PopBackStackImmediate(name, flags));
        public bool PopBackStackImmediate()
        {
            if (_backStack.Count == 0) return false;
            var t = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            t.Reverse();
            return true;
        }
        public bool PopBackStackImmediate(string name, int flags)
        {
            var index = name == null ? -1 : _backStack.FindLastIndex(t => t.Name == name);
            if (name != null && index < 0) return false;
            // With a null name, index is -1, so keep is 0 or -1, and either way the loop pops the
            // whole back stack. AndroidX pops only the top entry for a null name unless
            // PopBackStackInclusive is given.
            var keep = flags == PopBackStackInclusive ? index : index + 1;
            while (_backStack.Count > Math.Max(keep, 0)) PopBackStackImmediate();
            return true;
        }
        public const int PopBackStackInclusive = 1;

        internal ViewGroup FindContainer(int id) => (ParentFragment != null ? ParentFragment.View?.FindViewById(id) : Host?.FindViewById(id)) as ViewGroup;

        internal void Dispatch(Action<FragmentLifecycleCallbacks> call)
        {
            foreach (var c in _callbacks.ToList()) call(c.Callback);
            for (var p = ParentFragment; p != null; p = p.Manager?.ParentFragment)
                foreach (var c in p.Manager?._callbacks.Where(c => c.Recursive).ToList() ?? new List<(FragmentLifecycleCallbacks, bool)>()) call(c.Item1);
        }

        internal void MoveTo(int state)
        {
            _state = state;
            foreach (var f in _added.ToList()) if (f.Manager == this) f.MoveTo(state);
        }

        int TargetState => ParentFragment != null ? ParentFragment.State : HostActivity?.HostState ?? 0;

        internal void Add(Fragment f)
        {
            if (_added.Contains(f)) return;
            f.Manager = this;
            f.IsRemoving = false;
            _added.Add(f);
            f.MoveTo(TargetState);
        }

        internal void Remove(Fragment f, bool keep)
        {
            if (!_added.Remove(f)) return;
            f.IsRemoving = true;
            if (keep) { f.MoveTo(Fragment.Created); f.DestroyView(); }
            else { f.MoveTo(Fragment.Initializing); f.Manager = null; }
        }

        internal void Detached(Fragment f)
        {
            // A fragment kept for the back stack: brought back by Add.
            f.MoveTo(Fragment.Initializing);
            f.Manager = null;
        }

        internal void Commit(FragmentTransaction t)
        {
            t.Apply();
            if (t.Name != null || t.OnBackStack) _backStack.Add(t);
        }

        internal void CollectMenu(IMenu menu, bool prepare) { foreach (var f in _added.ToList()) f.CollectMenu(menu, prepare); }
        internal bool SelectMenuItem(IMenuItem item) => _added.ToList().Any(f => f.SelectMenuItem(item));

        public interface IBackStackEntry { string Name { get; } int Id { get; } }

        public abstract class FragmentLifecycleCallbacks : Java.Lang.Object
        {
            public virtual void OnFragmentAttached(FragmentManager fm, Fragment f, Context context) { }
            public virtual void OnFragmentCreated(FragmentManager fm, Fragment f, Bundle savedInstanceState) { }
            public virtual void OnFragmentActivityCreated(FragmentManager fm, Fragment f, Bundle savedInstanceState) { }
            public virtual void OnFragmentViewCreated(FragmentManager fm, Fragment f, View v, Bundle savedInstanceState) { }
            public virtual void OnFragmentStarted(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentResumed(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentPaused(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentStopped(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentViewDestroyed(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentDestroyed(FragmentManager fm, Fragment f) { }
            public virtual void OnFragmentDetached(FragmentManager fm, Fragment f) { }
        }
    }

    public class FragmentTransaction : Java.Lang.Object, FragmentManager.IBackStackEntry
    {
        readonly FragmentManager _manager;
        readonly List<(char Op, Fragment Fragment, int Container, string Tag)> _ops = new List<(char, Fragment, int, string)>();
        readonly List<(Fragment Fragment, bool Added)> _done = new List<(Fragment, bool)>();
        static int _ids;
        internal bool OnBackStack;

        internal FragmentTransaction(FragmentManager manager) { _manager = manager; Id = ++_ids; }
        public string Name { get; private set; }
        public int Id { get; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Op('a', fragment, containerViewId, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op('a', fragment, containerViewId, tag);
        public FragmentTransaction Add(Fragment fragment, string tag) => Op('a', fragment, 0, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op('r', fragment, containerViewId, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op('r', fragment, containerViewId, tag);
        public FragmentTransaction Remove(Fragment fragment) => Op('d', fragment, 0, null);
        /// <summary>
        /// The view's visibility changes at once, even if Commit is never called; in AndroidX, Show
        /// is an operation of the transaction and takes effect only when the transaction is
        /// committed.
        /// </summary>
        public FragmentTransaction Show(Fragment fragment) { if (fragment.View != null) fragment.View.Visibility = ViewStates.Visible; return this; }
        public FragmentTransaction Hide(Fragment fragment) { if (fragment.View != null) fragment.View.Visibility = ViewStates.Gone; return this; }
        public FragmentTransaction AddToBackStack(string name) { Name = name; OnBackStack = true; return this; }
        /// <summary>
        /// Animation resources are ignored here, so no enter, exit or pop animation ever runs;
        /// AndroidX plays them when the transaction is applied or popped.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        /// <summary>
        /// The transaction is applied and put on the back stack before this call returns. AndroidX
        /// schedules a Commit to run later on the main thread, and returns a negative number when
        /// the transaction was not added to the back stack.
        /// </summary>
        public int Commit() { _manager.Commit(this); return Id; }
        public int CommitAllowingStateLoss() => Commit();
        /// <summary>
        /// This stub accepts a transaction on the back stack here and adds it like Commit does;
        /// AndroidX throws IllegalStateException when CommitNow follows AddToBackStack.
        /// </summary>
        public void CommitNow() => Commit();

        FragmentTransaction Op(char op, Fragment f, int container, string tag) { _ops.Add((op, f, container, tag)); return this; }

        internal void Apply()
        {
            foreach (var (op, f, container, tag) in _ops)
            {
                if (op == 'r')
                    foreach (var old in _manager.Fragments.Where(x => x.ContainerId == container && x != f))
                    {
                        _manager.Remove(old, OnBackStack);
                        _done.Add((old, false));
                    }
                if (op == 'd') { _manager.Remove(f, OnBackStack); _done.Add((f, false)); continue; }
                f.ContainerId = container;
                if (tag != null) f.Tag = tag;
                _manager.Add(f);
                _done.Add((f, true));
            }
        }

        internal void Reverse()
        {
            for (var i = _done.Count - 1; i >= 0; i--)
            {
                var (f, added) = _done[i];
                if (added) _manager.Remove(f, false);
                else _manager.Add(f);
            }
        }
    }
}

namespace AndroidX.Lifecycle
{
    public interface ILifecycleOwner { }
}

namespace AndroidX.AppCompat.App
{
    using AndroidX.AppCompat.Widget;

    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        ActionBar _actionBar;
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ActionBar SupportActionBar => _actionBar ??= new ActionBar(null);
        public void SetSupportActionBar(Toolbar toolbar) => _actionBar = new ActionBar(toolbar);
        /// <summary>
        /// Here navigating up simply acts like the back button and always reports success. AndroidX
        /// instead goes to the parent activity named by the manifest, and returns false when there
        /// is none.
        /// </summary>
        public override bool OnSupportNavigateUp() { OnBackPressed(); return true; }
        internal override bool DispatchOptionsItemSelected(IMenuItem item) =>
            base.DispatchOptionsItemSelected(item) || item.ItemId == Android.Resource.Id.Home && OnSupportNavigateUp();
    }

    /// <summary>The support action bar; with a Toolbar it shows its title there.</summary>
    public class ActionBar : Java.Lang.Object
    {
        readonly Toolbar _toolbar;
        string _title;
        internal ActionBar(Toolbar toolbar) { _toolbar = toolbar; }
        public string Title { get => _toolbar?.Title ?? _title; set { _title = value; if (_toolbar != null) _toolbar.Title = value; } }
        public Java.Lang.ICharSequence TitleFormatted { get => Title == null ? null : new Java.Lang.String(Title); set => Title = value?.ToString(); }
        public string Subtitle { get; set; }
        public void SetTitle(int resId) => Title = Android.Content.Res.Resources.Instance.GetString(resId);
        public bool IsShowing { get; private set; } = true;
        public float Elevation { get; set; }
        /// <summary>
        /// The height is a fixed value while the bar is showing, whatever the toolbar or theme
        /// would measure; the AndroidX action bar reports its laid-out height.
        /// </summary>
        public int Height => IsShowing ? 147 : 0;
        public View CustomView { get; private set; }
        public bool DisplaysHomeAsUp { get; private set; }
        public void Show() { IsShowing = true; if (_toolbar != null) _toolbar.Visibility = ViewStates.Visible; }
        public void Hide() { IsShowing = false; if (_toolbar != null) _toolbar.Visibility = ViewStates.Gone; }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplaysHomeAsUp = showHomeAsUp;
        /// <summary>
        /// This overload, the other SetHomeAsUpIndicator overload, both
        /// SetHomeActionContentDescription overloads and SetBackgroundDrawable do nothing in this
        /// stub, while AndroidX changes the bar's icon, description or background.
        /// </summary>
        public void SetHomeAsUpIndicator(int resId) { }
        public void SetHomeAsUpIndicator(Drawable indicator) { }
        public void SetHomeActionContentDescription(string description) { }
        public void SetHomeActionContentDescription(int resId) { }
        public void SetBackgroundDrawable(Drawable d) { }
        public void SetCustomView(View view) => CustomView = view;
        public void SetCustomView(int resId) => CustomView = LayoutInflater.From(Application.Context).Inflate(resId, null);
    }

    public class AppCompatDialog : Android.App.Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
        /// <summary>
        /// The theme argument is dropped and the dialog uses the base constructor; AppCompatDialog
        /// applies the given theme.
        /// </summary>
        public AppCompatDialog(Context context, int theme) : base(context) { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AppCompatTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context) { }
        public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AppCompatButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context context) : base(context) { }
        public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
    }

    public class AppCompatImageButton : ImageButton
    {
        public AppCompatImageButton(Context context) : base(context) { }
        public AppCompatImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
    }

    public class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context context) : base(context) { }
        public AppCompatCheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class AppCompatRadioButton : RadioButton
    {
        public AppCompatRadioButton(Context context) : base(context) { }
        public AppCompatRadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatRadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
    }

    public class AppCompatSpinner : Spinner
    {
        public AppCompatSpinner(Context context) : base(context) { }
        public AppCompatSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SwitchCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected SwitchCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ColorStateList ThumbTintList { get; set; }
        public ColorStateList TrackTintList { get; set; }
    }

    /// <summary>A toolbar: its title is an AppCompatTextView child.</summary>
    public class Toolbar : ViewGroup
    {
        AppCompatTextView _titleView;
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Title
        {
            get => _titleView?.Text;
            set
            {
                if (_titleView == null) { _titleView = new AppCompatTextView(Context); AddView(_titleView, 0); }
                _titleView.Text = value;
            }
        }
        public string Subtitle { get; set; }
        public Drawable NavigationIcon { get; set; }
        public IMenu Menu { get; } = new Android.Views.Menu();
        public class NavigationClickEventArgs : EventArgs { }
    }

    public class SearchView : LinearLayout
    {
        IOnQueryTextListener _listener;
        EditText _field;
        public SearchView(Context context) : base(context) => AddField(context);
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) => AddField(context);
        public SearchView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) => AddField(context);
        /// <summary>The query's text field: typing into it changes the query.</summary>
        void AddField(Context context) { AddView(_field = new EditText(context)); _field.TextChanged += (s, e) => { if (_field.Text != Query) SetQuery(_field.Text, false); }; }
        public string Query { get; private set; } = "";
        public string QueryHint { get; set; }
        public void SetOnQueryTextListener(IOnQueryTextListener listener) => _listener = listener;
        /// <summary>Sets the query (what typing does), telling the listener; submit also submits it.</summary>
        public void SetQuery(string query, bool submit)
        {
            Query = query ?? "";
            _field.Text = Query;
            RaisePropertyChanged(nameof(Query));
            if (_listener?.OnQueryTextChange(Query) != true) QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(true, Query));
            if (submit) { if (_listener?.OnQueryTextSubmit(Query) != true) QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(true, Query)); }
        }
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public interface IOnQueryTextListener { bool OnQueryTextChange(string newText); bool OnQueryTextSubmit(string query); }
        public class QueryTextChangeEventArgs : EventArgs { public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; } public bool Handled { get; set; } public string NewText { get; } }
        public class QueryTextSubmitEventArgs : EventArgs { public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; } public bool Handled { get; set; } public string Query { get; } }
    }
}

namespace AndroidX.AppCompat.Content.Res
{
    public static class AppCompatResources
    {
        public static Drawable GetDrawable(Context context, int resId) => context.GetDrawable(resId);
        public static ColorStateList GetColorStateList(Context context, int resId) => context.Resources.GetColorStateList(resId);
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected CardView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ColorStateList CardBackgroundColor { get; private set; }
        public void SetCardBackgroundColor(Color color) => CardBackgroundColor = ColorStateList.ValueOf(color);
        public void SetCardBackgroundColor(int color) => SetCardBackgroundColor(new Color(color));
        public void SetCardBackgroundColor(ColorStateList color) => CardBackgroundColor = color;
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => Android.Content.Res.Resources.ColorValue(id);
        public static ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);
        public static Drawable GetDrawable(Context context, int id) => context.GetDrawable(id);
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
        /// <summary>
        /// The options bundle is ignored and the context starts the intent alone; ContextCompat
        /// passes the options to the activity start where the platform supports them.
        /// </summary>
        public static void StartActivity(Context context, Intent intent, Bundle options) => context.StartActivity(intent);
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
        public static Typeface GetFont(Context context, int id) => Typeface.Create(Android.Content.Res.Resources.NameOf("font", id), TypefaceStyle.Normal);
        /// <summary>
        /// The theme is not used for either lookup here; ResourcesCompat resolves theme attributes
        /// inside the drawable or color with it.
        /// </summary>
        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetDrawable(id);
        public static int GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => Android.Content.Res.Resources.ColorValue(id);
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
        public static void FinishAffinity(Activity activity) => activity.FinishAffinity();
    }
}

namespace AndroidX.Core.View
{
    public static class MenuItemCompat
    {
        /// <summary>
        /// The description is dropped; MenuItemCompat sets it on the menu item for accessibility
        /// services.
        /// </summary>
        public static void SetContentDescription(IMenuItem item, string contentDescription) { }
    }

}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : ScrollView
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
    }

    public class ContentLoadingProgressBar : ProgressBar
    {
        public ContentLoadingProgressBar(Context context) : base(context) { }
        public ContentLoadingProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Show and Hide change visibility at once; the AndroidX ContentLoadingProgressBar waits a
        /// minimum delay before showing and keeps the bar up for a minimum time before hiding.
        /// </summary>
        public void Show() => Visibility = ViewStates.Visible;
        public void Hide() => Visibility = ViewStates.Gone;
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        bool _refreshing;
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Refreshing { get => _refreshing; set => Notify(ref _refreshing, value); }
        public event EventHandler Refresh;
        /// <summary>What a pull-down does (the host calls it).</summary>
        public void PullToRefresh() { Refreshing = true; Refresh?.Invoke(this, EventArgs.Empty); }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public class ViewPager : ViewGroup
    {
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.Browser.CustomTabs
{
    public class CustomTabsIntent : Java.Lang.Object
    {
        public Intent Intent { get; } = new Intent(Intent.ActionView);
        /// <summary>Hands the web page to the host as an Intent with the URL.</summary>
        public void LaunchUrl(Context context, Android.Net.Uri url) => context.StartActivity(new Intent(Intent.ActionView, url));

        public class Builder : Java.Lang.Object
        {
            public CustomTabsIntent Build() => new CustomTabsIntent();
        }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    /// <summary>A list: with an adapter and a layout manager it creates and binds a holder for every item.</summary>
    public class RecyclerView : ViewGroup
    {
        Adapter _adapter;
        LayoutManager _layout;
        readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        readonly List<ViewHolder> _holders = new List<ViewHolder>();

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }
        public Adapter GetAdapter() => _adapter;
        public void SetAdapter(Adapter adapter)
        {
            _adapter?.Views.Remove(this);
            _adapter = adapter;
            adapter?.Views.Add(this);
            Populate();
        }
        public LayoutManager GetLayoutManager() => _layout;
        public void SetLayoutManager(LayoutManager layout) { _layout = layout; Populate(); }
        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);
        public ViewHolder FindViewHolderForAdapterPosition(int position) => _holders.FirstOrDefault(h => h.Position == position);
        public ViewHolder GetChildViewHolder(Android.Views.View child) => _holders.FirstOrDefault(h => h.ItemView == child);
        public const int NoPosition = -1;

        internal void Populate()
        {
            RemoveAllViews();
            _holders.Clear();
            if (_adapter == null || _layout == null) return;
            // A holder is created and bound for every item, with no recycling or limit to the
            // visible ones, unlike RecyclerView, which only creates what the layout needs.
            for (var i = 0; i < _adapter.ItemCount; i++)
            {
                var holder = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(i));
                holder.Position = i;
                holder.ItemViewType = _adapter.GetItemViewType(i);
                holder.Owner = this;
                _adapter.OnBindViewHolder(holder, i);
                // Both bind overloads are called, and the payload overload's base is empty.
                // RecyclerView calls only the payload overload, whose base calls the two-argument
                // one, so an adapter overriding both sees each bind twice here.
                _adapter.OnBindViewHolder(holder, i, new List<Java.Lang.Object>());
                _holders.Add(holder);
                if (holder.ItemView.Parent is ViewGroup p) p.RemoveView(holder.ItemView);
                AddView(holder.ItemView);
            }
        }

        internal void Rebind(int position)
        {
            var holder = FindViewHolderForAdapterPosition(position);
            if (holder == null || holder.ItemViewType != _adapter.GetItemViewType(position)) { Populate(); return; }
            _adapter.OnBindViewHolder(holder, position);
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Views = new List<RecyclerView>();
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) { }
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => -1;
            public void NotifyDataSetChanged() { foreach (var v in Views.ToList()) v.Populate(); }
            public void NotifyItemChanged(int position) { foreach (var v in Views.ToList()) v.Rebind(position); }
            /// <summary>
            /// The payload is dropped, and the rebind uses the two-argument overload; RecyclerView
            /// hands the payload to the payload overload of OnBindViewHolder.
            /// </summary>
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => NotifyItemChanged(position);
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal int Position = NoPosition;
            internal RecyclerView Owner;
            protected ViewHolder(Android.Views.View itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }
            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public Android.Views.View ItemView { get; }
            public int AdapterPosition => Position;
            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView Owner;
            public virtual bool CanScrollVertically() => true;
            /// <summary>
            /// The count is fixed at zero, unlike RecyclerView's layout manager, which reports its
            /// attached children.
            /// </summary>
            public int ChildCount => 0;
            public int GetDecoratedBottom(Android.Views.View child) => child.Bottom;
            public int GetDecoratedRight(Android.Views.View child) => child.Right;
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
            public virtual void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, State state) { }
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public int ViewLayoutPosition { get; internal set; }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;
        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        public override bool CanScrollVertically() => Orientation == Vertical;
        /// <summary>
        /// The result is fixed at int.MaxValue; LinearLayoutManager returns the last visible
        /// adapter position, or NoPosition when nothing is visible.
        /// </summary>
        public int FindLastVisibleItemPosition() => int.MaxValue;
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0, Vertical = 1;
        /// <summary>
        /// Both arguments are ignored and no divider is ever drawn; DividerItemDecoration draws the
        /// theme's divider between items in the given orientation.
        /// </summary>
        public DividerItemDecoration(Context context, int orientation) { }
    }
}
