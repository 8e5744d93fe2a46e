/*
 * A selectable credit card row that inflates its own layout, binds view model text, image and
 * visibility flags to the child views, and reports selection through ViewModel.OnCellSelected with
 * the model's SelectedIndex. Selection arrives by two paths: a check change on the radio button,
 * or a click made through an accessibility service. Only the radio button is exposed to
 * accessibility, carrying the combined description. The row itself is clickable only while the
 * system accessibility manager reports enabled, and that state is tracked through a listener
 * registered for as long as the view is attached.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.AccessibilityDelegates;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;
using static ZalvaTo.App.Droid.Extensions.ViewExtensions;
using Object = Java.Lang.Object;

namespace ZalvaTo.App.Droid.Views
{
    public class SelectableCreditCardView : BaseLinearLayout<SelectableCreditCardViewModel>, CompoundButton.IOnCheckedChangeListener, AccessibilityDelegates.IAccessibilityDelegate, AccessibilityManager.IAccessibilityStateChangeListener
    {
        /// <summary>
        /// Read to decide whether the row is clickable, and used to register this view for
        /// accessibility state changes.
        /// </summary>
        private AccessibilityManager _accessibilityManager;
        private BodyTextView _primaryTextview;
        private BodyTextView _secondaryTextview;
        private Caption2TextView _detailsTextview;
        private ImageView _creditCardImage;
        private View _dividerLine;
        public SMARadioButton SelectableViewRadioButton;

        public SelectableCreditCardView(Context context) : this(context, null)
        {
        }

        public SelectableCreditCardView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _accessibilityManager = context.GetSystemService(Context.AccessibilityService) as AccessibilityManager;

            // Inflating with this as root puts the layout's children directly inside this view,
            // where FindViews looks them up by id.
            LayoutInflater.From(context).Inflate(Resource.Layout.layout_view_selectable_credit_card, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            this.FindView(ref _primaryTextview, Resource.Id.Text_Primary);
            this.FindView(ref _secondaryTextview, Resource.Id.Text_Secondary);
            this.FindView(ref _detailsTextview, Resource.Id.Text_Details);
            this.FindView(ref _creditCardImage, Resource.Id.Image_CreditCard);
            this.FindView(ref SelectableViewRadioButton, Resource.Id.SelectableViewRadioButton);
            this.FindView(ref _dividerLine, Resource.Id.View_DividerLine);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._primaryTextview.Text);
            this.OneWayBind(ViewModel, vm => vm.SecondaryText, v => v._secondaryTextview.Text);
            this.OneWayBind(ViewModel, vm => vm.DetailsText, v => v._detailsTextview.Text);
            // The converter is built with the current _creditCardImage, so FindViews must already
            // have filled that field before bindings are set up.
            this.OneWayBind(ViewModel, vm => vm.CreditCardImage, v => v._creditCardImage, null, new Converters.StringToImageConverter(_creditCardImage, false));
            this.OneWayBind(ViewModel, vm => vm.HasDetailsText, v => v._detailsTextview.Visibility, null, new Converters.IsInvisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.AccessibilityDescription, v => v.SelectableViewRadioButton.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.IsLastSelectableViewInGroup, v => v._dividerLine.Visibility, null, new Converters.IsGoneConverter());
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            EnableCheckChangedEvent();

            // The delegate receives this view as its IAccessibilityDelegate, whose
            // OnViewClickedViaAccessibility handles the accessibility click path.
            this.SetAccessibilityDelegate(new ClickEventAccessibilityDelegate(this));
            SetupClickListener();
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            ThemeUtil.SetThemeBasedTextColorType(_detailsTextview, TextColorType.QUATERNARY);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Only the radio button is left focusable, and its ContentDescription is bound to
            // AccessibilityDescription, so a screen reader reads one description for the whole row
            // instead of each text and image.
            this.ImportantForAccessibility = ImportantForAccessibility.No;
            SelectableViewRadioButton.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _primaryTextview.ImportantForAccessibility = ImportantForAccessibility.No;
            _secondaryTextview.ImportantForAccessibility = ImportantForAccessibility.No;
            _detailsTextview.ImportantForAccessibility = ImportantForAccessibility.No;
            _creditCardImage.ImportantForAccessibility = ImportantForAccessibility.No;
            _dividerLine.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        public void EnableCheckChangedEvent()
        {
            SelectableViewRadioButton.SetOnCheckedChangeListener(this);
        }

        /// <summary>
        /// Detaching the listener lets a caller change the radio's checked state without
        /// OnCheckedChanged firing OnCellSelected; EnableCheckChangedEvent restores it.
        /// </summary>
        public void DisableCheckChangedEvent()
        {
            SelectableViewRadioButton.SetOnCheckedChangeListener(null);
        }

        private void SetupClickListener()
        {
            // With accessibility off, the row does not take clicks itself, so selection comes
            // through the radio button's check change.
            this.Clickable = _accessibilityManager.IsEnabled;
        }

        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            // Runs for both checking and unchecking, since isChecked is not read, and passes the
            // same SelectedIndex each time.
            ViewModel.OnCellSelected?.Invoke(ViewModel.SelectedIndex);
        }

        public void OnViewClickedViaAccessibility(View view)
        {
            ViewModel.OnCellSelected?.Invoke(ViewModel.SelectedIndex);
            // After selecting, the description is spoken so the user hears which card was chosen.
            AccessibilityUtil.Announce(Context, ViewModel.AccessibilityDescription, 0);
        }

        public void OnAccessibilityStateChanged(bool enabled)
        {
            // Keeps clickability in step when an accessibility service is turned on or off while
            // the view is attached.
            SetupClickListener();
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // The listener keeps a reference to this view through the system AccessibilityManager
            // for as long as it stays registered, so it is held only while the view is attached.
            _accessibilityManager.AddAccessibilityStateChangeListener(this);
            // State may have changed while detached, when no listener was registered, so
            // clickability is recomputed on attach.
            SetupClickListener();
        }

        protected override void OnDetachedFromWindow()
        {
            // Unregisters before detaching so the system manager no longer holds this view.
            _accessibilityManager.RemoveAccessibilityStateChangeListener(this);
            base.OnDetachedFromWindow();
        }
    }
}
