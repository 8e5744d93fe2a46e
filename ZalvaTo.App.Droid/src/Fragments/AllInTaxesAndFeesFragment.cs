/*
 * Shows a screen listing the additional charges that make up an all-in price. NewInstance stores
 * the charge list in the fragment's argument bundle, and RetrieveArguments reads it back into
 * _additionalCharges. CreateViewModel hands that list to the view model, so the arguments must be
 * read before the view model is created. Bindings then drive the title, the description and the
 * visibility of the taxes container. SetupControls fills that container with one
 * AdditionalChargeView per tax view model.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Fragments
{
    public class AllInTaxesAndFeesFragment : BaseFragment<AllInTaxesAndFeesViewModel>
    {
        /// <summary>
        /// Holds the charges taken from the arguments; it only carries the list from
        /// RetrieveArguments to CreateViewModel.
        /// </summary>
        private List<AdditionalCharge> _additionalCharges;

        private Title2TextView _otherChargesTitle;
        private BodyTextView _otherChargesDescription;
        private LinearLayout _otherChargesTaxesElementsLL;

        public static AllInTaxesAndFeesFragment NewInstance(List<AdditionalCharge> additionalCharges)
        {
            return new AllInTaxesAndFeesFragment
            {
                Arguments = new Bundle().PutArg("_additionalCharges", additionalCharges)
            };
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _additionalCharges = Arguments.GetArg<List<AdditionalCharge>>("_additionalCharges");
        }

        protected override bool DisplaysUpArrow => true;

        protected override int FragmentLayout => Resource.Layout.all_in_taxes_and_fees_fragment;

        protected override AllInTaxesAndFeesViewModel CreateViewModel()
        {
            return AllInTaxesAndFeesViewModel.NewInstance(_additionalCharges);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _otherChargesTitle, Resource.Id.taxesAndFeesOtherChargesTitle);
            view.FindView(ref _otherChargesDescription, Resource.Id.taxesAndFeesOtherChargesDescription);
            view.FindView(ref _otherChargesTaxesElementsLL, Resource.Id.taxesAndFeesOtherChargesTaxesElementsLL);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.AllInTaxesAndFeesInfoTitle, v => v._otherChargesTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.AllInTaxesAndFeesInfoDescription, v => v._otherChargesDescription.Text);
            // The whole taxes container is shown or hidden from HasTaxes through
            // IsVisibleConverter.
            this.OneWayBind(ViewModel, vm => vm.HasTaxes, v => v._otherChargesTaxesElementsLL.Visibility,
                new IsVisibleConverter());
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Emptied first so the container holds only the views built below and none left from
            // an earlier call.
            _otherChargesTaxesElementsLL.ClearSubViews();
            ViewModel.TaxesViewModels.ForEach(vm =>
            {
                var addChargeView = new AdditionalChargeView(Context) {ViewModel = vm};
                _otherChargesTaxesElementsLL.AddView(addChargeView);
            });
        }
    }
}
