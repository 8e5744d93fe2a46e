// Stand-in for Mono.Android's Android.Views (View, ViewGroup, LayoutInflater, Window, menus, events), Android.Views.Accessibility, Android.Views.InputMethods and Android.Util.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Android views, menus, layout inflation, accessibility, input-method and util types as plain
    /// objects: views store their properties in memory and raise PropertyChanged, and ViewGroup
    /// keeps its children in a list. LayoutInflater and MenuInflater read XML from the resource
    /// folder and map each tag to a view type found by reflection. There are no measure, layout or
    /// draw passes, so sizes and positions stay at whatever values are assigned.
    /// </summary>
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum ImportantForAccessibility { Auto = 0, Yes = 1, No = 2, NoHideDescendants = 4 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }
    public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }
    public enum SoftInput { AdjustResize = 16, AdjustPan = 32, StateHidden = 2, StateAlwaysHidden = 3 }
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Top = 48, Bottom = 80,
        Center = 17, FillHorizontal = 7, FillVertical = 112, Fill = 119, Start = 8388611, End = 8388613
    }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Mask = 255 }
    public enum MetaKeyStates { None = 0 }
    public enum Keycode { Back = 4, Enter = 66, Del = 67 }
    public enum KeyEventActions { Down = 0, Up = 1 }
    public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2 }

    public interface IViewParent { }

    /// <summary>A view: keeps its properties and raises PropertyChanged for the ones bindings watch.</summary>
    public class View : Java.Lang.Object, INotifyPropertyChanged
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        ViewStates _visibility;
        bool _enabled = true, _selected, _focused;
        string _contentDescription;
        IOnClickListener _clickListener;
        IOnTouchListener _touchListener;
        ViewTreeObserver _observer;
        AccessibilityDelegate _accessibilityDelegate;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context)
        {
            if (attrs == null) return;
            var id = attrs.GetAttributeValue(AndroidNs, "id");
            if (id != null) Id = LayoutInflater.IdOf(id);
            _visibility = attrs.GetAttributeValue(AndroidNs, "visibility") switch { "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible };
            _enabled = attrs.GetAttributeValue(AndroidNs, "enabled") != "false";
            _contentDescription = Resources.Resolve(attrs.GetAttributeValue(AndroidNs, "contentDescription"));
            Clickable = attrs.GetAttributeValue(AndroidNs, "clickable") == "true";
            Tag = Resources.Resolve(attrs.GetAttributeValue(AndroidNs, "tag"));
        }
        /// <summary>
        /// defStyleAttr is ignored here, and so is defStyleRes in the next overload; no style or
        /// theme attributes are applied, unlike Android.
        /// </summary>
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises PropertyChanged, also on an event a subclass declared again under the same name.</summary>
        protected void RaisePropertyChanged([CallerMemberName] string name = null)
        {
            var args = new PropertyChangedEventArgs(name);
            PropertyChanged?.Invoke(this, args);
            for (var t = GetType(); t != typeof(View) && t != null; t = t.BaseType)
                if (t.GetField(nameof(PropertyChanged), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.GetValue(this) is PropertyChangedEventHandler h)
                    h(this, args);
        }
        protected bool Notify<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            RaisePropertyChanged(name);
            return true;
        }

        public Context Context { get; }
        public int Id { get; set; } = -1;
        public IViewParent Parent { get; internal set; }
        public View RootView { get { var v = this; while (v.Parent is View p) v = p; return v; } }
        public ViewStates Visibility { get => _visibility; set => Notify(ref _visibility, value); }
        public bool Enabled { get => _enabled; set => Notify(ref _enabled, value); }
        public virtual void SetEnabled(bool enabled) => Enabled = enabled;
        public bool Selected { get => _selected; set => Notify(ref _selected, value); }
        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public bool Focusable { get; set; } = true;
        public bool IsFocused => _focused;
        public bool HasFocus => _focused || this is ViewGroup g && g.Children.Any(c => c.HasFocus);
        public string ContentDescription { get => _contentDescription; set => Notify(ref _contentDescription, value); }
        public ImportantForAccessibility ImportantForAccessibility { get; set; }
        public bool AccessibilityHeading { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public float Alpha { get; set; } = 1f;
        public float Elevation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float Rotation { get; set; }
        public int ScrollX { get; set; }
        public int ScrollY { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right => Left + Width;
        public int Bottom => Top + Height;
        public int MinimumHeight { get; set; }
        public int MinimumWidth { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        public Animation.StateListAnimator StateListAnimator { get; set; }
        public IOnFocusChangeListener OnFocusChangeListener { get; set; }
        public bool IsAttachedToWindow => RootView is Window.DecorViewGroup;
        public bool IsShown => Visibility == ViewStates.Visible && (Parent is not View p || p.IsShown);
        public bool NestedScrollingEnabled { get; set; }
        /// <summary>
        /// Gives a new IBinder on each read, even for a detached view; Android gives null when the
        /// view is not attached.
        /// </summary>
        public IBinder WindowToken => new IBinder();
        public ViewTreeObserver ViewTreeObserver => _observer ??= new ViewTreeObserver();
        public Handler Handler => new Handler();
        public Resources Resources => Context?.Resources ?? Resources.Instance;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<TouchEventArgs> Touch;

        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            _clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return _clickListener != null || Click != null;
        }
        public void SetOnClickListener(IOnClickListener listener) { _clickListener = listener; Clickable = true; }
        public void SetOnTouchListener(IOnTouchListener listener) => _touchListener = listener;
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (_touchListener?.OnTouch(this, e) == true) return true;
            var args = new TouchEventArgs(true, e);
            Touch?.Invoke(this, args);
            return Touch != null && args.Handled || OnTouchEvent(e);
        }
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);
        /// <summary>
        /// Only Focusable is checked. Visibility and Enabled are ignored, whereas Android refuses
        /// focus to a view that is not visible.
        /// </summary>
        public bool RequestFocus(FocusSearchDirection direction)
        {
            if (!Focusable) return false;
            if (RootView.FindFocus() is View old && old != this) old.ChangeFocus(false);
            if (!_focused) ChangeFocus(true);
            return true;
        }
        public void ClearFocus() { if (_focused) ChangeFocus(false); }
        void ChangeFocus(bool focused)
        {
            _focused = focused;
            OnFocusChanged(focused, FocusSearchDirection.Down, null);
            OnFocusChangeListener?.OnFocusChange(this, focused);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true, focused));
        }
        protected virtual void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect) { }
        public virtual View FindFocus() => _focused ? this : null;

        public View FindViewById(int id) => FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;
        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;
        public View FindViewWithTag(Java.Lang.Object tag) => Equals(Tag, tag) ? this : (this as ViewGroup)?.Children.Select(c => c.FindViewWithTag(tag)).FirstOrDefault(v => v != null);

        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
        public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;
        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = new Drawable { ResourceId = resid };
        public void SetBackgroundDrawable(Drawable background) => Background = background;
        public void SetAlpha(float alpha) => Alpha = alpha;
        public void SetX(float x) => TranslationX = x - Left;
        public float GetX() => Left + TranslationX;
        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);
        public void SetAccessibilityDelegate(AccessibilityDelegate accessibilityDelegate) => _accessibilityDelegate = accessibilityDelegate;
        public void SendAccessibilityEvent([GeneratedEnum] Accessibility.EventTypes eventType) => _accessibilityDelegate?.SendAccessibilityEvent(this, (int)eventType);
        /// <summary>
        /// Does nothing here; on Android this sends an announcement event when accessibility is
        /// enabled.
        /// </summary>
        public void AnnounceForAccessibility(string text) { }
        public virtual bool PerformAccessibilityAction(int action, Bundle arguments) =>
            _accessibilityDelegate?.PerformAccessibilityAction(this, action, arguments) ?? (action == Accessibility.AccessibilityNodeInfo.ActionClick && PerformClick());

        public bool Post(Action action) { ActivityHost.Post(() => Run(action)); return true; }
        public bool PostDelayed(Action action, long delayMillis) { ActivityHost.Post(() => Run(action), delayMillis); return true; }
        public bool Post(Java.Lang.IRunnable action) => Post(action.Run);
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) => PostDelayed(action.Run, delayMillis);
        public bool RemoveCallbacks(Action action) { lock (Cancelled) Cancelled.Add(action); return true; }
        static readonly List<Action> Cancelled = new List<Action>();
        static void Run(Action action) { lock (Cancelled) if (Cancelled.Remove(action)) return; action(); }

        /// <summary>
        /// Always fills in a fixed 1080 by 1920 frame, whatever the window's real size or insets.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect) => outRect.Set(0, 0, 1080, 1920);
        /// <summary>
        /// RequestLayout, Invalidate and Measure do nothing here. Android would run measure and
        /// layout passes that call OnMeasure, OnLayout and OnSizeChanged and set Width and Height;
        /// in this file nothing calls those hooks or OnDraw.
        /// </summary>
        public void RequestLayout() { }
        public void Invalidate() { }
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) { }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        internal void Attach(bool attached) { if (attached) OnAttachedToWindow(); else OnDetachedFromWindow(); if (this is ViewGroup g) foreach (var c in g.Children.ToList()) c.Attach(attached); }

        /// <summary>The texts a view tree shows, for printing a dialog.</summary>
        internal static IEnumerable<string> TextsOf(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible) yield break;
            if (view is Widget.TextView t && !string.IsNullOrEmpty(t.Text)) yield return t.Text;
            if (view is ViewGroup g) foreach (var c in g.Children) foreach (var s in TextsOf(c)) yield return s;
        }

        public interface IOnClickListener { void OnClick(View v); }
        public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }
        public interface IOnFocusChangeListener { void OnFocusChange(View v, bool hasFocus); }

        public class LongClickEventArgs : EventArgs { public LongClickEventArgs(bool handled) { Handled = handled; } public bool Handled { get; set; } }
        public class FocusChangeEventArgs : EventArgs { public FocusChangeEventArgs(bool handled, bool hasFocus) { Handled = handled; HasFocus = hasFocus; } public bool Handled { get; set; } public bool HasFocus { get; } }
        public class TouchEventArgs : EventArgs { public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; } public bool Handled { get; set; } public MotionEvent Event { get; } }

        public class AccessibilityDelegate : Java.Lang.Object
        {
            public virtual void OnInitializeAccessibilityNodeInfo(View host, Accessibility.AccessibilityNodeInfo info) { }
            public virtual bool PerformAccessibilityAction(View host, int action, Bundle args) => action == Accessibility.AccessibilityNodeInfo.ActionClick && host.PerformClick();
            public virtual void SendAccessibilityEvent(View host, int eventType) { }
        }

    }

    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }

    public class IBinder : Java.Lang.Object { }

    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View _view;
        public ViewPropertyAnimator(View view) { _view = view; }
        /// <summary>
        /// Each setter applies its value at once with no animation over time, and Start does
        /// nothing; Android animates from the current value to the target.
        /// </summary>
        public ViewPropertyAnimator Alpha(float value) { _view.Alpha = value; return this; }
        public ViewPropertyAnimator TranslationY(float value) { _view.TranslationY = value; return this; }
        public ViewPropertyAnimator TranslationX(float value) { _view.TranslationX = value; return this; }
        public ViewPropertyAnimator Rotation(float value) { _view.Rotation = value; return this; }
        public void Start() { }
    }

    public class ViewGroup : View, IViewParent
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => Children.Count;
        public bool ClipToPadding { get; set; }
        public DescendantFocusability DescendantFocusability { get; set; }
        public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;
        public virtual void AddView(View child) => AddView(child, -1, child.LayoutParameters);
        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters);
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
            child.LayoutParameters = @params ?? child.LayoutParameters ?? new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            if (index < 0 || index > Children.Count) Children.Add(child); else Children.Insert(index, child);
            child.Parent = this;
            if (IsAttachedToWindow) child.Attach(true);
        }
        public virtual void RemoveView(View view)
        {
            if (!Children.Remove(view)) return;
            if (IsAttachedToWindow) view.Attach(false);
            view.Parent = null;
        }
        public virtual void RemoveAllViews() { foreach (var c in Children.ToList()) RemoveView(c); }
        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var c in Children) { var v = c.FindViewTraversal(id); if (v != null) return v; }
            return null;
        }
        public override View FindFocus() => base.FindFocus() ?? Children.Select(c => c.FindFocus()).FirstOrDefault(v => v != null);
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> _layout = new List<IOnGlobalLayoutListener>();
        /// <summary>
        /// The listener runs only once, on a later post, and only if it has not been removed by
        /// then; Android calls it after each global layout pass.
        /// </summary>
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) { _layout.Add(listener); ActivityHost.Post(() => { if (_layout.Contains(listener)) listener.OnGlobalLayout(); }); }
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _layout.Remove(listener);
        public interface IOnGlobalLayoutListener { void OnGlobalLayout(); }
    }

    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            DecorView = new DecorViewGroup(context);
            ContentParent = new Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            DecorView.AddView(ContentParent);
        }
        public ViewGroup DecorView { get; }
        internal ViewGroup ContentParent { get; }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        /// <summary>
        /// This method and the three after it do nothing here; the status bar color, background and
        /// flags are not stored or applied.
        /// </summary>
        public void SetStatusBarColor(Color color) { }
        public void SetBackgroundDrawable(Drawable drawable) { }
        public void AddFlags(WindowManagerFlags flags) { }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }

        internal sealed class DecorViewGroup : Widget.FrameLayout { public DecorViewGroup(Context c) : base(c) { } }
    }

    [Flags] public enum WindowManagerFlags { Secure = 8192, DrawsSystemBarBackgrounds = int.MinValue, TranslucentStatus = 67108864, KeepScreenOn = 128 }
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams { public WindowManagerLayoutParams() : base(-1, -1) { } public GravityFlags Gravity { get; set; } }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; private set; }
        public float RawX { get; private set; }
        public float RawY { get; private set; }
        public float GetX() => RawX;
        /// <summary>
        /// The down and event times and the meta state are ignored. The coordinates are stored as
        /// raw values, so GetX gives the raw x rather than an x relative to the view, as on
        /// Android.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, [GeneratedEnum] MotionEventActions action, float x, float y, [GeneratedEnum] MetaKeyStates metaState) =>
            new MotionEvent { Action = action, RawX = x, RawY = y };
        public void Recycle() { }
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetChecked(bool isChecked);
        bool IsChecked { get; }
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetTitle(string title);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetShowAsAction(ShowAsAction actionEnum);
        IMenuItem SetActionView(View view);
        View ActionView { get; }
        Drawable Icon { get; }
    }

    public interface IMenu
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(string title);
        void Clear();
        void RemoveItem(int id);
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, string title) { ItemId = id; Title = title; }
        public int ItemId { get; }
        public string Title { get; private set; }
        public string TitleFormatted => Title;
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public View ActionView { get; private set; }
        public Drawable Icon { get; private set; }
        public bool IsChecked { get; private set; }
        public IMenuItem SetChecked(bool isChecked) { IsChecked = isChecked; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = new Drawable { ResourceId = iconRes }; return this; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        /// <summary>
        /// The show-as-action choice is ignored and not stored.
        /// </summary>
        public IMenuItem SetShowAsAction(ShowAsAction actionEnum) => this;
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public override string ToString() => Title;
    }

    public class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
        public int Size() => Items.Count;
        public IMenuItem GetItem(int index) => Items[index];
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        /// <summary>
        /// groupId and order are ignored, and items stay in the order they were added; Android
        /// sorts items by order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var i = new MenuItem(itemId, title); Items.Add(i); return i; }
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public void Clear() => Items.Clear();
        public void RemoveItem(int id) => Items.RemoveAll(i => i.ItemId == id);
    }

    /// <summary>Reads Resources/menu/&lt;name&gt;.xml items into a menu.</summary>
    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context) { }
        public void Inflate(int menuRes, IMenu menu)
        {
            var file = Path.Combine(ActivityHost.ResourceFolder, "menu", Resources.NameOf("menu", menuRes) + ".xml");
            if (!File.Exists(file)) return;
            foreach (var e in XDocument.Load(file).Descendants().Where(x => x.Name.LocalName == "item"))
            {
                var item = menu.Add(0, LayoutInflater.IdOf(e.Attribute(XName.Get("id", View.AndroidNs))?.Value), 0, Resources.Resolve(e.Attribute(XName.Get("title", View.AndroidNs))?.Value));
                if (e.Attribute(XName.Get("visible", View.AndroidNs))?.Value == "false") item.SetVisible(false);
                if (e.Attribute(XName.Get("icon", View.AndroidNs))?.Value is string icon) item.SetIcon(Resources.Instance.GetIdentifier(icon.Substring(icon.IndexOf('/') + 1), "drawable", null));
            }
        }
    }

    /// <summary>Inflates the app's Resources/layout XML: framework tags to the stand-in's views, dotted tags to the app's classes.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<Context, LayoutInflater> Inflaters = new Dictionary<Context, LayoutInflater>();
        static Dictionary<string, Type> _types;
        static int _assemblyCount;
        readonly Context _context;

        LayoutInflater(Context context) { _context = context; }
        public static LayoutInflater From(Context context) { lock (Inflaters) return Inflaters.TryGetValue(context ?? Application.Context, out var i) ? i : Inflaters[context ?? Application.Context] = new LayoutInflater(context ?? Application.Context); }
        public static LayoutInflater FromContext(Context context) => From(context);
        public Context Context => _context;
        public IFactory Factory { get; set; }

        public interface IFactory { View OnCreateView(string name, Context context, IAttributeSet attrs); }

        /// <summary>The id an android:id value names ("@+id/x", "@id/x", "@android:id/x"); new names get fresh ids.</summary>
        internal static int IdOf(string value)
        {
            if (string.IsNullOrEmpty(value)) return -1;
            var name = value.Substring(value.IndexOf('/') + 1);
            if (value.StartsWith("@android:id/"))
                return typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => string.Equals(f.Name, name.Replace("_", ""), StringComparison.OrdinalIgnoreCase))?.GetValue(null) as int? ?? -1;
            var id = Resources.Instance.GetIdentifier(name, "id", null);
            if (id != 0) return id;
            lock (ExtraIds) return ExtraIds.TryGetValue(name, out var n) ? n : ExtraIds[name] = 0x7f7f0000 + ExtraIds.Count;
        }
        static readonly Dictionary<string, int> ExtraIds = new Dictionary<string, int>();

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            // Layouts come from XML files under the resource folder, with a case-insensitive name
            // match as a fallback, rather than from compiled resources as on Android.
            var name = Resources.NameOf("layout", resource) ?? throw new InflateException($"Layout resource 0x{resource:x} is not in the Resource class");
            var dir = Path.Combine(ActivityHost.ResourceFolder, "layout");
            var file = Path.Combine(dir, name + ".xml");
            if (!File.Exists(file)) file = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) : null;
            if (file == null) throw new InflateException($"No layout file {name}.xml in {dir}");
            var element = XDocument.Load(file).Root;
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> needs a root to attach to");
                InflateChildren(element, root);
                return root;
            }
            var view = CreateView(element);
            if (view is ViewGroup g) InflateChildren(element, g);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        void InflateChildren(XElement parent, ViewGroup group)
        {
            foreach (var e in parent.Elements())
            {
                var tag = e.Name.LocalName;
                if (tag == "requestFocus" || tag == "tag") continue;
                if (tag == "include")
                {
                    var layout = e.Attribute("layout")?.Value;
                    var included = Inflate(Resources.Instance.GetIdentifier(layout.Substring(layout.IndexOf('/') + 1), "layout", null), group, false);
                    if (included == group) continue;
                    var id = e.Attribute(XName.Get("id", View.AndroidNs))?.Value;
                    if (id != null) included.Id = IdOf(id);
                    var vis = e.Attribute(XName.Get("visibility", View.AndroidNs))?.Value;
                    if (vis != null) included.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                    group.AddView(included);
                    continue;
                }
                var view = CreateView(e);
                if (view is ViewGroup g) InflateChildren(e, g);
                group.AddView(view);
                (view as IFinishInflate)?.FinishInflate();
            }
        }

        View CreateView(XElement e)
        {
            var tag = e.Name.LocalName;
            if (tag == "view") tag = e.Attribute("class")?.Value ?? "View";
            var attrs = new XmlAttributeSet(e);
            var view = Factory?.OnCreateView(tag, _context, attrs);
            if (view == null)
            {
                var type = FindViewType(tag) ?? throw new InflateException($"No view class for <{tag}>");
                try { view = (View)Activator.CreateInstance(type, _context, attrs); }
                catch (TargetInvocationException ex) { throw new InflateException($"Creating <{tag}> failed: {ex.InnerException?.Message}", ex.InnerException); }
                catch (MissingMethodException) { view = (View)Activator.CreateInstance(type, _context); }
            }
            // Only layout_width and layout_height are read, into MarginLayoutParams. Margins,
            // weights and other layout_ attributes are not read, and the parent does not choose
            // the params type, unlike Android.
            view.LayoutParameters = new ViewGroup.MarginLayoutParams(Size(attrs.GetAttributeValue(View.AndroidNs, "layout_width")), Size(attrs.GetAttributeValue(View.AndroidNs, "layout_height")));
            return view;
        }

        static int Size(string value) => value switch
        {
            "match_parent" or "fill_parent" => ViewGroup.LayoutParams.MatchParent,
            null or "wrap_content" => ViewGroup.LayoutParams.WrapContent,
            _ => int.TryParse(new string(value.TakeWhile(char.IsDigit).ToArray()), out var n) ? n : ViewGroup.LayoutParams.WrapContent
        };

        static readonly string[] FrameworkNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>
        {
            ["fragment"] = "Android.Widget.FrameLayout", ["androidx.fragment.app.FragmentContainerView"] = "Android.Widget.FrameLayout",
            ["ImageButton"] = "Android.Widget.ImageView", ["Space"] = "Android.Widget.Space", ["TableLayout"] = "Android.Widget.LinearLayout",
            ["TableRow"] = "Android.Widget.LinearLayout", ["HorizontalScrollView"] = "Android.Widget.ScrollView", ["ViewStub"] = "Android.Views.View",
            ["androidx.constraintlayout.widget.ConstraintLayout"] = "Android.Widget.RelativeLayout", ["com.google.android.material.card.MaterialCardView"] = "AndroidX.CardView.Widget.CardView",
            ["androidx.coordinatorlayout.widget.CoordinatorLayout"] = "Android.Widget.FrameLayout", ["com.google.android.material.appbar.AppBarLayout"] = "Android.Widget.LinearLayout",
        };

        /// <summary>Finds the class for a tag: a framework name, an AndroidX/Material Java name, or an app class by its (case-insensitive) full name.</summary>
        internal static Type FindViewType(string tag)
        {
            lock (Inflaters)
            {
                if (_types == null || _assemblyCount != AppDomain.CurrentDomain.GetAssemblies().Length)
                {
                    _assemblyCount = AppDomain.CurrentDomain.GetAssemblies().Length;
                    _types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                    foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
                    {
                        Type[] all;
                        try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types.Where(t => t != null).ToArray(); }
                        foreach (var t in all.Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && t.FullName != null))
                            _types[t.FullName] = t;
                    }
                }
                if (Aliases.TryGetValue(tag, out var alias)) tag = alias;
                if (!tag.Contains('.')) return FrameworkNamespaces.Select(ns => _types.GetValueOrDefault(ns + tag)).FirstOrDefault(t => t != null);
                if (_types.TryGetValue(tag, out var type)) return type;
                // androidx.appcompat.widget.SwitchCompat -> AndroidX.AppCompat.Widget.SwitchCompat; com.google.android.material.x.Y -> Google.Android.Material.X.Y
                var dotted = tag.StartsWith("com.google.") ? tag.Substring(4) : tag;
                return _types.GetValueOrDefault(dotted) ?? _types.Values.FirstOrDefault(t => (t.Namespace?.StartsWith("AndroidX") == true || t.Namespace?.StartsWith("Google") == true) && t.Name == tag.Substring(tag.LastIndexOf('.') + 1));
            }
        }
    }

    /// <summary>Called on a view after its children are inflated (Android's onFinishInflate).</summary>
    internal interface IFinishInflate { void FinishInflate(); }

    public class InflateException : Exception
    {
        public InflateException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>The attributes of one layout element.</summary>
    sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly XElement _element;
        public XmlAttributeSet(XElement element) { _element = element; }
        public int AttributeCount => _element.Attributes().Count();
        public string GetAttributeName(int index) => _element.Attributes().ElementAt(index).Name.LocalName;
        public string GetAttributeValue(int index) => _element.Attributes().ElementAt(index).Value;
        public string GetAttributeValue(string namespaceUri, string attribute) =>
            (namespaceUri == null ? _element.Attributes().FirstOrDefault(a => a.Name.LocalName == attribute && a.Name.NamespaceName != View.AndroidNs) : _element.Attribute(XName.Get(attribute, namespaceUri)))?.Value;
        public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue) => bool.TryParse(GetAttributeValue(namespaceUri, attribute), out var b) ? b : defaultValue;
        public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue) => int.TryParse(GetAttributeValue(namespaceUri, attribute), out var i) ? i : defaultValue;
        public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue)
        {
            var v = GetAttributeValue(namespaceUri, attribute);
            if (v == null || !v.StartsWith("@")) return defaultValue;
            var parts = v.TrimStart('@', '+').Split('/');
            var id = Resources.Instance.GetIdentifier(parts[1], parts[0], null);
            return id == 0 ? defaultValue : id;
        }
    }
}

namespace Android.Views.Accessibility
{
    public enum EventTypes { ViewClicked = 1, ViewFocused = 8, ViewTextChanged = 16, Announcement = 16384, ViewAccessibilityFocused = 32768 }

    public class AccessibilityManager : Java.Lang.Object
    {
        public bool IsEnabled { get; set; }
        public bool IsTouchExplorationEnabled { get; set; }
        /// <summary>
        /// Listeners are not stored and events are not sent; IsEnabled changes only when set
        /// directly.
        /// </summary>
        public void AddAccessibilityStateChangeListener(IAccessibilityStateChangeListener listener) { }
        public void RemoveAccessibilityStateChangeListener(IAccessibilityStateChangeListener listener) { }
        public void SendAccessibilityEvent(Accessibility.AccessibilityEvent e) { }
        public interface IAccessibilityStateChangeListener { void OnAccessibilityStateChanged(bool enabled); }
    }

    public class AccessibilityEvent : Java.Lang.Object
    {
        public EventTypes EventType { get; set; }
        public string ClassName { get; set; }
        public string PackageName { get; set; }
        public IList<Java.Lang.ICharSequence> Text { get; } = new List<Java.Lang.ICharSequence>();
        public static AccessibilityEvent Obtain(EventTypes eventType) => new AccessibilityEvent { EventType = eventType };
        public static AccessibilityEvent Obtain() => new AccessibilityEvent();
    }

    public class AccessibilityNodeInfo : Java.Lang.Object
    {
        public const int ActionClick = 16;
        public bool Heading { get; set; }
        public string ClassName { get; set; }
        public bool Clickable { get; set; }
        public bool Checkable { get; set; }
        public bool Checked { get; set; }
        public string ContentDescription { get; set; }
        public string Text { get; set; }
        public string HintText { get; set; }
        /// <summary>
        /// The action is not stored.
        /// </summary>
        public void AddAction(AccessibilityAction action) { }

        public class AccessibilityAction : Java.Lang.Object
        {
            public AccessibilityAction(int actionId, string label) { Id = actionId; Label = label; }
            public int Id { get; }
            public string Label { get; }
            public static AccessibilityAction ActionClick { get; } = new AccessibilityAction(16, null);
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { ImeNull = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Does nothing and always returns true.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, [GeneratedEnum] HideSoftInputFlags flags) => true;
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string attribute);
        bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
        int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3 }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Fixed values; Android reads them from the device's display.
        /// </summary>
        public float Density { get; set; } = 2.625f;
        public float ScaledDensity { get; set; } = 2.625f;
        public float Xdpi { get; set; } = 420;
    }

    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }
        public int ResourceId { get; set; }
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            unit switch { ComplexUnitType.Dip => value * metrics.Density, ComplexUnitType.Sp => value * metrics.ScaledDensity, ComplexUnitType.Pt => value * metrics.Xdpi / 72f, _ => value };
        /// <summary>
        /// Returns data unchanged; Android decodes the packed unit and value and converts the
        /// result to pixels.
        /// </summary>
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => data;
    }

    public static class Log
    {
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Verbose(string tag, string msg) => Write("V", tag, msg);
        /// <summary>
        /// Writes to System.Diagnostics.Debug and always returns 0; Android writes to logcat and
        /// returns the number of bytes written.
        /// </summary>
        static int Write(string level, string tag, string msg) { System.Diagnostics.Debug.WriteLine($"{level}/{tag}: {msg}"); return 0; }
    }
}
