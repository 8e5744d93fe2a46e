/*
 * Shows the auto-pay screen: a payment method header, a link to edit the payment method and a
 * details view. The header text, the link text and the details view model all come one-way from
 * the view model, and the link runs EditPaymentMethodCommand. When the view model reports that
 * editing was dismissed, focus moves back to the link.
 */
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class AutoPayFragment : BaseFragment<AutoPayViewModel>
    {
        private LinkTextView _editPaymentMethodTextView;
        private Title2TextView _paymentMethodHeader;
        private AutoPayDetailsView _autoPayDetailsView;

        public static AutoPayFragment NewInstance()
        {
            return new AutoPayFragment();
        }

        protected override int FragmentLayout => Resource.Layout.auto_pay_shared_fragment;

        protected override bool DisplaysUpArrow => true;

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _paymentMethodHeader, Resource.Id.autoPaySharedPaymentMethodHeader);
            view.FindView(ref _editPaymentMethodTextView, Resource.Id.autoPaySharedEditPaymentMethod);
            view.FindView(ref _autoPayDetailsView, Resource.Id.autoPayDetailsView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.PaymentMethodText, v => v._paymentMethodHeader.Text);
            this.OneWayBind(ViewModel, vm => vm.EditPaymentButtonText, v => v._editPaymentMethodTextView.LinkText);

            // The child view receives its view model from this screen's view model, so it follows
            // whenever that reference changes.
            this.OneWayBind(ViewModel, vm => vm.AutoPayDetailsViewModel, v => v._autoPayDetailsView.ViewModel);
            this.BindCommand(ViewModel, vm => vm.EditPaymentMethodCommand, v => v._editPaymentMethodTextView);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Returns focus to the link that opened the edit flow, so the user carries on from
            // where they left.
            ViewModel.OnEditPaymentMethodDismissed = () =>
            {
                _editPaymentMethodTextView.Focus(true);
            };
        }
    }
}
