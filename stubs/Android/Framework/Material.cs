// Stand-in for Google's Material Components for Android (Xamarin.Google.Android.Material): text fields, tabs, bottom navigation, bottom sheet, buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;

namespace Google.Android.Material.TextField
{
    public class TextInputEditText : AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// defStyleAttr is dropped here, while the Material class passes it on to apply that style
        /// attribute.
        /// </summary>
        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>A labelled text field: EditText is the EditText placed inside it.</summary>
    public class TextInputLayout : LinearLayout
    {
        EditText _editText;
        string _hint, _error, _helper;
        public TextInputLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            _hint = global::Android.Content.Res.Resources.Resolve(attrs?.GetAttributeValue(AndroidNs, "hint"));
        }
        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);
            // A later EditText is still added as a child but otherwise ignored, whereas Material's
            // TextInputLayout throws IllegalArgumentException when a second EditText is added.
            if (child is EditText e && _editText == null) { _editText = e; if (_hint == null) _hint = e.Hint; }
        }

        public EditText EditText => _editText ?? Children.OfType<ViewGroup>().SelectMany(g => g.Children).OfType<EditText>().FirstOrDefault();
        public string Hint { get => _hint; set => Notify(ref _hint, value); }
        public Java.Lang.ICharSequence HintFormatted { get => _hint == null ? null : new Java.Lang.String(_hint); set => Hint = value?.ToString(); }
        public string Error { get => _error; set { if (Notify(ref _error, value) && value != null) ErrorEnabled = true; } }
        public Java.Lang.ICharSequence ErrorFormatted { get => _error == null ? null : new Java.Lang.String(_error); set => Error = value?.ToString(); }
        public string HelperText { get => _helper; set => Notify(ref _helper, value); }
        public bool ErrorEnabled { get; set; }
        public bool CounterEnabled { get; set; }
        public int CounterMaxLength { get; set; }
        public bool PasswordVisibilityToggleEnabled { get; set; }
        /// <summary>
        /// An empty body, so the tint list is neither kept nor applied, unlike Material, which
        /// tints the toggle with it.
        /// </summary>
        public void SetPasswordVisibilityToggleTintList(ColorStateList tintList) { }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>Tabs: selecting one (Tab.Select, the host) tells the listeners.</summary>
    public class TabLayout : HorizontalScrollView
    {
        readonly List<Tab> _tabs = new List<Tab>();
        readonly List<IOnTabSelectedListener> _listeners = new List<IOnTabSelectedListener>();
        Tab _selected;

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int TabCount => _tabs.Count;
        public Tab NewTab() => new Tab(this);
        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;
        public void AddTab(Tab tab) => AddTab(tab, _tabs.Count == 0);
        public void AddTab(Tab tab, bool setSelected) { _tabs.Add(tab); if (setSelected) SelectTab(tab); }
        public void SelectTab(Tab tab)
        {
            if (tab == _selected) { foreach (var l in _listeners.ToList()) l.OnTabReselected(tab); return; }
            var old = _selected;
            _selected = tab;
            if (old != null) foreach (var l in _listeners.ToList()) l.OnTabUnselected(old);
            foreach (var l in _listeners.ToList()) l.OnTabSelected(tab);
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
        }
        public void AddOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Add(listener);
        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public interface IOnTabSelectedListener { void OnTabSelected(Tab tab); void OnTabUnselected(Tab tab); void OnTabReselected(Tab tab); }
        public class TabSelectedEventArgs : EventArgs { public TabSelectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout _parent;
            internal Tab(TabLayout parent) { _parent = parent; }
            public int Position => _parent._tabs.IndexOf(this);
            public bool IsSelected => _parent._selected == this;
            public string Text { get; private set; }
            public string ContentDescription { get; private set; }
            public View CustomView { get; private set; }
            public Drawable Icon { get; private set; }
            public Java.Lang.Object Tag { get; set; }
            public Tab SetText(string text) { Text = text; return this; }
            public Tab SetText(int resId) => SetText(global::Android.Content.Res.Resources.Instance.GetString(resId));
            public Tab SetContentDescription(string description) { ContentDescription = description; return this; }
            public Tab SetCustomView(View view) { CustomView = view; return this; }
            public Tab SetCustomView(int layoutResId) => SetCustomView(LayoutInflater.From(_parent.Context).Inflate(layoutResId, null));
            public Tab SetIcon(int resId) { Icon = new Drawable { ResourceId = resId }; return this; }
            public Tab SetIcon(Drawable icon) { Icon = icon; return this; }
            public void Select() => _parent.SelectTab(this);
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    /// <summary>Bottom tabs from its Menu; setting SelectedItemId (a tap) raises NavigationItemSelected.</summary>
    public class BottomNavigationView : FrameLayout
    {
        int _selected;
        readonly BottomNavigationMenuView _menuView;
        public BottomNavigationView(Context context) : this(context, null) { }
        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _menuView = new BottomNavigationMenuView(context);
            AddView(_menuView);
        }
        public IMenu Menu => _menuView.Menu;
        public int SelectedItemId
        {
            get => _selected;
            set
            {
                var item = Menu.FindItem(value);
                if (item == null) return;
                var args = new NavigationItemSelectedEventArgs(true, item);
                NavigationItemSelected?.Invoke(this, args);
                if (args.Handled || NavigationItemSelected == null) { _selected = value; RaisePropertyChanged(); }
            }
        }
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }

    public class BottomNavigationMenuView : LinearLayout
    {
        public BottomNavigationMenuView(Context context) : base(context) { }
        public BottomNavigationMenuView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        internal IMenu Menu { get; } = new Menu();
        public void UpdateMenuView() { }
    }

    public class BottomNavigationItemView : FrameLayout
    {
        public BottomNavigationItemView(Context context) : base(context) { }
        public BottomNavigationItemView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public MenuItemImpl ItemData { get; } = new MenuItemImpl();
        public void SetChecked(bool isChecked) => ItemData.IsChecked = isChecked;
        public class MenuItemImpl : Java.Lang.Object { public bool IsChecked { get; set; } }
    }
}

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetDialog : AndroidX.AppCompat.App.AppCompatDialog
    {
        public BottomSheetDialog(Context context) : base(context) { }
        /// <summary>
        /// The theme argument is ignored here, while Material's BottomSheetDialog styles the dialog
        /// with it.
        /// </summary>
        public BottomSheetDialog(Context context, int theme) : base(context) { }
    }
}

namespace Google.Android.Material.Button
{
    public class MaterialButton : AppCompatButton
    {
        public MaterialButton(Context context) : base(context) { }
        public MaterialButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public MaterialButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public Drawable Icon { get; set; }
    }
}

namespace Google.Android.Material.Internal
{
    public class CheckableImageButton : AppCompatImageButton
    {
        bool _checked;
        public CheckableImageButton(Context context) : base(context) { }
        public CheckableImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Checked { get => _checked; set => Notify(ref _checked, value); }
        public void Toggle() => Checked = !Checked;
    }
}
