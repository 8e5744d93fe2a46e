/*
 * Shows one saved payment method and lets the user edit it, make it the autopay method, or delete
 * it. NewInstance packs the card into the fragment arguments, RetrieveArguments unpacks it into
 * _card, and CreateViewModel builds the view model from that field, so arguments must be read
 * before the view model is created. FindViews fills the view fields that SetupBindings then binds
 * one way to view model properties, with the three buttons bound to commands. SetupActions hands
 * the view model callbacks that start other activities or close this one.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using System.Reactive.Disposables;

namespace ZalvaTo.App.Droid.Fragments
{
    public class EditPaymentMethodFragment
        : BaseFragment<EditPaymentMethodViewModel>
    {
        /// <summary>
        /// Holds the card from the arguments; it stays null until RetrieveArguments runs.
        /// </summary>
        private PaymentMethodDTO _card;
        private ImageView _cardIcon;
        private BodyTextView _infoLabel;
        private Caption2TextView _expirationLabel;
        private Caption2TextView _usedForAutoPayLabel;
        private SMAPrimaryButton _editButton;
        private SMASecondaryButton _autopayButton;
        private SMABorderlessButton _deleteButton;
        private LinearLayout _creditCardContainer;

        public static EditPaymentMethodFragment NewInstance(PaymentMethodDTO cardModel)
        {
            var bundle = new Bundle();
            // The key is the string "_card" from nameof, and it must match the key read back in
            // RetrieveArguments.
            bundle.PutArg(nameof(_card), cardModel);

            return new EditPaymentMethodFragment { Arguments = bundle };
        }

        protected override bool DisplaysUpArrow => true;

        protected override EditPaymentMethodViewModel CreateViewModel()
        {
            // Relies on RetrieveArguments having already set _card; otherwise the view model gets
            // null.
            return EditPaymentMethodViewModel.NewInstance(_card);
        }
        
        protected override int FragmentLayout => Resource.Layout.fragment_edit_payment_method;
        
        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _card = Arguments.GetArg<PaymentMethodDTO>(nameof(_card));
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _cardIcon, Resource.Id.cardIcon);
            view.FindView(ref _infoLabel, Resource.Id.infoLabel);
            view.FindView(ref _expirationLabel, Resource.Id.expirationLabel);
            view.FindView(ref _usedForAutoPayLabel, Resource.Id.usedForAutoPayerLabel);
            view.FindView(ref _editButton, Resource.Id.editButton);
            view.FindView(ref _autopayButton, Resource.Id.autopayButton);
            view.FindView(ref _deleteButton, Resource.Id.deleteButton);
            view.FindView(ref _creditCardContainer, Resource.Id.credit_card_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The converter is given the _cardIcon instance, so FindViews must run before this
            // binding is set up.
            this.OneWayBind(ViewModel, vm => vm.CardImageName, v => v._cardIcon,
                null, new StringToImageConverter(_cardIcon, false));

            this.OneWayBind(ViewModel, vm => vm.CardDescription, v => v._infoLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.CardExpirationText, v => v._expirationLabel.Text);

            // The label is shown or hidden by the boolean flag through the converter, while its
            // text is bound separately below.
            this.OneWayBind(ViewModel, vm => vm.IsUsedForAutoPay, v => v._usedForAutoPayLabel.Visibility,
                null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.UsedForAutoPayText, v => v._usedForAutoPayLabel.Text);

            this.OneWayBind(ViewModel, vm => vm.EditButtonText, v => v._editButton.Text);
            this.OneWayBind(ViewModel, vm => vm.AutoPayButtonText, v => v._autopayButton.Text);
            this.OneWayBind(ViewModel, vm => vm.DeleteButtonText, v => v._deleteButton.Text);

            // Hides the autopay button when the view model says it should not be offered.
            this.OneWayBind(ViewModel, vm => vm.ShouldShowAutoPayButton, v => v._autopayButton.Visibility,
                null, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.IconAccessibleDescription, v => v._creditCardContainer.ContentDescription);

            // Each command binding is added to the view model's LocalDisposables so that it is
            // disposed along with them.
            this.BindCommand(ViewModel, vm => vm.EditPaymentMethodCommand, v => v._editButton).DisposeWith(ViewModel?.LocalDisposables);
            this.BindCommand(ViewModel, vm => vm.UseForAutoPayCommand, v => v._autopayButton).DisposeWith(ViewModel?.LocalDisposables);
            this.BindCommand(ViewModel, vm => vm.DeletePaymentMethodCommand, v => v._deleteButton).DisposeWith(ViewModel?.LocalDisposables);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // The view model calls these delegates, so navigation stays in the fragment while the
            // decision to navigate stays in the view model.
            ViewModel.NavigateToEditPayment = OnNavigateToEditPayment;
            ViewModel.Dismiss = OnDismiss;
            ViewModel.OnPaymentSubmittedOptingForAutopay = NavigateToPaymentSubmitted;
        }

        /// <summary>
        /// Opens the payment status screen, passing along whether the payment was submitted with
        /// autopay.
        /// </summary>
        private void NavigateToPaymentSubmitted(bool paymentSubmittedOnAutoPay)
        {
            var intent = PaymentStatusActivity.NewIntent(Context, paymentSubmittedOnAutoPay);
            this.StartActivity(intent);
        }

        void OnNavigateToEditPayment(PaymentMethodDTO cardModel)
        {
            // Opens the details screen for the card the view model supplies, which may differ from
            // _card.
            var intent = PaymentMethodDetailsActivity.NewIntent(Context, cardModel, false);
            Context.StartActivity(intent);
        }

        void OnDismiss()
        {
            // Closes the hosting activity, not just this fragment; it does nothing when the
            // fragment is not attached.
            Activity?.Finish();
        }
    }
}
