/*
 * Shows one billing line item from a BillingLineItemViewModel. The item layout is inflated into
 * this LinearLayout, and its child views are looked up into fields. The fields are then used to
 * bind view-model text, visibility, image and command, to color the value, to set accessibility,
 * and to give the view model a refocus callback. FindViews must fill the fields before the other
 * setup methods run, or they work on null views. SplitAccessibilityFocus picks one of two
 * accessibility layouts in both SetupBindings and SetupAccessibility.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class BillingLineItemView : BaseLinearLayout<BillingLineItemViewModel>
    {
        private BodyTextView _descriptionLabel;
        private BodyTextView _valueLabel;
        private Caption2TextView _detailsLabel;
        /// <summary>
        /// Outer container that is made one accessibility element when focus is not split.
        /// </summary>
        private LinearLayout _billingLineItemsLayoutContainer;
        /// <summary>
        /// Holds name and value; it is read as one element with its own description when focus is
        /// split.
        /// </summary>
        private View _nameAndValueContainer;

        private LinearLayout _mobileServiceLayout;
        private Caption2TextView _mobileServiceText;
        private ImageView _mobileServiceToolTipIcon;

        public BillingLineItemView(Context context) : this(context, null) { }

        public BillingLineItemView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this layout.
            LayoutInflater.From(context).Inflate(Resource.Layout.item_billing_line_item, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _descriptionLabel, Resource.Id.description);
            view.FindView(ref _valueLabel, Resource.Id.value);
            view.FindView(ref _detailsLabel, Resource.Id.details);

            view.FindView(ref _mobileServiceLayout, Resource.Id.mobileServiceLayout);
            view.FindView(ref _mobileServiceText, Resource.Id.mobileServiceText);
            view.FindView(ref _mobileServiceToolTipIcon, Resource.Id.mobileServiceToolTipIcon);

            view.FindView(ref _nameAndValueContainer, Resource.Id.billing_line_item_name_and_value_container);
            view.FindView(ref _billingLineItemsLayoutContainer, Resource.Id.billing_line_items_layout_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Every binding here is one-way, so the view never writes back to the view model.
            this.OneWayBind(ViewModel, vm => vm.Name, v => v._descriptionLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.ValueText, v => v._valueLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.LineNumberOrDescription, v => v._detailsLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.HasLineNumberOrDescription, v => v._detailsLabel.Visibility,
                null, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.MobileOnlyServiceText, v => v._mobileServiceText.Text);
            // The converter is given the icon view itself, so _mobileServiceToolTipIcon must
            // already be set by FindViews when this runs.
            this.OneWayBind(ViewModel, vm => vm.MobileOnlyServiceToolTipImage, v => v._mobileServiceToolTipIcon, null, new StringToImageConverter(_mobileServiceToolTipIcon, false));
            this.OneWayBind(ViewModel, vm => vm.HasMobileOnlyService, v => v._mobileServiceLayout.Visibility,
                null, new IsVisibleConverter());
            // A tap on the tooltip icon runs ShowMobileServiceInfo.
            this.BindCommand(ViewModel, vm => vm.ShowMobileServiceInfo, v => v._mobileServiceToolTipIcon);

            // When focus is not split, the whole item gets AccessibilityText and is read as a
            // single element. Otherwise the name-value container and the details label keep their
            // own text.
            if (!ViewModel.SplitAccessibilityFocus)
            {
                this.OneWayBind(ViewModel, vm => vm.AccessibilityText, v => v.ContentDescription);
            }

            this.OneWayBind(ViewModel, vm => vm.ToolTipAccessibilityText, v => v._mobileServiceToolTipIcon.ContentDescription);

            this.OneWayBind(ViewModel, vm => vm.TitleAndValueAccessibilityText, v => v._nameAndValueContainer.ContentDescription);
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            // The color comes from the view model once, at styling time, not through a binding.
            ThemeUtil.SetThemeBasedTextColorType(_valueLabel, ViewModel.ValueTextColor);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // This must agree with the branch in SetupBindings, so the elements given focus are
            // the ones that were given descriptions.
            if (ViewModel.SplitAccessibilityFocus)
            {
                _nameAndValueContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
                _detailsLabel.ImportantForAccessibility = ImportantForAccessibility.Yes;
            }
            else
            {
                _billingLineItemsLayoutContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            }

            // The mobile-service views can take focus in both modes.
            _mobileServiceText.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _mobileServiceToolTipIcon.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _mobileServiceLayout.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model calls this after the info overlay to move accessibility focus back to
            // the tooltip icon.
            ViewModel.ReturnFocusToButton = () =>
            {
                AccessibilityUtil.Focus(_mobileServiceToolTipIcon, true, 2000); // Give voice over the command to focus with delay to allow the overlay screen to be visible
            };
        }

    }
}
