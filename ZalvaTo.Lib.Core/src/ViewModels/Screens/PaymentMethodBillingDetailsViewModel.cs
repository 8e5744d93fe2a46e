/*
 * Builds a modal screen for editing a billing address. NewInstance resolves the view model from
 * the container, stores the address it was given, creates one text field per address part
 * prefilled from that address, and subscribes six of those fields to OnTextChanged. Each text
 * change recomputes SaveEnabled from those six fields' validation state and pushes the result
 * through OnSaveEnabledUpdated. On save, an analytics event records which fields differ from the
 * stored address; then a new address built from the field texts replaces the stored one and is
 * passed to the billing address manager.
 */
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class PaymentMethodBillingDetailsViewModel : ScreenViewModel, IModalViewModel
    {
        private readonly IBillingAddressManager _billingAddressManager;
        /// <summary>
        /// Address the fields are prefilled from and compared against on save; it may be null,
        /// since every read uses ?. and so yields null. After a save it holds the saved address, so
        /// a later save compares against that one.
        /// </summary>
        private BillingAddressDTO _billingAddressDTO;

        private bool _saveEnabled;

        public Action<bool> OnSaveEnabledUpdated { get; set; }
        public bool SaveEnabled
        {
            get => _saveEnabled;
            // The callback runs on every assignment, including one that SetProperty treats as no
            // change, so listeners may receive the same value twice.
            protected set
            {
                SetProperty(ref _saveEnabled, value);
                OnSaveEnabledUpdated?.Invoke(_saveEnabled);
            }
        }

        /// <summary>
        /// Only titles are set here; the field view models stay null until NewInstance runs
        /// SetupValidatableTextfieldViewModels, so an instance taken straight from the container
        /// cannot be used for editing.
        /// </summary>
        public PaymentMethodBillingDetailsViewModel(IBillingAddressManager billingAddressManager) : base()
        {
            _billingAddressManager = billingAddressManager;

            EditBillingInfoTitle = LocalizedStrings.NavTitle_EditBillingInfo;
            BillingInfoTitle = LocalizedStrings.BillingInfo_Title;
        }

        public static PaymentMethodBillingDetailsViewModel NewInstance(BillingAddressDTO billingAddress)
        {
            var viewModel = DependencyContainer.Get<PaymentMethodBillingDetailsViewModel>();
            // The address must be stored before the fields are built, because their default values
            // are read from it.
            viewModel._billingAddressDTO = billingAddress;
            viewModel.SetupValidatableTextfieldViewModels();
            // AptNumberViewModel is not subscribed: it has no validation and takes no part in
            // SaveEnabled. Nothing here calls OnTextChanged, so SaveEnabled keeps its default
            // false until a subscribed field reports a change.
            viewModel.FirstNameViewModel.OnTextChanged += viewModel.OnTextChanged;
            viewModel.LastNameViewModel.OnTextChanged += viewModel.OnTextChanged;
            viewModel.StreetAddressViewModel.OnTextChanged += viewModel.OnTextChanged;
            viewModel.CityViewModel.OnTextChanged += viewModel.OnTextChanged;
            viewModel.StateViewModel.OnTextChanged += viewModel.OnTextChanged;
            viewModel.ZipCodeViewModel.OnTextChanged += viewModel.OnTextChanged;
            return viewModel;
        }

        private ValidatableTextFieldViewModel _firstNameViewModel;
        public ValidatableTextFieldViewModel FirstNameViewModel
        {
            get => _firstNameViewModel;
            set => SetProperty(ref _firstNameViewModel, value);
        }

        private ValidatableTextFieldViewModel _lastNameViewModel;
        public ValidatableTextFieldViewModel LastNameViewModel
        {
            get => _lastNameViewModel;
            set => SetProperty(ref _lastNameViewModel, value);
        }

        private ValidatableTextFieldViewModel _streetAddressViewModel;
        public ValidatableTextFieldViewModel StreetAddressViewModel
        {
            get => _streetAddressViewModel;
            set => SetProperty(ref _streetAddressViewModel, value);
        }

        private ValidatableTextFieldViewModel _aptNumberViewModel;
        public ValidatableTextFieldViewModel AptNumberViewModel
        {
            get => _aptNumberViewModel;
            set => SetProperty(ref _aptNumberViewModel, value);
        }

        private ValidatableTextFieldViewModel _cityViewModel;
        public ValidatableTextFieldViewModel CityViewModel
        {
            get => _cityViewModel;
            set => SetProperty(ref _cityViewModel, value);
        }

        private ValidatableTextFieldViewModel _stateViewModel;
        public ValidatableTextFieldViewModel StateViewModel
        {
            get => _stateViewModel;
            set => SetProperty(ref _stateViewModel, value);
        }

        private ValidatableTextFieldViewModel _zipCodeViewModel;
        public ValidatableTextFieldViewModel ZipCodeViewModel
        {
            get => _zipCodeViewModel;
            set => SetProperty(ref _zipCodeViewModel, value);
        }
        
        private void SetupValidatableTextfieldViewModels()
        {
            // Fields with an ErrorMessage and AutomaticValidation validate as they change; each
            // field except the apartment field reports focus to OnFocusChanged.
            FirstNameViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.FirstName_Title,
                DefaultValue = _billingAddressDTO?.FirstName,
                ErrorMessage = LocalizedStrings.Validation_First_Name_Empty,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged
            });

            LastNameViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.LastName_Title,
                DefaultValue = _billingAddressDTO?.LastName,
                ErrorMessage = LocalizedStrings.Validation_Last_Name_Empty,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged
            });

            StreetAddressViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.StreetAddress_Title,
                DefaultValue = _billingAddressDTO?.Address1,
                ErrorMessage = LocalizedStrings.Validation_Street_Address_Empty,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged
            });

            // Validation type None and no focus callback, so FocusedTextField never refers to this
            // field.
            AptNumberViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.AptNumber_Title,
                DefaultValue = _billingAddressDTO?.Address2,
                TextFieldValidationType = TextInputValidationType.None
            });

            CityViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.City_Title,
                DefaultValue = _billingAddressDTO?.City,
                ErrorMessage = LocalizedStrings.Validation_City_Empty,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged
            });

            // State entry is capped at 2 characters and checked with the State validation type.
            StateViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.State_Title,
                DefaultValue = _billingAddressDTO?.State,
                TextFieldValidationType = TextInputValidationType.State,
                AutomaticValidation = true,
                MaxEntryLength = 2,
                FocusChanged = OnFocusChanged
            });

            // The prefill goes through DetermineZipCode so it fits the 5-character cap, and entry
            // uses the phone-number input type.
            ZipCodeViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.ZipCode_Tilte,
                DefaultValue = DetermineZipCode(_billingAddressDTO),
                TextFieldValidationType = TextInputValidationType.ZipCode,
                TextFieldInputType = TextFieldInputType.PhoneNumber,
                AutomaticValidation = true,
                MaxEntryLength = 5,
                FocusChanged = OnFocusChanged
            });
        }

        public string EditBillingInfoTitle { get; set; }
        public string BillingInfoTitle { get; set; }
        /// <summary>
        /// Holds the last field that gained focus; it is not cleared when focus is lost, because
        /// OnFocusChanged acts only when hasFocus is true.
        /// </summary>
        public ValidatableTextFieldViewModel FocusedTextField { get; set; }
        public bool HasRightCTA => true;
        public Action OnCloseDismissed => null;
        public Action OnSaveDismissed => null;

        private void OnFocusChanged(ValidatableTextFieldViewModel model, bool hasFocus)
        {
            if (hasFocus)
                FocusedTextField = model;

        }
        /// <summary>
        /// Saves and always resolves true, so the modal never blocks a save on its own; the Task is
        /// already complete when returned.
        /// </summary>
        public Task<bool> SaveValidate()
        {
            return OnSaveBillingInfo();
        }

        public Task<bool> CloseValidate()
        {
            return Task.FromResult(true);
        }

        public void TrackSaveSelected()
        {
        }

        public void TrackCloseSelected()
        {
            // Unlike the save path, this call uses AnalyticsManager without ?. .
            AnalyticsManager.Track(AnalyticsEvents.CommonActions.GenericCancelAction);
        }

        public void TrackModalDismissed()
        {
        }

        /// <summary>
        /// Each flag is bool.ToString(), so "True" or "False". Example: stored first name "Ann" and
        /// field text "Anne" give "True". With a null stored address, every field with non-null
        /// text gives "True". A stored zip "123456789" is prefilled as "12345", so an untouched zip
        /// field still gives "True". The apartment field has no entry.
        /// </summary>
        private Task<bool> OnSaveBillingInfo()
        {
            var dicAttributes = new System.Collections.Generic.Dictionary<string, object>();

            var dictOpSettingsUpdates = new System.Collections.Generic.Dictionary<string, string>
            {
                {  AnalyticsValues.BillingDetails.FirstName, (FirstNameViewModel.TextValue != _billingAddressDTO?.FirstName).ToString() },
                 { AnalyticsValues.BillingDetails.LastName, (LastNameViewModel.TextValue != _billingAddressDTO?.LastName).ToString() },
                 { AnalyticsValues.BillingDetails.StreetAddress, (StreetAddressViewModel.TextValue != _billingAddressDTO?.Address1).ToString() },
                 { AnalyticsValues.BillingDetails.City, (CityViewModel.TextValue != _billingAddressDTO?.City).ToString() },
                 { AnalyticsValues.BillingDetails.State,  (StateViewModel.TextValue != _billingAddressDTO?.State).ToString()},
                 { AnalyticsValues.BillingDetails.Zip, (ZipCodeViewModel.TextValue != _billingAddressDTO?.Zip).ToString()},


                };
            // The per-field flags travel as a single nested dictionary under one attribute key.
            dicAttributes.Add(AnalyticsVariables.Common.OpSettingsUpdates, dictOpSettingsUpdates);

            AnalyticsManager?.Track(AnalyticsEvents.CommonActions.GenericSaveButtonAction, dicAttributes);

            // Country is always set to the localized default country code, so any country on the
            // incoming address is not carried over.
            var billingAddress = new BillingAddressDTO
            {
                Address1 = StreetAddressViewModel.TextValue,
                Address2 = AptNumberViewModel.TextValue,
                City = CityViewModel.TextValue,
                State = StateViewModel.TextValue,
                Zip = ZipCodeViewModel.TextValue,
                Country = LocalizedStrings.CreditCard_Default_Country_Code,
                FirstName = FirstNameViewModel.TextValue,
                LastName = LastNameViewModel.TextValue
            };
            // Replacing the stored address makes the next save's change flags relative to this
            // save.
            _billingAddressDTO = billingAddress;
            // No result from the manager is checked; the method returns true whatever it does,
            // unless it throws.
            _billingAddressManager.SetBillingAddress(_billingAddressDTO);

            return Task.FromResult(true);
        }

        private void OnTextChanged()
        {
            // All six validated fields must pass. The apartment field is left out, so it never
            // affects whether Save is enabled.
            SaveEnabled = FirstNameViewModel.HasPassedValidation
                && LastNameViewModel.HasPassedValidation
                && StreetAddressViewModel.HasPassedValidation
                && CityViewModel.HasPassedValidation
                && StateViewModel.HasPassedValidation
                && ZipCodeViewModel.HasPassedValidation;
        }
        /// <summary>
        /// Cuts the stored zip to its first 5 characters, so "123456789" becomes "12345" and
        /// "12345-6789" becomes "12345". Null, empty or shorter values are returned as they are.
        /// </summary>
        private string DetermineZipCode(BillingAddressDTO billingAddressDTO)
        {
            var zipCode = billingAddressDTO?.Zip;

            if (!string.IsNullOrEmpty(zipCode) && zipCode.Length > 5)
            {
                return zipCode.Substring(0, 5);
            }

            return zipCode;
        }
    }
}
