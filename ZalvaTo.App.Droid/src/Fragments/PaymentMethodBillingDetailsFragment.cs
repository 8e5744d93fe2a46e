/*
 * Shows a modal screen for editing a billing address. The address given to NewInstance travels in
 * the fragment's argument bundle, is read back in RetrieveArguments and seeds the view model that
 * CreateViewModel builds. FindViews looks up a heading and seven text fields from the layout,
 * SetupBindings feeds them the view model's titles and per-field view models, and SetupActions
 * routes save-enabled updates back to the fragment. CreateViewModel reads _billingAddressDTO, so
 * it yields a view model for the passed address only once RetrieveArguments has run.
 */
using Android.OS;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class PaymentMethodBillingDetailsFragment : ModalFragment<PaymentMethodBillingDetailsViewModel>
    {
        /// <summary>
        /// Stays null until RetrieveArguments copies it out of Arguments.
        /// </summary>
        BillingAddressDTO _billingAddressDTO;

        Title2TextView _billingInfoTitle;
        ValidatableTextFieldView _firstNameField;
        ValidatableTextFieldView _lastNameField;
        ValidatableTextFieldView _streetAddressField;
        ValidatableTextFieldView _aptNumberField;
        ValidatableTextFieldView _cityField;
        ValidatableTextFieldView _stateField;
        ValidatableTextFieldView _zipcodeField;

        /// <summary>
        /// Putting the address in Arguments rather than a field means Android keeps it when it
        /// recreates the fragment.
        /// </summary>
        public static PaymentMethodBillingDetailsFragment NewInstance(BillingAddressDTO billingAddressDTO)
        {
            var bundle = new Bundle();
            // nameof gives the key "_billingAddressDTO", the same key GetArg uses below, so the
            // two always match.
            bundle.PutArg(nameof(_billingAddressDTO), billingAddressDTO);

            return new PaymentMethodBillingDetailsFragment
            {
                Arguments = bundle,
            };
        }

        protected override void RetrieveArguments()
        {
            // Calls the base first so its own argument handling runs before this fragment reads
            // its address.
            base.RetrieveArguments();
            _billingAddressDTO = Arguments.GetArg<BillingAddressDTO>(nameof(_billingAddressDTO));
        }

        protected override bool DisplaysUpArrow => true;
        protected override int FragmentLayout => Resource.Layout.fragment_payment_method_billing_details;
        protected override int UpArrowResource => ThemeUtil.GetCloseButtonDrawableResource;

        protected override PaymentMethodBillingDetailsViewModel CreateViewModel()
        {
            return PaymentMethodBillingDetailsViewModel.NewInstance(_billingAddressDTO);
        }

        protected override void FindViews(Android.Views.View view)
        {
            base.FindViews(view);
            view.FindView(ref _billingInfoTitle, Resource.Id.billingInfoTitle);
            view.FindView(ref _firstNameField, Resource.Id.firstNameField);
            view.FindView(ref _lastNameField, Resource.Id.lastNameField);
            view.FindView(ref _streetAddressField, Resource.Id.streetAddressField);
            view.FindView(ref _aptNumberField, Resource.Id.aptNumberField);
            view.FindView(ref _cityField, Resource.Id.cityField);
            view.FindView(ref _stateField, Resource.Id.stateField);
            view.FindView(ref _zipcodeField, Resource.Id.zipcodeField);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // Sets the screen's title bar text, which is separate from the in-layout heading bound
            // next.
            this.OneWayBind(ViewModel, vm => vm.EditBillingInfoTitle, v => v.Title);
            this.OneWayBind(ViewModel, vm => vm.BillingInfoTitle, v => v._billingInfoTitle.Text);
            // Each field view gets its own child view model from the screen view model, not a
            // plain string.
            this.OneWayBind(ViewModel, vm => vm.FirstNameViewModel, v => v._firstNameField.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.LastNameViewModel, v => v._lastNameField.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.BillingInfoTitle, v => v._billingInfoTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.StreetAddressViewModel, v => v._streetAddressField.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.AptNumberViewModel, v => v._aptNumberField.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.CityViewModel, v => v._cityField.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.StateViewModel, v => v._stateField.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.ZipCodeViewModel, v => v._zipcodeField.ViewModel);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Lets the view model decide when saving is allowed by calling the fragment's
            // SaveButtonEnabled whenever that state changes.
            ViewModel.OnSaveEnabledUpdated = SaveButtonEnabled;
        }
    }
}
