/*
 * Shows autopay details in an Android layout: the view inflates its layout into itself, looks up a
 * payment information view plus a next-payment label and value, and pushes view model properties
 * to them through one-way bindings.
 */
using System.Reactive.Linq;
using ReactiveUI;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Views.Accessibility;

using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Extensions;

namespace ZalvaTo.App.Droid.Views
{
    public class AutoPayDetailsView : BaseLinearLayout<AutoPayDetailsViewModel>
    {
        Caption2TextView _nextPaymentDate;
        BodyTextView _nextPaymentDateText;
        PaymentInformationView _paymentInformationView;

        /// <summary>
        /// Chains with null attributes so views built in code and from XML share one inflation
        /// path.
        /// </summary>
        public AutoPayDetailsView(Context context) : this(context, null) { }
        public AutoPayDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated views as children of this layout.
            LayoutInflater.From(context).Inflate(Resource.Layout.fragment_autopay_details_screen, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _paymentInformationView, Resource.Id.PaymentInformationView);
            view.FindView(ref _nextPaymentDate, Resource.Id.NextPaymentDateUnderlyingBodyText);
            view.FindView(ref _nextPaymentDateText, Resource.Id.NextPaymentDateText);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // Each binding reads a field assigned in FindViews, so those lookups must have
            // succeeded before bindings apply.
            this.OneWayBind(ViewModel, vm => vm.NextPaymentText, v => v._nextPaymentDateText.Text);
            this.OneWayBind(ViewModel, vm => vm.NextPaymentValue, v => v._nextPaymentDate.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentInformationViewModel, v => v._paymentInformationView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.NextPaymentAccessibilityLabel, v => v._nextPaymentDateText.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Screen readers skip the date value, leaving the label, whose content description
            // comes from NextPaymentAccessibilityLabel, to be announced.
            _nextPaymentDate.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
