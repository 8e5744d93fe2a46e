/*
 * Shows a payment method panel. It inflates its layout, looks up the child widgets and binds them
 * one way to a PaymentMethodViewModel for the title, description, nested payment information and
 * button texts. Two commands are bound, one to the edit link and one to the manage button, and a
 * single view model flag drives the visibility of both. The view model's
 * OnManagePaymentButtonClicked callback is pointed at a method that opens the manage payment
 * screen. FindViews must fill the fields before the bindings, accessibility or actions touch them.
 */
namespace ZalvaTo.App.Droid.Views
{
    using Android.Content;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using ZalvaTo.App.Droid.Activities;
    using ZalvaTo.App.Droid.Converters;
    using ZalvaTo.App.Droid.Extensions;
    using ZalvaTo.Lib.Core.ViewModels.Views;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using ReactiveUI;

    public class PaymentMethodView : BaseLinearLayout<PaymentMethodViewModel>
    {
        private Title2TextView _paymentMethodText;
        private BodyTextView _paymentDescription;
        private LinearLayout _paymentMethodLayout;
        private PaymentInformationView _paymentMethodView;
        private LinkTextView _editPaymentMethodTextview;
        private LinearLayout _editPaymentButtonContainer;
        private Button _managePaymentButton;

        public PaymentMethodView(Context context)
            : this(context, null)
        {
        }
        public PaymentMethodView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflates the layout with this view as its root, so the widgets FindViews looks up
            // become this view's children.
            LayoutInflater.From(context)
                          .Inflate(Resource.Layout.widget_payment_method, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _paymentMethodText, Resource.Id.paymentMethodText);
            view.FindView(ref _paymentMethodLayout, Resource.Id.paymentMethodLayout);
            view.FindView(ref _paymentDescription, Resource.Id.paymentDescription);
            view.FindView(ref _paymentMethodView, Resource.Id.paymentMethodView);
            view.FindView(ref _editPaymentMethodTextview, Resource.Id.editPaymentMethodTextView);
            view.FindView(ref _editPaymentButtonContainer, Resource.Id.editPaymentButtonContainer);
            view.FindView(ref _managePaymentButton, Resource.Id.managePaymentButton);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel,
                vm => vm.PaymentMethodTitle,
                v => v._paymentMethodText.Text);

            this.OneWayBind(ViewModel,
                vm => vm.PaymentMethodDescription,
                v => v._paymentDescription.Text);

            // Hands the nested view model to the embedded information view rather than binding its
            // fields here.
            this.OneWayBind(ViewModel,
                vm => vm.PaymentInformationViewModel,
                v => v._paymentMethodView.ViewModel);

            this.OneWayBind(ViewModel,
                vm => vm.EditPaymentButtonText,
                v => v._editPaymentMethodTextview.LinkText);

            // Adds the command binding to the view model's LocalDisposables, so it is released
            // when that collection is disposed.
            this.BindCommand(ViewModel,
                vm => vm.EditPaymentMethodCommand,
                v => v._editPaymentMethodTextview)
                .DisposeWith(ViewModel?.LocalDisposables);

            // The edit link and the manage button both follow ShowManagePaymentButton. The link
            // goes through IsGoneConverter and the button through IsVisibleConverter.
            this.OneWayBind(ViewModel,
                vm => vm.ShowManagePaymentButton,
                v => v._editPaymentMethodTextview.Visibility,
                 vmToViewConverterOverride: new IsGoneConverter());

            this.BindCommand(ViewModel,
                vm => vm.ManagePaymentMethodCommand,
                v => v._managePaymentButton)
                .DisposeWith(ViewModel?.LocalDisposables);

            this.OneWayBind(ViewModel,
                 vm => vm.ManagePaymentButtonText,
                 v => v._managePaymentButton.Text);

            this.OneWayBind(ViewModel,
                 vm => vm.ShowManagePaymentButton,
                 v => v._managePaymentButton.Visibility,
                  vmToViewConverterOverride: new IsVisibleConverter());
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Leaves the container out of the accessibility tree and keeps the title and
            // description in, so each is reached as its own item.
            _paymentMethodLayout.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodText.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _paymentDescription.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Dereferences ViewModel, so a view model must already be set when this runs.
            ViewModel.OnManagePaymentButtonClicked = NavigateToManagePaymentsScreen;
        }

        private void NavigateToManagePaymentsScreen()
        {
            // Builds the intent with the activity's own factory and starts it from this view's
            // context.
            var intent = ManagePaymentMethodActivity.NewIntent(Context);
            Context.StartActivity(intent);
        }
    }
}
