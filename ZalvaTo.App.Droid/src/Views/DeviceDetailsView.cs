/*
 * An Android linear layout that shows one financed device's details from a DeviceDetailsViewModel.
 * It covers the image, model, IMEI, remaining balance, monthly payment, discount, insurance, a
 * paid-in-full card and an additional-payment button. The constructor inflates the layout into the
 * view itself. FindViews then fills the private fields, and later steps rely on those fields:
 * bindings push view model values and visibility flags into them, accessibility settings group
 * them into cards, and styling colours the discount. Each override calls its base version first.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Reactive.Disposables;

namespace ZalvaTo.App.Droid.Views
{
    /// <summary>
    /// Binds to DeviceDetailsViewModel through the generic base layout.
    /// </summary>
    public class DeviceDetailsView : BaseLinearLayout<DeviceDetailsViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Every field below is null until FindViews looks it up in the inflated layout, so
        /// SetupActions, SetupBindings, SetupAccessibility and StyleControls depend on FindViews
        /// having filled them.
        /// </summary>
        private SMAPrimaryButton _makeAdditonalPaymentButton;
        private ImageView _deviceImage;
        private Title2TextView _deviceDetailsText;
        private BodyTextView _remainingBalanceText;
        private Title2TextView _currencySymbol;
        private Title2TextView _monthlyPaymentdollarSymbol;
        private DisplayTextView _remainingBalanceValue;
        private BodyTextView _deviceModelName;
        private Caption2TextView _deviceModelDetails;
        private Caption2TextView _deviceIMEI;
        private BodyTextView _insurancePolicyText;
        private DisplayTextView _insurancePolicyValue;
        private BodyTextView _totalDeviceBalance;
        private BodyTextView _monthlyPaymentText;
        private DisplayTextView _monthlyDevicePaymentValue;
        private BodyTextView _promotionalDiscount;
        private BodyTextView _paymentRemaining;
        private Title2TextView _devicePaidInFullTitleText;
        private BodyTextView _devicePaidInFullDescriptionText;
        private LinearLayout _remainingBalanceContainer;
        private LinearLayout _insurancePolicyContainer;
        private LinearLayout _deviceModelDetailsContainer;
        private LinearLayout _monthlyPaymentContainer;
        private LinearLayout _makeAdditionalPaymentContainer;
        private LinearLayout _devicePaidInFullContainer;

        /// <summary>
        /// This is the container whose visibility follows HasRemainingBalance. It is a different
        /// view from _monthlyPaymentContainer, which only receives the accessibility label.
        /// </summary>
        private LinearLayout _monthlyDevicePaymentCardContainer;
        #endregion

        /// <summary>
        /// Used when the view is created from code; it passes null attributes to the full
        /// constructor.
        /// </summary>
        public DeviceDetailsView(Context context) : this(context, null)
        {
        }

        public DeviceDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this layout, so
            // FindViews can search this view for them.
            LayoutInflater.From(context).Inflate(Resource.Layout.DeviceDetailsView, this);
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            // Drops the image drawable once the view leaves the window so the bitmap is no longer
            // held. The null check covers a view detached before FindViews ran.
            _deviceImage?.SetImageDrawable(null);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _deviceDetailsText, Resource.Id.deviceDetailsText);
            // The monthly payment label is looked up by the generic id title2TextView rather than
            // a descriptive one.
            view.FindView(ref _monthlyPaymentText, Resource.Id.title2TextView);
            view.FindView(ref _deviceImage, Resource.Id.deviceImage);
            view.FindView(ref _deviceModelName, Resource.Id.deviceModelName);
            view.FindView(ref _deviceModelDetails, Resource.Id.deviceModelDetails);
            view.FindView(ref _deviceIMEI, Resource.Id.deviceIMEI);
            view.FindView(ref _remainingBalanceContainer, Resource.Id.remainingBalanceContainer);
            view.FindView(ref _remainingBalanceText, Resource.Id.remainingBalanceText);
            // The two currency symbols are separate views with separate ids; SetupBindings writes
            // the same DollarSign value into both.
            view.FindView(ref _currencySymbol, Resource.Id.remainingBalanceCurrency);
            view.FindView(ref _monthlyPaymentdollarSymbol, Resource.Id.currencyText);
            view.FindView(ref _remainingBalanceValue, Resource.Id.remainingBalanceValue);
            view.FindView(ref _insurancePolicyContainer, Resource.Id.insurancePolicyCard);
            view.FindView(ref _insurancePolicyText, Resource.Id.insurancePolicyText);
            view.FindView(ref _insurancePolicyValue, Resource.Id.insurancePolicyValue);
            view.FindView(ref _deviceModelDetailsContainer, Resource.Id.deviceModelBody);
            view.FindView(ref _monthlyPaymentContainer, Resource.Id.monthlyPaymentCard);
            view.FindView(ref _totalDeviceBalance, Resource.Id.totalDeviceBalance);
            view.FindView(ref _monthlyDevicePaymentValue, Resource.Id.monthlyDevicePaymentValue);
            view.FindView(ref _promotionalDiscount, Resource.Id.promotionalDiscountValue);
            view.FindView(ref _paymentRemaining, Resource.Id.paymentRemaining);
            view.FindView(ref _makeAdditonalPaymentButton, Resource.Id.makeAdditionalPaymentButton);
            view.FindView(ref _makeAdditionalPaymentContainer, Resource.Id.makeAdditionalPaymentContainer);
            view.FindView(ref _devicePaidInFullTitleText, Resource.Id.devicePaidInFullTitleText);
            view.FindView(ref _devicePaidInFullDescriptionText, Resource.Id.devicePaidInFullDescriptionText);
            view.FindView(ref _devicePaidInFullContainer, Resource.Id.devicePaidInFullCard);
            view.FindView(ref _monthlyDevicePaymentCardContainer, Resource.Id.monthlyDevicePaymentContainer);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Hands the view model a callback instead of a command, so the view model decides when
            // to open the payment screen and supplies the device. ViewModel is dereferenced here
            // and must already be set.
            ViewModel.MakeAdditionalPaymentPressed = OnMakeAdditionalPaymentPressed;
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // All text bindings are one-way, so the view model is the only source of these values
            // and edits in the views are never written back.
            this.OneWayBind(ViewModel, vm => vm.DeviceDetailsText, v => v._deviceDetailsText.Text);
            this.OneWayBind(ViewModel, vm => vm.MonthlyDevicePaymentText, v => v._monthlyPaymentText.Text);
            this.OneWayBind(ViewModel, vm => vm.ModelName, v => v._deviceModelName.Text);
            this.OneWayBind(ViewModel, vm => vm.ModelDetails, v => v._deviceModelDetails.Text);
            this.OneWayBind(ViewModel, vm => vm.IMEIValue, v => v._deviceIMEI.Text);
            this.OneWayBind(ViewModel, vm => vm.DeviceBalanceText, v => v._remainingBalanceText.Text);
            this.OneWayBind(ViewModel, vm => vm.RemainingDeviceBalance, v => v._remainingBalanceValue.Text);
            this.OneWayBind(ViewModel, vm => vm.DollarSign, v => v._currencySymbol.Text);
            this.OneWayBind(ViewModel, vm => vm.DollarSign, v => v._monthlyPaymentdollarSymbol.Text);
            this.OneWayBind(ViewModel, vm => vm.InsurancePolicyText, v => v._insurancePolicyText.Text);
            this.OneWayBind(ViewModel, vm => vm.InsurancePolicyValue, v => v._insurancePolicyValue.Text);
            this.OneWayBind(ViewModel, vm => vm.TotalDeviceBalance, v => v._totalDeviceBalance.Text);
            this.OneWayBind(ViewModel, vm => vm.MonthlyDevicePaymentValue, v => v._monthlyDevicePaymentValue.Text);
            this.OneWayBind(ViewModel, vm => vm.PromotionalDiscountValue, v => v._promotionalDiscount.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentsRemaining, v => v._paymentRemaining.Text);
            this.OneWayBind(ViewModel, vm => vm.DevicePaidInFullTitleText, v => v._devicePaidInFullTitleText.Text);
            this.OneWayBind(ViewModel, vm => vm.DevicePaidInFullDescriptionText, v => v._devicePaidInFullDescriptionText.Text);
            // IsVisibleConverter turns the boolean flag into the view's Visibility value. The
            // discount text is shown only when HasPromotionalDiscount is true.
            this.OneWayBind(ViewModel, vm => vm.HasPromotionalDiscount, v => v._promotionalDiscount.Visibility, new IsVisibleConverter());
            // HasRemainingBalance drives both the monthly payment card and the remaining balance
            // container, so the two always appear or disappear together. The paid-in-full card
            // uses its own flag on the next binding but one.
            this.OneWayBind(ViewModel, vm => vm.HasRemainingBalance, v => v._monthlyDevicePaymentCardContainer.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasRemainingBalance, v => v._remainingBalanceContainer.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.ShouldShowDevicePaidInFull, v => v._devicePaidInFullContainer.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasDeviceProtection, v => v._insurancePolicyContainer.Visibility, new IsVisibleConverter());
            // The converter is built with the ImageView itself so it can load the URL or string
            // into that view. _deviceImage must already be found when this line runs.
            this.OneWayBind(ViewModel, vm => vm.ImageUrl, v => v._deviceImage, new UrlOrStringToImageConverter(_deviceImage));
            // These labels give each grouped card one spoken description. They pair with
            // SetupAccessibility, which hides the cards' children from screen readers.
            this.OneWayBind(ViewModel, vm => vm.DeviceModelDetailAccessibilityLabel, v => v._deviceModelDetailsContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.InsuranceAccessibilityLabel, v => v._insurancePolicyContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.DeviceBalanceAccessibilityLabel, v => v._remainingBalanceContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.MonthlyDevicePaymentAccessibilityLabel, v => v._monthlyPaymentContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.MakeAdditionalPaymentText, v => v._makeAdditonalPaymentButton.Text);
            this.OneWayBind(ViewModel, vm => vm.ShouldShowMakeAdditionalPayment, v => v._makeAdditionalPaymentContainer.Visibility, new IsVisibleConverter());
            // Links the button to the view model's command. The resulting binding is disposed
            // along with the view model's LocalDisposables.
            this.BindCommand(ViewModel, vm => vm.MakeAdditionalPaymentCommand, v => v._makeAdditonalPaymentButton).DisposeWith(ViewModel?.LocalDisposables);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // Child texts are marked not important and their containers important. A screen reader
            // then reads each card as a single element using the ContentDescription bound in
            // SetupBindings. _totalDeviceBalance, _promotionalDiscount and _paymentRemaining keep
            // whatever the layout sets.
            _deviceModelName.ImportantForAccessibility = ImportantForAccessibility.No;
            _deviceModelDetails.ImportantForAccessibility = ImportantForAccessibility.No;
            _insurancePolicyText.ImportantForAccessibility = ImportantForAccessibility.No;
            _insurancePolicyValue.ImportantForAccessibility = ImportantForAccessibility.No;
            _remainingBalanceText.ImportantForAccessibility = ImportantForAccessibility.No;
            _remainingBalanceValue.ImportantForAccessibility = ImportantForAccessibility.No;
            _currencySymbol.ImportantForAccessibility = ImportantForAccessibility.No;
            _deviceModelDetailsContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _insurancePolicyContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _remainingBalanceContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _monthlyPaymentText.ImportantForAccessibility = ImportantForAccessibility.No;
            _monthlyPaymentdollarSymbol.ImportantForAccessibility = ImportantForAccessibility.No;
            _monthlyDevicePaymentValue.ImportantForAccessibility = ImportantForAccessibility.No;
            _monthlyPaymentContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        /// <summary>
        /// Runs when the view model invokes MakeAdditionalPaymentPressed. It builds the payment
        /// activity's intent for the given device and starts it with this view's Context.
        /// </summary>
        void OnMakeAdditionalPaymentPressed(Lib.Core.Models.BaseDevice device)
        {
            var intent = Activities.MakeAdditionalPaymentActivity.NewIntent(Context, device);
            Context.StartActivity(intent);
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            // Gives the discount text the theme's accent colour so it stands out from the other
            // body text.
            _promotionalDiscount.SetThemeBasedTextColorType(Lib.Core.Enums.TextColorType.Accent);
        }
    }
}
