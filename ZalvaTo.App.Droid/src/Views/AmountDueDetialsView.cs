/*
 * Shows an amount-due card with a bold title, an amount, a description and a make-payment button.
 * The view inflates its own layout in the constructor and looks up its child views. Bindings copy
 * text, colors, an accessibility description and the button's visibility from the view model. The
 * button command is tied to the view model's disposables. When the view model raises
 * OnMakePayment, the view opens the manual payment amount screen. For screen readers, the balance
 * container is read as one item through its bound content description, and the title and amount
 * inside it are hidden.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using KiteAndroidLibrary.Controls;
using ReactiveUI;
using System.Reactive.Disposables;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;

using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class AmountDueDetialsView : BaseLinearLayout<AmountDueDetailsViewModel>
    {
        private LinearLayout _billingStatmentLayout;
        private LinearLayout _balanceContainer;
        private BodyTextView _balanceTitle;
        private Title1TextView _balanceAmountValue;
        private Caption2TextView _balanceDescription;
        private KiteButtonPrimary _makePaymentButton;

        public AmountDueDetialsView(Context context) : this(context, null)
        {
        }

        public AmountDueDetialsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflating with this as the root attaches the layout's children to this view, so
            // FindViews can look them up from here.
            LayoutInflater.From(context).Inflate(Resource.Layout.amount_due_details_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _billingStatmentLayout, Resource.Id.billingStatmentLayout);
            view.FindView(ref _balanceContainer, Resource.Id.balance_container);
            view.FindView(ref _balanceTitle, Resource.Id.balance_title);
            view.FindView(ref _balanceAmountValue, Resource.Id.balance_amount_value);
            view.FindView(ref _balanceDescription, Resource.Id.balance_description);
            view.FindView(ref _makePaymentButton, Resource.Id.make_payment_button);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.Description, v => v._balanceDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._balanceTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.DueAmount, v => v._balanceAmountValue.Text);
            // The binding target is the TextView itself, and the converter is built with that same
            // view so it can apply the color to it.
            this.OneWayBind(ViewModel, vm => vm.TitleTextColor, v => v._balanceTitle,
                    new TextColorTypeConverter(_balanceTitle));
            this.OneWayBind(ViewModel, vm => vm.DueAmountTextColor, v => v._balanceAmountValue,
                    new TextColorTypeConverter(_balanceAmountValue));

            this.OneWayBind(ViewModel, vm => vm.BalanceAccessibilityDescription, v => v._balanceContainer.ContentDescription);

            this.OneWayBind(ViewModel, vm => vm.ButtonText, v => v._makePaymentButton.Text);

            // The button is shown only while CanMakePayment is true.
            this.OneWayBind(ViewModel, vm => vm.CanMakePayment, v => v._makePaymentButton.Visibility, new IsVisibleConverter());

            // The command binding is disposed together with the view model's LocalDisposables.
            this.BindCommand(ViewModel, vm => vm.MakePaymentCommand, v => v._makePaymentButton)
                .DisposeWith(ViewModel?.LocalDisposables);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The bold span runs from 0 to Title.Length, so the whole title is bold.
            // InclusiveInclusive also extends the span to text inserted at either end.
            // ViewModel.Title must be non-null here for Length to be read.
            var title = new SpannableString($"{ViewModel.Title}");
            title.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, ViewModel.Title.Length, SpanTypes.InclusiveInclusive);
            _balanceTitle.TextFormatted = title;
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model decides when to pay, and this view only performs the navigation.
            ViewModel.OnMakePayment = NavigateToPaymentAmountScreen;
        }

        private void NavigateToPaymentAmountScreen()
        {
            var intent = ManualPaymentAmountActivity.NewIntent(Context);
            // The activity is started from the view's own Context.
            Context.StartActivity(intent);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // The container is announced as a single item using the
            // BalanceAccessibilityDescription bound earlier. The title and amount are marked not
            // important, so they are not read a second time.
            _balanceContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _balanceTitle.ImportantForAccessibility = ImportantForAccessibility.No;
            _balanceAmountValue.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
