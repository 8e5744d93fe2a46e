/*
 * Shows a payment-processing alert whose text, amounts, payment method and button label come from
 * a PaymentProcessingAlertViewModel built from the assigned AlertOptions. Assigning AlertOptions
 * replaces the view model, and the binding and action setup read that view model, so options must
 * be set before those steps run. Pressing the primary button awaits the options' own callback and
 * then raises OnDismiss, while a dismissal of the hosting dialog is forwarded to the view model's
 * OnDismissed.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class PaymentProcessingAlertView :
        BaseLinearLayout<PaymentProcessingAlertViewModel>,
        IDialogInterfaceOnDismissListener
    {
        public PaymentProcessingAlertView(Context context)
            : this(context, null)
        {

        }

        public PaymentProcessingAlertView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Inflating with this view as the root attaches the layout's children here, so
            // FindViews can locate them by id.
            LayoutInflater.From(context).Inflate(Resource.Layout.payment_processing_alert, this);
        }

        PaymentProcessingAlertOptions _alertOptions;
        public PaymentProcessingAlertOptions AlertOptions
        {
            get => _alertOptions;
            set
            {
                _alertOptions = value;
                // Each assignment builds a fresh view model, discarding any previous one and its
                // OnPrimaryButtonCallToAction hook.
                ViewModel = new PaymentProcessingAlertViewModel(_alertOptions);
            }
        }

        /// <summary>
        /// Raised after the primary button's work finishes, letting the owner close the alert.
        /// </summary>
        public Action OnDismiss { get; set; }

        Title2TextView _paymentProcessingModalTitle;
        BodyTextView _paymentProcessingModalDescription;
        LinearLayout _paymentAmountContainer;
        BodyTextView _paymentAmountLabel;
        BodyTextView _paymentAmountValueLabel;
        LinearLayout _paymentMethodContainer;
        BodyTextView _paymentMethodLabel;
        ImageView _paymentMethodIcon;
        BodyTextView _paymentMethodValueLabel;
        SMAPrimaryButton _paymentModalDismissButton;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            this.FindView(ref _paymentProcessingModalTitle, Resource.Id.paymentProcessingModalTitle);
            this.FindView(ref _paymentProcessingModalDescription, Resource.Id.paymentProcessingModalDescription);
            this.FindView(ref _paymentAmountContainer, Resource.Id.paymentAmountContainer);
            this.FindView(ref _paymentAmountLabel, Resource.Id.paymentAmountLabel);
            this.FindView(ref _paymentAmountValueLabel, Resource.Id.paymentAmountValueLabel);
            this.FindView(ref _paymentMethodContainer, Resource.Id.paymentMethodContainer);
            this.FindView(ref _paymentMethodLabel, Resource.Id.paymentMethodLabel);
            this.FindView(ref _paymentMethodIcon, Resource.Id.paymentMethodIcon);
            this.FindView(ref _paymentMethodValueLabel, Resource.Id.paymentMethodValueLabel);
            this.FindView(ref _paymentModalDismissButton, Resource.Id.paymentModalDismissButton);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The payment method image string is turned into the icon through
            // StringToImageConverter, which is handed the target ImageView.
            this.OneWayBind(ViewModel, vm => vm.PaymentMethodImage, v => v._paymentMethodIcon, Context, new StringToImageConverter(_paymentMethodIcon, false));
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._paymentProcessingModalTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._paymentProcessingModalDescription.Text);
            // Both containers get accessibility text as their content description, matching the
            // grouping set in SetupAccessibility.
            this.OneWayBind(ViewModel, vm => vm.PaymentAmountAccessibilityText, v => v._paymentAmountContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.PaymentAmountTitle, v => v._paymentAmountLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentAmount, v => v._paymentAmountValueLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentMethodAccessibilityText, v => v._paymentMethodContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.PaymentMethod, v => v._paymentMethodValueLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentMethodTitle, v => v._paymentMethodLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.PrimaryButtonText, v => v._paymentModalDismissButton.Text);
            this.BindCommand(ViewModel, vm => vm.PrimaryButtonCallToActionCommand, v => v._paymentModalDismissButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // ViewModel is dereferenced here, so AlertOptions must already be assigned or this
            // throws.
            ViewModel.OnPrimaryButtonCallToAction = HandlePrimaryButtonCallToAction;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Each container is read as one unit using its bound description, and its labels and
            // icon are hidden so screen readers do not announce them a second time.
            _paymentAmountContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _paymentAmountLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentAmountValueLabel.ImportantForAccessibility = ImportantForAccessibility.No;

            _paymentMethodContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _paymentMethodLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodIcon.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodValueLabel.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        async Task HandlePrimaryButtonCallToAction()
        {
            // AlertOptions is dereferenced, so it must be set; a missing callback is skipped
            // rather than awaited.
            if (AlertOptions.OnPrimaryButtonCallToAction != null)
                await AlertOptions.OnPrimaryButtonCallToAction();

            // Runs only after the callback completes, so an exception thrown by the callback
            // propagates and skips OnDismiss.
            OnDismiss?.Invoke();
        }

        /// <summary>
        /// Implemented explicitly because the class already has an OnDismiss property, and C# does
        /// not allow a method with the same name beside it.
        /// </summary>
        void IDialogInterfaceOnDismissListener.OnDismiss(IDialogInterface dialog)
        {
            ViewModel.OnDismissed?.Invoke();
        }
    }
}
