/*
 * An Android LinearLayout that shows the next payment's title, date and details plus a button to
 * start a payment, all fed by an AddNextPaymentViewModel. The constructor inflates the layout into
 * this view. FindViews resolves the child widgets, SetupBindings pushes view-model text and
 * visibility into them, and SetupActions gives the view model a callback that opens the manual
 * payment amount screen.
 */
using System.Reactive.Disposables;
using ReactiveUI;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Content;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Components.TextViews;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Activities;

namespace ZalvaTo.App.Droid.Views
{
    public class AddNextPaymentView : BaseLinearLayout<AddNextPaymentViewModel>
    {
        BodyTextView _nextPaymentTitleText;
        Title1TextView _nextPaymentDateText;
        BodyTextView _nextPaymentDetailsText;

        LinearLayout _nextPaymentContainer;
        SMAPrimaryButton _makePaymentButton;

        public AddNextPaymentView(Context context) : this(context, null) { }

        public AddNextPaymentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the layout's children directly to this view, so
            // the ids looked up in FindViews must exist in that layout.
            LayoutInflater.From(context).Inflate(Resource.Layout.add_new_next_payment_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _nextPaymentTitleText, Resource.Id.next_payment_title);
            view.FindView(ref _nextPaymentDateText, Resource.Id.next_payment_date);
            view.FindView(ref _nextPaymentDetailsText, Resource.Id.next_payment_details);

            view.FindView(ref _nextPaymentContainer, Resource.Id.add_new_next_payment_container);
            view.FindView(ref _makePaymentButton, Resource.Id.add_new_next_payment_cta);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Only the command binding is tied to the view model's LocalDisposables; the one-way
            // bindings below are not disposed here.
            this.BindCommand(ViewModel, vm => vm.MakePaymentCommand, v => v._makePaymentButton).DisposeWith(ViewModel?.LocalDisposables);

            this.OneWayBind(ViewModel, vm => vm.NextPaymentTitleText, v => v._nextPaymentTitleText.Text);
            this.OneWayBind(ViewModel, vm => vm.NextPaymentDateText, v => v._nextPaymentDateText.Text);
            this.OneWayBind(ViewModel, vm => vm.NextPaymentDetailsText, v => v._nextPaymentDetailsText.Text);
            // The container's ContentDescription comes from the accessibility label rather than
            // the visible texts.
            this.OneWayBind(ViewModel, vm => vm.NextPaymentDateAccessibilityLabel, v => v._nextPaymentContainer.ContentDescription);

            this.OneWayBind(ViewModel, vm => vm.MakePaymentButtonText, v => v._makePaymentButton.Text);
            // IsVisibleConverter turns the HasMakePaymentCTA flag into the button's Visibility
            // value.
            this.OneWayBind(ViewModel, vm => vm.HasMakePaymentCTA, v => v._makePaymentButton.Visibility, new IsVisibleConverter());
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // Makes the container focusable by accessibility services, so the content description
            // bound above is announced.
            _nextPaymentContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // ViewModel is used without a null check here, so it must be set before SetupActions
            // runs.
            ViewModel.OnMakePayment = NavigateToPaymentAmountScreen;
        }

        void NavigateToPaymentAmountScreen()
        {
            var intent = ManualPaymentAmountActivity.NewIntent(Context);
            Context.StartActivity(intent);
        }
    }
}
