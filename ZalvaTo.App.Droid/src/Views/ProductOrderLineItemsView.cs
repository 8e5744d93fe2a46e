/*
 * Shows one order line item as a pair of primary and secondary texts. The constructor inflates the
 * layout into this view. FindViews picks up both text views by id, and SetupBindings pushes the
 * view model's texts and accessibility label to them in one direction only.
 */
using Android.Util;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using Android.Views;
using View = Android.Views.View;
using ZalvaTo.App.Droid.Utils;

namespace ZalvaTo.App.Droid.Views
{
    public class ProductOrderLineItemsView : BaseLinearLayout<ProductOrderLineItemsViewModel>
    {
        private BodyTextView _primaryText;
        private BodyTextView _secondaryText;

        /// <summary>
        /// Views created in code pass null attributes, so both constructors run the same inflation.
        /// </summary>
        public ProductOrderLineItemsView(Android.Content.Context context) : this(context, null) { }

        public ProductOrderLineItemsView(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Inflate(context, Resource.Layout.merge_product_order_line_items_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _primaryText, Resource.Id.primary_text);
            view.FindView(ref _secondaryText, Resource.Id.secondary_text);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._primaryText.Text);
            this.OneWayBind(ViewModel, vm => vm.SecondaryText, v => v._secondaryText.Text);
            this.OneWayBind(ViewModel, vm => vm.ViewAccessibilityLabel, v => v.ContentDescription);
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            // The colour is read once rather than bound, so ViewModel must already be set here,
            // and a later change to the colour is not applied.
            _secondaryText.SetThemeBasedTextColorType(ViewModel.SecondaryTextColor);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // The whole row is announced as one item, using the ContentDescription bound from the
            // view model's label.
            this.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
    }
}
