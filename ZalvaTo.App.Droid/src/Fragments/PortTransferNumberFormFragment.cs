/*
 * Shows a form for moving a phone line's number over from a previous carrier, with Android views
 * wired to a ReactiveUI view model. NewInstance packs the chosen carrier, the device and the
 * carrier list into the fragment's arguments. RetrieveArguments reads them back into fields, and
 * CreateViewModel builds the view model from those same fields, so the arguments must be read
 * before the view model is created. FindViews resolves each widget, and SetupBindings pushes view
 * model values, child view models and visibility flags onto those widgets. SetupActions gives the
 * view model callbacks for the keyboard, the save state, dismissal and opening the activation
 * status screen.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ReactiveUI;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using AndroidX.CardView.Widget;
using Android.Widget;
using Android.OS;
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Android.Content.Res;

namespace ZalvaTo.App.Droid.Fragments
{
    public class PortTransferNumberFormFragment : ModalFragment<PortTransferNumberFormViewModel>
    {
   
        /// <summary>
        /// These three hold the fragment arguments. They are filled only in RetrieveArguments and
        /// passed unchanged to the view model factory.
        /// </summary>
        DeviceV2 _device;
        List<Carriers> _listOfCarriers;
        string _selectedCarrierItem;
        /// <summary>
        /// The layout that FindViews searches; every Resource.Id used below has to exist in it.
        /// </summary>
        protected override int FragmentLayout => Resource.Layout.fragment_transfer_number;

        BodyTextView _transferNumberLineName;
        Title3TextView _transferNumberLineNumber;
        BodyTextView _transferNumberInstructions;
        LinkTextView _findYourAccountNumberAndPinLink;
        Caption1TextView _smbAccountHolderCopytext;
        CarriersDropDownView _transferNumberCarriersDropdown;

        /// <summary>
        /// Which of these fields are visible is not fixed here; the IsSmbCustomerType and
        /// HasBusinessName bindings in SetupBindings show or hide them.
        /// </summary>
        CarriersDropDownView _identificationMethodsDropdown;
        CarriersDropDownView _accountHolderOptionsDropdown;
        ValidatableTextFieldView _firstNameTextfield;
        ValidatableTextFieldView _lastNameTextfield;
        ValidatableTextFieldView _accountHolderfirstNameTextfield;
        ValidatableTextFieldView _accountHolderlastNameTextfield;
        ValidatableTextFieldView _businessNameTextfield;
        ValidatableTextFieldView _billingAddressTextfield;
        ValidatableTextFieldView _aptNumberTextfield;
        ValidatableTextFieldView _cityTextfield;
        ValidatableTextFieldView _stateTextfield;
        ValidatableTextFieldView _zipcodeTextfield;
        ValidatableTextFieldView _accountNumberTextfield;
        SecureValidatableTextFieldView _accountPinTextfield;
        SecureValidatableTextFieldView _ssnTTextfield;
        SecureValidatableTextFieldView _smbTextfield;

        BannerView _bannerView;
        CardView _activationBannerCardView;

        /// <summary>
        /// These containers are shown or hidden as whole groups, so every field inside one follows
        /// the container's visibility.
        /// </summary>
        LinearLayout _ssnTextfieldContainer;
        LinearLayout _identificationMethodsContainer;
        LinearLayout _accountHolderContainer;
        protected override bool DisplaysUpArrow => true;

        /// <summary>
        /// The bundle keys come from nameof of the private fields, and RetrieveArguments uses the
        /// same nameof expressions. Renaming a field therefore changes the key on both sides
        /// together, while a hard-coded string on either side would break the match.
        /// </summary>
        public static PortTransferNumberFormFragment NewInstance (string selectedCarrierItem, DeviceV2 device, List<Carriers> listOfCarriers)
        {
            var args = new Bundle();
            args.PutArg(nameof(_selectedCarrierItem), selectedCarrierItem);
            args.PutArg(nameof(_device), device);
            args.PutArg(nameof(_listOfCarriers), listOfCarriers);
            return new PortTransferNumberFormFragment() { Arguments = args };
        }

        /// <summary>
        /// This uses the fields set by RetrieveArguments. If it ran first, all three values would
        /// still be null.
        /// </summary>
        protected override PortTransferNumberFormViewModel CreateViewModel() => PortTransferNumberFormViewModel.NewInstance(_selectedCarrierItem, _device, _listOfCarriers);

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            // Each GetArg type must match what NewInstance stored under that key: DeviceV2,
            // List<Carriers> and string.
            _device = Arguments.GetArg<DeviceV2>(nameof(_device));
            _listOfCarriers = Arguments.GetArg<List<Carriers>>(nameof(_listOfCarriers));
            _selectedCarrierItem = Arguments.GetArg<string>(nameof(_selectedCarrierItem));

        }
        /// <summary>
        /// Each FindView call assigns its field by ref. SetupBindings reaches into these fields, so
        /// every bound widget needs a matching lookup here.
        /// </summary>
        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _transferNumberLineName, Resource.Id.transferNumberLineName);
            view.FindView(ref _transferNumberLineNumber, Resource.Id.transferNumberLineNumber);
            view.FindView(ref _transferNumberInstructions, Resource.Id.transferNumberInstructions);
            view.FindView(ref _findYourAccountNumberAndPinLink, Resource.Id.findYourAccountNumberAndPinLink);
            view.FindView(ref _transferNumberCarriersDropdown, Resource.Id.transferNumberCarriersDropdown);
            view.FindView(ref _accountNumberTextfield, Resource.Id.accountNumberTextfield);
            view.FindView(ref _accountPinTextfield, Resource.Id.accountPinTextfield);
            view.FindView(ref _zipcodeTextfield, Resource.Id.zipcodeTextfield);
            view.FindView(ref _ssnTTextfield, Resource.Id.ssnTTextfield);
            view.FindView(ref _bannerView, Resource.Id.bannerView);
            view.FindView(ref _activationBannerCardView, Resource.Id.activationBannerCardView);
            view.FindView(ref _smbTextfield, Resource.Id.smbTextfield);

            view.FindView(ref _identificationMethodsDropdown, Resource.Id.identificationMethodsDropdown);
            view.FindView(ref _identificationMethodsContainer, Resource.Id.identificationMethodsContainer);
            view.FindView(ref _ssnTextfieldContainer, Resource.Id.ssnTextfieldContainer);
            view.FindView(ref _accountHolderOptionsDropdown, Resource.Id.accountHolderOptionsDropdown);
            view.FindView(ref _businessNameTextfield, Resource.Id.businessNameTextfield);
            view.FindView(ref _firstNameTextfield, Resource.Id.firstNameTextfield);
            view.FindView(ref _lastNameTextfield, Resource.Id.lastNameTextfield);
            view.FindView(ref _accountHolderfirstNameTextfield, Resource.Id.accountHolderfirstNameTextfield);
            view.FindView(ref _accountHolderlastNameTextfield, Resource.Id.accountHolderlastNameTextfield);
            view.FindView(ref _aptNumberTextfield, Resource.Id.aptNumberTextfield);
            view.FindView(ref _cityTextfield, Resource.Id.cityTextfield);
            view.FindView(ref _stateTextfield, Resource.Id.stateTextfield);
            view.FindView(ref _billingAddressTextfield, Resource.Id.billingAddressTextfield);
            view.FindView(ref _accountHolderContainer, Resource.Id.accountHolderContainer);

            view.FindView(ref _smbAccountHolderCopytext, Resource.Id.smbAccountHolderCopytext);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            //set your Names and Numbers
            this.OneWayBind(ViewModel, vm => vm.LineName, v => v._transferNumberLineName.Text);

            this.OneWayBind(ViewModel, vm => vm.LineNumber, v => v._transferNumberLineNumber.Text);

            this.OneWayBind(ViewModel, vm => vm.Description, v => v._transferNumberInstructions.Text);

            this.OneWayBind(ViewModel, vm => vm.SMBAccountHolderCopyText, v => v._smbAccountHolderCopytext.Text);

            this.OneWayBind(ViewModel, vm => vm.FindYourAccountNumberAndPinButtonText, v => v._findYourAccountNumberAndPinLink.LinkText);

            this.BindCommand(ViewModel, vm => vm.FindYourAccountNumberAndPin, v => v._findYourAccountNumberAndPinLink);

            //Account Information
            this.OneWayBind(ViewModel, vm => vm.AccountNumberViewModel, v => v._accountNumberTextfield.ViewModel);

            this.OneWayBind(ViewModel, vm => vm.AccountHolderDropDownViewModel, v => v._accountHolderOptionsDropdown.ViewModel);
            // FirstNameViewModel and LastNameViewModel are each bound to two text fields, a
            // personal pair and an account-holder pair. The visibility bindings below make sure
            // only one pair is shown at a time, so both pairs edit the same values.
            this.OneWayBind(ViewModel, vm => vm.FirstNameViewModel, v => v._firstNameTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.LastNameViewModel, v => v._lastNameTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.FirstNameViewModel, v => v._accountHolderfirstNameTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.LastNameViewModel, v => v._accountHolderlastNameTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.BusinessNameViewModel, v => v._businessNameTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.BillingAddressViewModel, v => v._billingAddressTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.AptNumberViewModel, v => v._aptNumberTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.CityViewModel, v => v._cityTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.StateViewModel, v => v._stateTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.AccountPinViewModel, v => v._accountPinTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.ZipCodeViewModel, v => v._zipcodeTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.SSNViewModel, v => v._ssnTTextfield.ViewModel);

            // Carrier Dropdown
            this.OneWayBind(ViewModel, vm => vm.PreviousCarrierDropDownViewModel, v => v._transferNumberCarriersDropdown.ViewModel);

            // Banner Injection
            this.OneWayBind(ViewModel, vm => vm.PortBannerViewModel, v => v._bannerView.ViewModel);
            // IsVisibleConverter turns HasBanner into the card's visibility, so the banner card
            // appears only when the view model reports a banner.
            this.OneWayBind(ViewModel, vm => vm.HasBanner, v => v._activationBannerCardView.Visibility, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.SmbIdentificationTextFieldViewModel, v => v._smbTextfield.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.IdentificationMethodDropDownViewModel, v => v._identificationMethodsDropdown.ViewModel);

            // IsSmbCustomerType switches the form between two layouts. When it is true, the
            // account-holder and identification-method containers show, and the SSN container and
            // personal first and last name fields are gone. When it is false, the opposite holds.
            // IsGoneConverter gives the inverse of IsVisibleConverter on the same flag.
            this.OneWayBind(ViewModel, vm => vm.IsSmbCustomerType, v => v._accountHolderContainer.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.IsSmbCustomerType, v => v._ssnTextfieldContainer.Visibility, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.IsSmbCustomerType, v => v._identificationMethodsContainer.Visibility, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.IsSmbCustomerType, v => v._firstNameTextfield.Visibility, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.IsSmbCustomerType, v => v._lastNameTextfield.Visibility, new IsGoneConverter());
            // HasBusinessName chooses between a business name and account-holder first and last
            // names. When it is true, the business field shows and both account-holder name fields
            // are gone; when it is false, it is the other way round. These fields sit inside the
            // account-holder container, so they only appear for SMB customers.
            this.OneWayBind(ViewModel, vm => vm.HasBusinessName, v => v._businessNameTextfield.Visibility, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.HasBusinessName, v => v._accountHolderlastNameTextfield.Visibility, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.HasBusinessName, v => v._accountHolderfirstNameTextfield.Visibility, new IsGoneConverter());
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model triggers these delegates itself. Navigation and keyboard handling
            // stay in the fragment, and the view model decides when they happen.
            ViewModel.OnSaveEnabledUpdated = SaveButtonEnabled;
            ViewModel.OnViewValuesAction = DismissKeyboard;
            ViewModel.OnDismiss = Dismiss;
            ViewModel.OnTransferNumber = LineActivationStatusScreen;

        }

        /// <summary>
        /// The view model calls this with isFailure. It builds an intent back to
        /// StartActivationActivity for the same device before deciding where to go.
        /// </summary>
        void Dismiss(bool isFailure)
        {
            var intent = StartActivationActivity.NewIntent(Context, _device);
            // NavigateUpTo runs before isFailure is checked, so the up-navigation is attempted
            // even on failure. When it succeeds it has already brought the existing activation
            // screen back, so without a failure nothing more is started. Every other case falls
            // through to the dashboard.
            if (Activity.NavigateUpTo(intent) && !isFailure)
            {
                return;
            }

            // This is reached when up-navigation fails, or when isFailure is true even though
            // up-navigation succeeded. In both cases it opens the dashboard through its return
            // intent.
            var returnIntent = DashboardActivity.ReturnIntent(Context);
            Context.StartActivity(returnIntent);
        }

        /// <summary>
        /// This matches the OnTransferNumber delegate, so the view model supplies the device, the
        /// activation details and the landline flag, and they are forwarded unchanged to
        /// LineActivationStatusActivity.
        /// </summary>
        void LineActivationStatusScreen(DeviceV2 device, ActivationDetailsDTO activationDetails, bool isLandline)
        {
            var intent = LineActivationStatusActivity.NewIntent(Context, device, activationDetails, isLandline);
            Context.StartActivity(intent);
        }

    }
}
