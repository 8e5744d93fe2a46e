// Stand-in for Mono.Android's Android.Widget, Android.Text (with Style and Method) and Android.InputMethodServices.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    /// <summary>
    /// Imitates Android widget, text and span classes for code that runs without a device. Views
    /// keep their state in plain fields, and TextView text edits pass through one change method
    /// that calls watchers, events and property notifications in turn. Many drawing, layout and
    /// styling calls store a value or do nothing.
    /// </summary>
    public enum ToastLength { Short = 0, Long = 1 }
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class Toast : Java.Lang.Object
    {
        string _text;
        public Toast(Context context) { }
        Toast() { }
        public ToastLength Duration { get; set; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { _text = text };
        public static Toast MakeText(Context context, ICharSequence text, ToastLength duration) => new Toast { _text = text?.ToString() };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast { _text = context.GetString(resId) };
        /// <summary>
        /// Gravity and offsets are ignored. On Android they place the toast on screen.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        public View View { get; set; }
        public void Show() => ActivityHost.ShowMessage(_text ?? string.Join(" ", View.TextsOf(View)));
        /// <summary>
        /// Does nothing here. On Android this hides a toast that is showing or queued.
        /// </summary>
        public void Cancel() { }
    }

    public class TextView : View
    {
        ICharSequence _text = new Java.Lang.String("");
        string _hint, _error;
        List<ITextWatcher> _watchers;
        IOnEditorActionListener _editorListener;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs == null) return;
            var text = Resources.Resolve(attrs.GetAttributeValue(AndroidNs, "text"));
            if (text != null) _text = new Java.Lang.String(text);
            _hint = Resources.Resolve(attrs.GetAttributeValue(AndroidNs, "hint"));
            if (attrs.GetAttributeValue(AndroidNs, "inputType") is string type && type.Contains("number")) InputType = InputTypes.ClassNumber;
        }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Text { get => _text.ToString(); set => TextFormatted = new Java.Lang.String(value); }
        public ICharSequence TextFormatted
        {
            get => _text;
            set
            {
                var before = _text.ToString();
                var now = value ?? new Java.Lang.String("");
                // Setting text equal to the current text raises no watcher callbacks or events
                // here. On Android, setText notifies watchers even when the text is unchanged.
                if (before == now.ToString()) { _text = now; return; }
                Change(now, 0, before.Length, now.Length());
            }
        }
        // Announces an edit of the range start..start+before replaced by count characters, as Android's watchers get it.
        void Change(ICharSequence now, int start, int before, int count)
        {
            foreach (var w in Watchers) w.BeforeTextChanged(_text, start, before, count);
            _text = now;
            OnTextChanged(now, start, before, count);
            foreach (var w in Watchers) w.OnTextChanged(now, start, before, count);
            TextChanged?.Invoke(this, new TextChangedEventArgs(now, start, before, count));
            // Bindings follow TextChanged, so they see the text before AfterTextChanged runs.
            RaisePropertyChanged(nameof(Text));
            RaisePropertyChanged(nameof(TextFormatted));
            var editable = new Editable(this);
            foreach (var w in Watchers) w.AfterTextChanged(editable);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
        }
        IEnumerable<ITextWatcher> Watchers => _watchers?.ToList() ?? Enumerable.Empty<ITextWatcher>();
        public string Hint { get => _hint; set => Notify(ref _hint, value); }
        public ICharSequence HintFormatted { get => _hint == null ? null : new Java.Lang.String(_hint); set => Hint = value?.ToString(); }
        public string Error { get => _error; set => Notify(ref _error, value); }
        public ICharSequence ErrorFormatted { get => _error == null ? null : new Java.Lang.String(_error); set => Error = value?.ToString(); }
        public int Length() => Text.Length;
        public virtual void SetText(ICharSequence text, BufferType type) => TextFormatted = text;
        public void SetText(string text, BufferType type) => Text = text;
        public void SetText(int resid) => Text = Context.GetString(resid);
        public void Append(string text) => Change(new Java.Lang.String(Text + text), Text.Length, 0, text.Length);
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public void SetRawInputType(InputTypes type) => InputType = type;
        public ImeAction ImeOptions { get; set; }
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public Typeface Typeface { get; set; }
        public void SetTypeface(Typeface tf, [GeneratedEnum] TypefaceStyle style) => Typeface = tf;
        public void SetTypeface(Typeface tf) => Typeface = tf;
        public PaintFlags PaintFlags { get; set; }
        public TextPaint Paint { get; } = new TextPaint();
        public float TextSize { get; set; } = 14f;
        /// <summary>
        /// The unit is ignored and the size is stored as given. On Android the size is converted to
        /// pixels, and TextSize reads back in pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public Color CurrentTextColor { get; private set; }
        public ColorStateList TextColors { get; private set; }
        public void SetTextColor(Color color) { CurrentTextColor = color; TextColors = ColorStateList.ValueOf(color); }
        public void SetTextColor(ColorStateList colors) { TextColors = colors; CurrentTextColor = new Color(colors?.DefaultColor ?? 0); }
        public int MaxLines { get; set; } = int.MaxValue;
        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
        /// <summary>
        /// Ignored in this stub. On Android this installs an all-caps transformation for display.
        /// </summary>
        public void SetAllCaps(bool allCaps) { }
        public bool LinksClickable { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        public ITransformationMethod TransformationMethod { get; set; }
        /// <summary>
        /// The filters are stored but never applied. On Android, setText and typing run the
        /// filters, so a length filter truncates the text.
        /// </summary>
        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? Array.Empty<IInputFilter>();
        IInputFilter[] _filters = Array.Empty<IInputFilter>();
        /// <summary>
        /// Both overloads keep no drawables. On Android they draw the drawables beside the text.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) { }
        public void AddTextChangedListener(ITextWatcher watcher) => (_watchers ??= new List<ITextWatcher>()).Add(watcher);
        public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers?.Remove(watcher);
        public void SetOnEditorActionListener(IOnEditorActionListener listener) => _editorListener = listener;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

        /// <summary>What the keyboard's action key does (the host calls it for "enter").</summary>
        public void OnEditorAction(ImeAction actionCode)
        {
            if (_editorListener?.OnEditorAction(this, actionCode, null) == true) return;
            EditorAction?.Invoke(this, new EditorActionEventArgs(true, actionCode, null));
        }

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
        public interface IOnEditorActionListener { bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e); }
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int SelectionStart { get; private set; }
        public void SetSelection(int index) => SelectionStart = index;
        /// <summary>
        /// The stop index is dropped, and no index is range-checked here. On Android, an index
        /// outside the text throws IndexOutOfBoundsException.
        /// </summary>
        public void SetSelection(int start, int stop) => SelectionStart = start;
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class MultiAutoCompleteTextView : AutoCompleteTextView
    {
        public MultiAutoCompleteTextView(Context context) : base(context) { }
        public MultiAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { Clickable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Chronometer : TextView
    {
        public Chronometer(Context context) : base(context) { }
        public Chronometer(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context) { }
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Checked { get => _checked; set => Notify(ref _checked, value); }
        bool _checked;
    }

    public abstract class CompoundButton : Button
    {
        bool _checked;
        IOnCheckedChangeListener _listener;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { _checked = attrs?.GetAttributeValue(AndroidNs, "checked") == "true"; }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                _listener?.OnCheckedChanged(this, value);
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                RaisePropertyChanged();
            }
        }
        public bool IsChecked => Checked;
        public virtual void SetChecked(bool value) => Checked = value;
        public virtual void Toggle() => Checked = !Checked;
        public override bool PerformClick() { if (!Enabled) return false; Toggle(); base.PerformClick(); return true; }
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => _listener = listener;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public void SetButtonDrawable(int resId) { }
        public void SetButtonDrawable(Drawable drawable) { }

        public interface IOnCheckedChangeListener { void OnCheckedChanged(CompoundButton buttonView, bool isChecked); }
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override void Toggle() { if (!Checked) base.Toggle(); }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ColorStateList ThumbTintList { get; set; }
        public ColorStateList TrackTintList { get; set; }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Drawable { get; private set; }
        public ScaleType ScaleType { get; set; }
        public void SetImageResource(int resId) => Drawable = resId == 0 ? null : new Drawable { ResourceId = resId };
        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);
        /// <summary>
        /// The color filters are not stored. On Android they tint the drawn image.
        /// </summary>
        public void SetColorFilter(Color color) { }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        public void SetColorFilter(ColorFilter cf) { }
    }

    public enum ScaleType { Matrix, FitXy, FitStart, FitCenter, FitEnd, Center, CenterCrop, CenterInside }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { Clickable = true; }
    }

    public class Space : View
    {
        public Space(Context context) : base(context) { }
        public Space(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        int _progress;
        /// <summary>
        /// Any value is stored. On Android, setProgress clamps the value to the range 0 to Max.
        /// </summary>
        public int Progress { get => _progress; set => Notify(ref _progress, value); }
        public int Max { get; set; } = 100;
        public Drawable ProgressDrawable { get; set; }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Foreground { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = attrs?.GetAttributeValue(AndroidNs, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
        }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public ShowDividers ShowDividers { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    [Flags] public enum ShowDividers { None = 0, Beginning = 1, Middle = 2, End = 4 }
    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15 }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void SetGravity(GravityFlags gravity) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            /// <summary>
            /// Rules are discarded in this stub. On Android they position the child relative to the
            /// parent or its siblings.
            /// </summary>
            public void AddRule(LayoutRules verb) { }
            public void AddRule(LayoutRules verb, int subject) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// The offsets are stored without clamping. On Android, ScrollView keeps the scroll
        /// position within the child's bounds.
        /// </summary>
        public void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }
        public void ScrollBy(int x, int y) { ScrollX += x; ScrollY += y; }
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        public void SmoothScrollBy(int dx, int dy) => ScrollBy(dx, dy);
    }

    /// <summary>
    /// Derives from ScrollView here, so it also passes an is-ScrollView check. On Android,
    /// HorizontalScrollView derives from FrameLayout.
    /// </summary>
    public class HorizontalScrollView : ScrollView
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void Check(int id) { foreach (var r in Children.OfType<RadioButton>()) r.Checked = r.Id == id; }
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);
            if (child is RadioButton r) r.CheckedChange += (s, e) => { if (e.IsChecked) foreach (var o in Children.OfType<RadioButton>()) if (o != r) o.Checked = false; };
        }
    }

    public interface IAdapter { int Count { get; } }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public event EventHandler DataSetChanged;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool IsEnabled(int position) => true;
        public void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    /// <summary>An adapter over a list of items shown with their ToString().</summary>
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly int _resource;
        protected readonly List<object> Items;
        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, new List<T>()) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) { Context = context; _resource = textViewResourceId; Items = objects.Cast<object>().ToList(); }
        /// <summary>
        /// The array is copied into a growable list, so Add and Clear work. On Android, an adapter
        /// built from an array wraps a fixed-size list, and add or clear throws
        /// UnsupportedOperationException.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, (IList<T>)objects) { }
        public Context Context { get; }
        public override int Count => Items.Count;
        public override T this[int position] => Items[position] is T item ? item : default;
        public new virtual T GetItem(int position) => this[position];
        public override long GetItemId(int position) => position;
        public void Add(T item) { Items.Add(item); NotifyDataSetChanged(); }
        public void AddAll(System.Collections.ICollection items) { Items.AddRange(items.Cast<object>()); NotifyDataSetChanged(); }
        public void Clear() { Items.Clear(); NotifyDataSetChanged(); }
        /// <summary>
        /// Ignored here. On Android this layout is inflated for drop-down rows.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }
        /// <summary>
        /// The layout resource given to the constructor is never inflated. Each row is a plain
        /// TextView showing the item's ToString(), whereas Android inflates that resource.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView as TextView ?? new TextView(Context);
            view.Text = Items[position]?.ToString();
            return view;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public IOnItemSelectedListener OnItemSelectedListener { get; set; }
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        protected void RaiseItemSelected(View view, int position)
        {
            OnItemSelectedListener?.OnItemSelected(this, view, position, position);
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, position));
        }

        public interface IOnItemSelectedListener
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class NothingSelectedEventArgs : EventArgs { }
        public class ItemClickEventArgs : ItemSelectedEventArgs { public ItemClickEventArgs(AdapterView p, View v, int pos, long id) : base(p, v, pos, id) { } }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public abstract T Adapter { get; set; }
    }

    /// <summary>A drop-down: selecting a position (SetSelection, the host) raises ItemSelected.</summary>
    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        ISpinnerAdapter _adapter;
        int _selected = -1, _notified = -1;
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        public override ISpinnerAdapter Adapter
        {
            get => _adapter;
            set { _adapter = value; if (value != null && value.Count > 0) ActivityHost.Post(() => SetSelection(System.Math.Max(_selected, 0))); }
        }
        public int SelectedItemPosition => _selected;
        public Java.Lang.Object SelectedItem => _selected >= 0 ? (_adapter as BaseAdapter)?.GetItem(_selected) : null;
        public void SetSelection(int position)
        {
            if (_adapter == null || position < 0 || position >= _adapter.Count) return;
            _selected = position;
            // As on Android, the listener hears of the selection after the next layout, once per change.
            ActivityHost.Post(() =>
            {
                if (_notified == _selected) return;
                _notified = _selected;
                RaiseItemSelected((_adapter as BaseAdapter)?.GetView(_selected, null, this), _selected);
            });
        }
        public void SetSelection(int position, bool animate) => SetSelection(position);
    }

    public class ListView : AdapterView<IListAdapter>
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public override IListAdapter Adapter { get; set; }
    }
}

namespace Android.InputMethodServices
{
    public class ExtractEditText : Android.Widget.EditText
    {
        public ExtractEditText(Context context) : base(context) { }
        public ExtractEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, TextFlagCapCharacters = 4096, TextFlagCapWords = 8192,
        TextFlagCapSentences = 16384, TextFlagMultiLine = 131072, TextFlagNoSuggestions = 524288, TextVariationEmailAddress = 32,
        TextVariationPassword = 128, TextVariationVisiblePassword = 144, NumberFlagSigned = 4096, NumberFlagDecimal = 8192, NumberVariationPassword = 16
    }

    [Flags] public enum SpanTypes { InclusiveExclusive = 17, InclusiveInclusive = 18, ExclusiveExclusive = 33, ExclusiveInclusive = 34 }
    [Flags] public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public interface ISpanned : ICharSequence { }
    public interface ISpannable : ISpanned { void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags); void RemoveSpan(Java.Lang.Object what); }
    public interface IEditable : ISpannable { void Clear(); IEditable Append(ICharSequence text); IEditable Replace(int st, int en, ICharSequence text); }

    public interface ITextWatcher
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(ICharSequence text, int start, int before, int after) { Text = text?.ToString() ?? ""; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public class SpannableString : Java.Lang.Object, ISpannable
    {
        internal readonly List<(Java.Lang.Object What, int Start, int End)> Spans = new List<(Java.Lang.Object, int, int)>();
        readonly string _text;
        public SpannableString(string source) { _text = source ?? ""; }
        public SpannableString(ICharSequence source) : this(source?.ToString()) { if (source is SpannableString s) Spans.AddRange(s.Spans); }
        public char CharAt(int index) => _text[index];
        public int Length() => _text.Length;
        public override string ToString() => _text;
        /// <summary>
        /// Flags are ignored and start and end are not checked. On Android, a span outside the text
        /// throws IndexOutOfBoundsException.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end));
        public void RemoveSpan(Java.Lang.Object what) => Spans.RemoveAll(s => s.What == what);
        public T[] GetSpans<T>(int start, int end) => Spans.Where(s => s.Start < end && s.End > start).Select(s => s.What).OfType<T>().ToArray();
    }

    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        readonly System.Text.StringBuilder _text;
        readonly List<(Java.Lang.Object What, int Start, int End)> _spans = new List<(Java.Lang.Object, int, int)>();
        public SpannableStringBuilder() { _text = new System.Text.StringBuilder(); }
        public SpannableStringBuilder(string text) { _text = new System.Text.StringBuilder(text); }
        public SpannableStringBuilder(ICharSequence text) : this(text?.ToString()) { }
        public SpannableStringBuilder(string text, int start, int end) : this(text?.Substring(start, end - start)) { }
        public char CharAt(int index) => _text[index];
        public int Length() => _text.Length;
        public override string ToString() => _text.ToString();
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => _spans.Add((what, start, end));
        public void RemoveSpan(Java.Lang.Object what) => _spans.RemoveAll(s => s.What == what);
        public SpannableStringBuilder Append(string text) { _text.Append(text); return this; }
        public SpannableStringBuilder Append(ICharSequence text) { _text.Append(text?.ToString()); return this; }
        public SpannableStringBuilder Append(ICharSequence text, Java.Lang.Object what, SpanTypes flags) { var s = _text.Length; Append(text); SetSpan(what, s, _text.Length, flags); return this; }
        IEditable IEditable.Append(ICharSequence text) => Append(text);
        /// <summary>
        /// Spans keep their stored offsets when text is replaced or appended. On Android, the
        /// builder moves spans along with the edited text.
        /// </summary>
        public IEditable Replace(int st, int en, ICharSequence text) { _text.Remove(st, en - st).Insert(st, text?.ToString()); return this; }
        public void Clear() => _text.Clear();
    }

    /// <summary>A TextView's text as an editable: edits go back to the view.</summary>
    sealed class Editable : Java.Lang.Object, IEditable
    {
        readonly Widget.TextView _view;
        public Editable(Widget.TextView view) { _view = view; }
        public char CharAt(int index) => _view.Text[index];
        public int Length() => _view.Text.Length;
        public override string ToString() => _view.Text;
        /// <summary>
        /// Spans set through this view-backed editable are dropped.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }
        public void RemoveSpan(Java.Lang.Object what) { }
        public void Clear() => _view.Text = "";
        public IEditable Append(ICharSequence text) { _view.Text += text?.ToString(); return this; }
        public IEditable Replace(int st, int en, ICharSequence text) { _view.Text = _view.Text.Remove(st, en - st).Insert(st, text?.ToString() ?? ""); return this; }
    }

    public static class Html
    {
        /// <summary>The text of the HTML, tags dropped, breaks and paragraphs kept as new lines.</summary>
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);
        /// <summary>
        /// The flags are ignored and no spans are produced, so bold, links and other markup become
        /// plain text. On Android, the result carries style and URL spans.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var text = Regex.Replace(source ?? "", @"<br\s*/?>|</p>|</li>|</div>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", "");
            return new SpannableString(WebUtility.HtmlDecode(text).Trim('\n'));
        }
    }

    public class TextPaint : Paint
    {
        public int LinkColor { get; set; }
    }

    public interface IInputFilter { }
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
        public enum TruncateAt { Start, Middle, End, Marquee }
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object { public virtual void UpdateDrawState(TextPaint tp) { } }
    public abstract class MetricAffectingSpan : CharacterStyle { public abstract void UpdateMeasureState(TextPaint p); }
    public abstract class ClickableSpan : CharacterStyle { public abstract void OnClick(View widget); }
    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }
        public string URL { get; }
        public override void OnClick(View widget) => widget.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(URL)));
    }
    public class ForegroundColorSpan : CharacterStyle { public ForegroundColorSpan(Color color) { } public ForegroundColorSpan(int color) { } }
    /// <summary>
    /// The style and size arguments of these spans are discarded. On Android, the spans keep them
    /// and apply them when text is measured and drawn.
    /// </summary>
    public class StyleSpan : MetricAffectingSpan { public StyleSpan(TypefaceStyle style) { } public override void UpdateMeasureState(TextPaint p) { } }
    public class AbsoluteSizeSpan : MetricAffectingSpan { public AbsoluteSizeSpan(int size, bool dip = false) { } public override void UpdateMeasureState(TextPaint p) { } }
    public class RelativeSizeSpan : MetricAffectingSpan { public RelativeSizeSpan(float proportion) { } public override void UpdateMeasureState(TextPaint p) { } }
    public class UnderlineSpan : CharacterStyle { }
    public class BulletSpan : Java.Lang.Object { public BulletSpan() { } public BulletSpan(int gapWidth) { } public BulletSpan(int gapWidth, Color color) { } public BulletSpan(int gapWidth, Color color, int bulletRadius) { } }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }
    public interface ITransformationMethod { }
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod { public static IMovementMethod Instance { get; } = new LinkMovementMethod(); }
    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod { public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod(); }
    public class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod { public static HideReturnsTransformationMethod Instance { get; } = new HideReturnsTransformationMethod(); }
    /// <summary>
    /// The accepted characters are ignored. On Android, the returned listener lets only those
    /// characters be typed.
    /// </summary>
    public class DigitsKeyListener : Java.Lang.Object { public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(); }
}
