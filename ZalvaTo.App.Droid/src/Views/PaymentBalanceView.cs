/*
 * Shows a payment's description, amount and optional extra fees as a linear layout driven by a
 * PaymentBalanceViewModel. The constructor inflates the layout into this view, and FindViews
 * stores its children in fields. SetupBindings then pushes view-model text and flags into those
 * children, and SetupAccessibility makes screen readers treat the whole view as one element. Both
 * of those setup methods use the fields, so they rely on FindViews having run first.
 */
using System.Reactive.Disposables;
using Android.Content;
using Android.Util;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using AView = Android.Views.View;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Extensions;

namespace ZalvaTo.App.Droid.Views
{
    public class PaymentBalanceView : BaseLinearLayout<PaymentBalanceViewModel>
    {
        /// <summary>
        /// Passes null attributes, so a view created in code runs the same inflation as one created
        /// from XML.
        /// </summary>
        public PaymentBalanceView(Context context) : this(context, null)
        {
        }

        public PaymentBalanceView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Because this view is passed as the root, the layout's children are attached directly
            // to it, which is where FindViews looks them up.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_payment_balance, this);
        }

        protected override void FindViews(AView view)
        {
            base.FindViews(view);

            view.FindView(ref _descriptionText, Resource.Id.descriptionText);
            view.FindView(ref _amountText, Resource.Id.amountText);
            view.FindView(ref _additionalFeesText, Resource.Id.additionalFeesText);
            view.FindView(ref _paymentDetailsIndentedBottomDivider, Resource.Id.paymentDetailsIndentedBottomDivider);
            view.FindView(ref _bordersContainer, Resource.Id.bordersContainer);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.DescriptionText, v => v._descriptionText.Text);
            this.OneWayBind(ViewModel, vm => vm.AmountText, v => v._amountText.Text);
            // The view's ContentDescription carries the spoken text for the whole row, since the
            // child text views are hidden from accessibility below.
            this.OneWayBind(ViewModel, vm => vm.AccessibilityText, v => v.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.AdditionalFeesText, v => v._additionalFeesText.Text);
            this.OneWayBind(ViewModel, vm => vm.HasAdditionalFees, v => v._additionalFeesText.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasBottomBorder, v => v._paymentDetailsIndentedBottomDivider.Visibility, new IsVisibleConverter());
            // The flag states when borders are hidden, so it goes through IsGoneConverter rather
            // than the IsVisibleConverter used above.
            this.OneWayBind(ViewModel, vm => vm.HideAllBorders, v => v._bordersContainer.Visibility, new IsGoneConverter());
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Marking only the container as important makes a screen reader focus the row once and
            // read its ContentDescription instead of each text separately.
            ImportantForAccessibility = ImportantForAccessibility.Yes;
            _descriptionText.ImportantForAccessibility = ImportantForAccessibility.No;
            _amountText.ImportantForAccessibility = ImportantForAccessibility.No;
            _additionalFeesText.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        private BodyTextView _descriptionText;
        private Title2TextView _amountText;
        private Caption2TextView _additionalFeesText;
        private AView _paymentDetailsIndentedBottomDivider;
        private AView _bordersContainer;
    }
}
