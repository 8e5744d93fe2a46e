/*
 * Displays one payment card in a list: card icon, last four digits, auto-pay text, and a status
 * icon and message, bound one way from a PaymentCardViewModel. Bindings are set up once per
 * holder, while accessibility setup and coloring read the current view model directly. For screen
 * readers the child views are hidden and the card layout alone is announced, using a bound label.
 * A click passes the card's payment method to a callback supplied by the list.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.ViewHolders
{
    public class PaymentMethodCell : BaseViewHolder<PaymentCardViewModel>, View.IOnClickListener
    {
        /// <summary>
        /// Callback supplied at construction; when it is null, clicks do nothing.
        /// </summary>
        private readonly System.Action<PaymentMethodDTO> _onCardSelectedAction;
        private LinearLayout _cardInfoLayout;
        private ImageView _paymentCardIcon;
        private BodyTextView _accountNumberLastFour;
        private LinearLayout _paymentMethodStatusLayout;
        private ImageView _paymentMethodStatusIcon;
        private BodyTextView _paymentMethodStatusMessage;
        private Caption2TextView _autoPayText;
        private bool _hasBindings;

        public PaymentMethodCell(View view, System.Action<PaymentMethodDTO> onCardSelectedAction) : base(view)
        {
            // Each view is looked up once by its resource id and kept for the holder's lifetime,
            // since holders are reused for other rows.
            view.FindView(ref _cardInfoLayout, Resource.Id.CardInfoLayout);
            view.FindView(ref _paymentCardIcon, Resource.Id.CardIconOne);
            view.FindView(ref _accountNumberLastFour, Resource.Id.ItemTitle);
            view.FindView(ref _paymentMethodStatusLayout, Resource.Id.PaymentMethodStatusLayout);
            view.FindView(ref _paymentMethodStatusIcon, Resource.Id.PaymentMethodStatusIcon);
            view.FindView(ref _paymentMethodStatusMessage, Resource.Id.PaymentMethodStatusMessage);
            view.FindView(ref _autoPayText, Resource.Id.autoPayDefaultText);
            _onCardSelectedAction = onCardSelectedAction;
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // The bindings follow the ViewModel property, so they are made once; a holder given
            // another view model keeps them instead of adding more.
            if (_hasBindings)
            {
                return;
            }
            _hasBindings = true;

            this.OneWayBind(ViewModel, vm => vm.CardTypeAsset, v => v._paymentCardIcon, null, new StringToImageConverter(_paymentCardIcon, false));
            this.OneWayBind(ViewModel, vm => vm.PaymentMethod.Last4CN, v => v._accountNumberLastFour.Text);
            this.OneWayBind(ViewModel, vm => vm.AutoPayText, v => v._autoPayText.Text);
            // IsDefault drives the auto-pay text's visibility through a converter, so the text is
            // shown or hidden per card.
            this.OneWayBind(ViewModel, vm => vm.PaymentMethod.IsDefault, v => v._autoPayText.Visibility, null, new IsInvisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.SupplementaryIcon, v => v._paymentMethodStatusIcon, null, new StringToImageConverter(_paymentMethodStatusIcon, false));
            this.OneWayBind(ViewModel, vm => vm.ExpiredLabel, v => v._paymentMethodStatusMessage.Text);
            // The container's content description comes from the view model, giving screen readers
            // one combined label for the card.
            this.OneWayBind(ViewModel, vm => vm.ContainerAccessibilityLabel, v => v._cardInfoLayout.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The children are hidden from accessibility so their content is not read out
            // separately in addition to the container's label.
            _paymentCardIcon.ImportantForAccessibility = ImportantForAccessibility.No;
            _accountNumberLastFour.ImportantForAccessibility = ImportantForAccessibility.No;
            _autoPayText.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodStatusIcon.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentCardIcon.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodStatusMessage.ImportantForAccessibility = ImportantForAccessibility.No;
            _cardInfoLayout.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            // Colors are read from ViewModel when this runs instead of being bound, so they change
            // only when StyleControls runs again; ViewModel must be set by then.
            _paymentMethodStatusMessage.SetThemeBasedTextColorType(ViewModel.ExpirationDateColor);
            _paymentMethodStatusIcon.SetColorFilter(ViewModel.DetermineSupplementaryIconColor().GetColorOff(ItemView.Context));
        }

        public void OnClick(View view)
        {
            // PaymentMethod is read at click time, so the callback gets the card this holder
            // currently shows.
            _onCardSelectedAction?.Invoke(ViewModel.PaymentMethod);
        }
    }
}
