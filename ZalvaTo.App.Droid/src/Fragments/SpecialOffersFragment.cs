/*
 * Shows the opt-in screen for marketing special offers as a modal, with a description and an
 * on/off switch. The offers model passed to NewInstance travels through the fragment arguments and
 * seeds the view model. The switch is bound both ways to the opt-in flag and also reports each
 * toggle to the view model. The view model is given a callback for enabling the modal's save
 * button.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Fragments
{
    public class SpecialOffersFragment : ModalFragment<SpecialOffersViewModel>
    {
        private MarketingSpecialOffers _marketingSpecialOffers;

        private BodyTextView _specialOffersDescriptionText;
        private BodyTextView _specialOffersToggleDescriptionText;
        private SwitchCompat _enableOffersSwitch;

        public static SpecialOffersFragment NewInstance(MarketingSpecialOffers marketingSpecialOffers)
        {
            var args = new Bundle();
            // The key comes from nameof, so it matches the lookup in RetrieveArguments.
            args.PutArg(nameof(_marketingSpecialOffers), marketingSpecialOffers);

            var fragment = new SpecialOffersFragment
            {
                Arguments = args
            };

            return fragment;
        }

        protected override SpecialOffersViewModel CreateViewModel()
        {
            return SpecialOffersViewModel.NewInstance(_marketingSpecialOffers);
        }

        protected override void RetrieveArguments()
        {
            _marketingSpecialOffers = Arguments.GetArg<MarketingSpecialOffers>(nameof(_marketingSpecialOffers));
        }
        protected override bool DisplaysUpArrow => true;
        protected override int FragmentLayout => Resource.Layout.fragment_specialoffers;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _specialOffersDescriptionText, Resource.Id.special_offer_description);
            view.FindView(ref _specialOffersToggleDescriptionText, Resource.Id.special_offer_toggle_description);
            view.FindView(ref _enableOffersSwitch, Resource.Id.enable_offers_switch);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.SpecialOffersOptInDescription, v => v._specialOffersDescriptionText.Text);
            this.OneWayBind(ViewModel, vm => vm.SpecialOffersToggleText, v => v._specialOffersToggleDescriptionText.Text);
            // The toggle text serves as both the visible label and the switch's accessibility
            // description.
            this.OneWayBind(ViewModel, vm => vm.SpecialOffersToggleText, v => v._enableOffersSwitch.ContentDescription);
            // Two-way binding: the switch follows HasOptedForMessages, and user changes write back
            // to it.
            this.Bind(ViewModel, vm => vm.HasOptedForMessages, v => v._enableOffersSwitch.Checked);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // The CheckedChange handler also reports each toggle, so the view model gets an
            // explicit call next to the binding's property update; the null-conditional skips the
            // call while no view model is set.
            _enableOffersSwitch.CheckedChange += (sender, args) =>
            {
                ViewModel?.OnSwitchToggle(args.IsChecked);
            };
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Passes the modal's save-button method to the view model, so the view model decides
            // when saving is allowed.
            ViewModel.OnSaveEnabledUpdated = SaveButtonEnabled;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The switch already carries this text as its content description, so screen readers
            // skip the label to avoid reading the same text twice.
            _specialOffersToggleDescriptionText.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
