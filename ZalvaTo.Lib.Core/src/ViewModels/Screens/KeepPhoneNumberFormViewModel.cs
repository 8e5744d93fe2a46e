/*
 * Drives a form where the user picks a previous carrier and enters a phone number to port onto a
 * device line. NewInstance stores the device and activation details and picks the title, header
 * and description text for edit or keep mode. Start then fetches carriers, builds the dropdown
 * items and creates the phone field and carrier dropdown view models, whose callbacks route back
 * into this class. Text changes and carrier picks recompute SaveEnabled, which forwards each value
 * to OnSaveEnabledUpdated. On save, the number is checked locally, then for porting eligibility;
 * an eligible number updates the line, and the outcome goes to OnNext.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// Keep Phone view model.
    /// </summary>
    public class KeepPhoneNumberFormViewModel : ScreenViewModel, IModalViewModel, Handlers.Interfaces.IDropDownHandler<string>
    {
        /// <summary>
        /// Set in NewInstance; it chooses between edit and keep wording there and picks the page
        /// view id in DeterminePageView.
        /// </summary>
        private bool _isEditYourNumber;

        /// <summary>
        /// Filled by LoadData from the activation service; while it is null, no field or dropdown
        /// view models exist. It is also handed on to OnNext.
        /// </summary>
        private List<Carriers> _listOfCarriers;
        /// <summary>
        /// Its LineId is the line that UpdateActivationLine changes once a number is eligible.
        /// </summary>
        private DeviceV2 _device;
        /// <summary>
        /// Supplies the existing port number for the edit description, and the business name,
        /// account names and SSN last 4 reused when building the activation body.
        /// </summary>
        private ActivationDetailsDTO _activationDetails;
        /// <summary>
        /// Key of the prompt entry added to the carrier list; HasDropDownValuesChanged treats it
        /// the same as no selection.
        /// </summary>
        private const string selectCarrierKey = "selectCarrier";

        #region HandlerDeclaration

        private readonly string TAG = typeof(KeepPhoneNumberFormViewModel).Name;
        /// <summary>
        /// These services are resolved from the dependency container as each instance is created,
        /// before NewInstance sets any state.
        /// </summary>
        private readonly IActivationService _activationService = DependencyContainer.Get<IActivationService>();
        private readonly Managers.Interfaces.IDeviceManager _deviceManager = DependencyContainer.Get<Managers.Interfaces.IDeviceManager>();
        private readonly Providers.Interfaces.IPhoneNumberFormatProvider _phoneNumberFormatProvider = DependencyContainer.Get<Providers.Interfaces.IPhoneNumberFormatProvider>();
        private readonly Managers.Interfaces.ICacheManager _cacheManager = DependencyContainer.Get<Managers.Interfaces.ICacheManager>();
        #endregion

        public bool HasRightCTA => true;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ZalvaTo.Lib.Core.ViewModels.Screens.KeepPhoneNumberFormViewModel"/> class.
        /// </summary>
        public KeepPhoneNumberFormViewModel()
        {
            // FormattedMobileNumberValue is read here at construction time, before anything has
            // assigned it, so the options receive its unset value.
            EditOptions = new EditFieldOptions(
                LocalizedStrings.NavTitle_EditMobile,
                LocalizedStrings.Settings_MobileNumber,
                FormattedMobileNumberValue,
                LocalizedStrings.Settings_MobileNumberError,
                false,
                TextFieldInputType.PhoneNumber);
        }

        /// <summary>
        /// Takes the instance from the container and sets the fields before the texts, because the
        /// texts depend on _isEditYourNumber. In edit mode the formatted current PortTn is inserted
        /// into the edit description template; keep mode uses the fixed keep description.
        /// </summary>
        public static KeepPhoneNumberFormViewModel NewInstance(DeviceV2 device, ActivationDetailsDTO activationDetails, bool isEditYourNumber = false)
        {
            var keepPhoneNumberViewModel = DependencyContainer.Get<KeepPhoneNumberFormViewModel>();
            keepPhoneNumberViewModel._device = device;
            keepPhoneNumberViewModel._activationDetails = activationDetails;
            var currentPhoneNumber = keepPhoneNumberViewModel._phoneNumberFormatProvider.Format(keepPhoneNumberViewModel._activationDetails?.PortingDetails?.PortTn);
            keepPhoneNumberViewModel._isEditYourNumber = isEditYourNumber;
            keepPhoneNumberViewModel.ScreenTitle = keepPhoneNumberViewModel._isEditYourNumber ? LocalizedStrings.Activation_EditNumberTitle : LocalizedStrings.Activation_KeepNumberTitle;
            keepPhoneNumberViewModel.KeepCurrentNumberHeader = keepPhoneNumberViewModel._isEditYourNumber ? LocalizedStrings.Activation_EditNumberHeader : LocalizedStrings.Activation_KeepNumberHeader;
            keepPhoneNumberViewModel.KeepCurrentNumberDescription = keepPhoneNumberViewModel._isEditYourNumber ? string.Format(LocalizedStrings.Activation_EditNumberDescription, currentPhoneNumber) : LocalizedStrings.Activation_KeepNumberDescription;
            return keepPhoneNumberViewModel;
        }

        #region Properties

        /// <inheritdoc />
        protected override string InitializedAnalyticsId => DeterminePageView();

        /// <summary>
        /// Gets or sets the keep current number header.
        /// </summary>
        /// <value>The keep current number header.</value>
        public string KeepCurrentNumberHeader { get; set; }

        /// <summary>
        /// Gets or sets the keep current number description.
        /// </summary>
        /// <value>The keep current number description.</value>
        public string KeepCurrentNumberDescription { get; set; }

        /// <summary>
        /// Gets or sets the selected carrier item.
        /// </summary>
        /// <value>The selected carrier item.</value>
        public string SelectedCarrierItem { get; set; }

        /// <summary>
        /// Gets or sets the new mobile number value.
        /// </summary>
        /// <value>The new mobile number value.</value>
        public string FormattedMobileNumberValue { get; set; }

        /// <summary>
        /// Size of CarrierList right after GetCarrierList, prompt included; OnPickerEditing
        /// compares against it so that index 0 is removed only once.
        /// </summary>
        private int _carrierCount { get; set; }

        /// <summary>
        /// Gets the on close dismissed.
        /// </summary>
        /// <value>The on close dismissed.</value>
        public System.Action OnCloseDismissed { get; }

        /// <summary>
        /// Gets the on save dismissed.
        /// </summary>
        /// <value>The on save dismissed.</value>
        public System.Action OnSaveDismissed { get; }

        /// <summary>
        /// Gets or sets the on dismiss.
        /// </summary>
        /// <value>The on dismiss.</value>
        public System.Action OnDismiss { get; set; }

        /// <summary>
        /// Gets or sets the OnPickerEditingAction.
        /// </summary>
        /// <value>The OnPickerEditingAction.</value>
        public System.Action OnPickerEditingAction { get; set; }

        /// <summary>
        /// Gets or sets the OnPickerDismissAction
        /// </summary>
        /// <value>The OnPickerDismissAction.</value>
        public System.Action OnPickerDismissAction { get; set; }

        /// <summary>
        /// Gets or sets the OnViewValuesAction
        /// </summary>
        /// <value>The OnViewValuesAction.</value>
        public System.Action OnViewValuesAction { get; set; }

        /// <summary>
        /// Receives every key passed to OnItemSelected, including the prompt key.
        /// </summary>
        public System.Action<string> SelectedCategoryItem { get; set; }


        /// <summary>
        /// Gets or sets the on save SaveEnabled
        /// </summary>
        /// <value>The OnSaveEnabledUpdated.</value>
        public System.Action<bool> OnSaveEnabledUpdated { get; set; }

        /// <summary>
        /// Gets or sets the on next.
        /// </summary>
        /// <value>The on next.</value>
        public System.Action<bool, DeviceV2, string, string, System.Action, List<Carriers>> OnNext { get; set; }

        /// <summary>
        /// Gets or sets the edit field options.
        /// </summary>
        /// <value>The edit field options.</value>
        public EditFieldOptions EditOptions { get; set; }

        private bool _saveEnabled;
        /// <summary>
        /// The setter invokes OnSaveEnabledUpdated on every assignment, passing the stored value
        /// after SetProperty.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                return _saveEnabled;
            }
            set
            {
                SetProperty(ref _saveEnabled, value);
                OnSaveEnabledUpdated?.Invoke(_saveEnabled);
            }
        }
        private List<Models.DropDownItem<string>> _carrierList;
        public List<Models.DropDownItem<string>> CarrierList
        {
            get
            {
                return _carrierList;
            }
            set
            {
                SetProperty(ref _carrierList, value);
            }
        }

        /// <summary>
        /// Gets the phone number text field view model.
        /// </summary>
        /// <value>The phone number text field view model.</value>
        private ValidatableTextFieldViewModel _phoneNumberTextFieldViewModel;
        public ValidatableTextFieldViewModel PhoneNumberTextFieldViewModel
        {
            get { return _phoneNumberTextFieldViewModel; }
            set { SetProperty(ref _phoneNumberTextFieldViewModel, value); }
        }

        /// <summary>
        /// The previous carrier drop down view model.
        /// </summary>
        private DropDownViewModel<string> _previousCarrierDropDownViewModel;
        public DropDownViewModel<string> PreviousCarrierDropDownViewModel
        {
            get { return _previousCarrierDropDownViewModel; }
            set { SetProperty(ref _previousCarrierDropDownViewModel, value); }
        }

        #endregion

        /// <summary>
        /// The base start runs first, then the carriers are loaded.
        /// </summary>
        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        /// <summary>
        /// The lambda only assigns _listOfCarriers, so the result is read from that field after
        /// HandleLoadData returns; if it is still null, the method stops before building anything.
        /// </summary>
        private async Task LoadData()
        {
            Func<Task> GetListOfCarriers = async () =>
            {
                _listOfCarriers = await _activationService.GetActivationCarriers();
            };
            await HandleLoadData(GetListOfCarriers);
            if (_listOfCarriers == null)
            {
                return;
            }
            // CarrierList must be built first, because the dropdown created next takes it as its
            // items.
            GetCarrierList(_listOfCarriers);
            CreateFieldAndDropDownViewModel();
        }
        
        /// <summary>
        /// Validate this instance.
        /// </summary>
        public Task<bool> SaveValidate()
        {
            // Trims the entry; an invalid number returns false at once, with no progress HUD,
            // service call or OnNext. A valid one is passed on as its raw value.
            var phoneNumber = PhoneNumberTextFieldViewModel.TextValue?.Trim();
            if (!IsValidPhoneNumber(phoneNumber)) return Task.FromResult(false);
            return VerifyPhoneNumber(phoneNumber.PhoneNumberRawValue());
        }

        /// <summary>
        /// Validate this instance.
        /// </summary>
        public Task<bool> CloseValidate()
        {
            // Notifies OnDismiss and always allows the modal to close.
            OnDismiss?.Invoke();
            return Task.FromResult(true);
        }

        /// <summary>
        /// Tracks the save event
        /// </summary>
        public void TrackSaveSelected()
        {
        }

        /// <summary>
        /// Tracks the close event
        /// </summary>
        public void TrackCloseSelected()
        {
            // Records a generic cancel action when the modal is closed.
            AnalyticsManager?.Track(AnalyticsEvents.CommonActions.GenericCancelAction);

        }

        /// <summary>
        /// Tracks the dismissed event
        /// </summary>       
        public void TrackModalDismissed() {
        }

        /// <summary>
        /// Save is enabled only if a real carrier is selected, the field has passed validation and
        /// the number is valid. Example: picking the prompt key makes HasDropDownValuesChanged
        /// false, so Save turns off whatever the number is. Always completes with true.
        /// </summary>
        public Task OnItemSelected(string currentSelectedItem)
        {
            // set the new value
            SelectedCarrierItem = currentSelectedItem;
            SelectedCategoryItem?.Invoke(currentSelectedItem);
            SaveEnabled = HasDropDownValuesChanged(SelectedCarrierItem) && PhoneNumberTextFieldViewModel.HasPassedValidation && IsValidPhoneNumber(PhoneNumberTextFieldViewModel.TextValue);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Every dropdown selection is accepted.
        /// </summary>
        public bool ValidateSelection(string key)
        {
            return true;
        }

        /// <summary>
        /// While the list still has its original count, the entry at index 0 is removed, so this
        /// happens on the first editing only. Example: 4 carriers give a count of 5; the first
        /// editing drops index 0, leaving 4, and later editings remove nothing. On non-Android
        /// platforms index 0 is the prompt.
        /// </summary>
        protected void OnPickerEditing()
        {
            if (CarrierList.Count == _carrierCount)
            {
                CarrierList.RemoveAt(0);
            }
            OnPickerEditingAction?.Invoke();
        }

        /// <summary>
        /// If the picker closes with nothing selected, the first item's key is chosen through
        /// OnItemSelected, so SaveEnabled is recomputed as well. The returned task is discarded.
        /// </summary>
        protected void OnPickerDismiss()
        {
            if (SelectedCarrierItem == null)
            {
                OnItemSelected(CarrierList.First().Key);
            }
            OnPickerDismissAction?.Invoke();
        }

        /// <summary>
        /// Validates the phone field before the view is notified, so its validation state is
        /// current.
        /// </summary>
        protected void OnViewValues()
        {
            PhoneNumberTextFieldViewModel.Validate();
            OnViewValuesAction?.Invoke();

        }
        /// <summary>
        /// Each carrier name becomes both key and display text. The prompt entry goes last on
        /// Android and first elsewhere, and the resulting size is stored in _carrierCount. Example
        /// on iOS with carriers A and B: [prompt, A, B], count 3. Each call replaces CarrierList
        /// with a new list.
        /// </summary>
        public void GetCarrierList(List<Carriers> carriers)
        {
            CarrierList = new List<Models.DropDownItem<string>>();
            foreach (string carrierName in carriers.Select(carrier => carrier.Name).ToList())
            {
                Models.DropDownItem<string> dropDownItem = new Models.DropDownItem<string>(carrierName, carrierName);
                CarrierList.Add(dropDownItem);
            }
            if (_deviceManager.Platform == DeviceOSType.Android)
            {
                CarrierList.Add(new Models.DropDownItem<string>(selectCarrierKey, LocalizedStrings.Activation_SelectCarier));
            }
            else
            {
                CarrierList.Insert(0, new Models.DropDownItem<string>(selectCarrierKey, LocalizedStrings.Activation_SelectCarier));
            }

            _carrierCount = CarrierList.Count;
        }

        /// <summary>
        /// The phone field validates automatically and takes at most 10 characters. The dropdown
        /// starts at index 0, which is the prompt on non-Android platforms. Setting DropDownHandler
        /// to this routes selections to OnItemSelected and ValidateSelection.
        /// </summary>
        private void CreateFieldAndDropDownViewModel() {
            PhoneNumberTextFieldViewModel = new ValidatableTextFieldViewModel(
                new ValidatableTextFieldOptions {
                    Placeholder = LocalizedStrings.Activation_NumberField,
                    ErrorMessage = LocalizedStrings.Settings_MobileNumberError,
                    TextFieldValidationType = Enums.TextInputValidationType.PhoneNumber,
                    TextFieldInputType = TextFieldInputType.PhoneNumber,
                    AutomaticValidation = true,
                    MaxEntryLength = 10
                }

            );

            PreviousCarrierDropDownViewModel = new DropDownViewModel<string>(
                  LocalizedStrings.Activation_PreviousCarier,
                  selectedIndex: 0,
                  items: CarrierList
              ) {
                DropDownHandler = this,
                OnPickerEditing = OnPickerEditing,
                OnPickerDismiss = OnPickerDismiss,
                OnViewValues = OnViewValues,
            };

            PhoneNumberTextFieldViewModel.OnTextChanged = OnTextChanged;
        }
        /// <summary>
        /// Recomputes SaveEnabled on each change. Once exactly 10 characters are entered and the
        /// number is still not valid, the field is forced into a failed state so the error shows;
        /// shorter input is left to automatic validation.
        /// </summary>
        private void OnTextChanged() {
            var phoneNumber = PhoneNumberTextFieldViewModel.TextValue;
            SaveEnabled = PhoneNumberTextFieldViewModel.HasPassedValidation && HasDropDownValuesChanged(SelectedCarrierItem) && IsValidPhoneNumber(phoneNumber);
            if(phoneNumber.Length == 10 && !IsValidPhoneNumber(phoneNumber))
            {
                PhoneNumberTextFieldViewModel.FailValidation();
            }

        }
        /// <summary>
        /// True only for a non-null key other than the prompt key.
        /// </summary>
        private bool HasDropDownValuesChanged(string currentCarrier)
        {
            if (currentCarrier != selectCarrierKey && currentCarrier != null) { return true; }
            return false;

        }

        /// <summary>
        /// Strips the input to its raw value, then checks it, as SaveValidate does before
        /// verification.
        /// </summary>
        private bool IsValidPhoneNumber(string newValue) =>
             newValue.PhoneNumberRawValue().IsPhoneNumberValid();

        /// <summary>
        /// The analytics payload records the selected carrier. The HUD stays up across the
        /// eligibility call and any line update.
        /// </summary>
        async Task<bool> VerifyPhoneNumber(string phoneNumber)
        {
            var values = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.SignIn.SelectedOptions, new string[] {SelectedCarrierItem} }
            };
            ProgressHUDHandler?.ShowProgressHUD(LocalizedStrings.Activation_CheckingPhoneNumber_ProgressBar);

            // This is null if the eligibility call or the line update throws. The catch below then
            // falls through, so the progress HUD is still dismissed, analytics still tracked and
            // OnNext still invoked, with eligibility reported as false.
            PortingEligibilityDTO eligibilityDTO = null;
            try
            {
                eligibilityDTO = await _activationService.GetActivationPortingEligibility(phoneNumber);
                // Only an eligible number leads to a line update; otherwise the method goes
                // straight on to dismiss the HUD and report false.
                if (eligibilityDTO.IsEligible)
                {
                    ActivationBody activationBody = null;
                    // Two body shapes exist. Without an existing carrier business name, the body
                    // sends the literal business name plus carrier, number and SSN last 4.
                    // Otherwise it sends the account first and last names, each falling back to a
                    // literal when blank or null.
                    if (_activationDetails?.PortingDetails?.CarrierBusinessName == null)
                    {
                        activationBody = new ActivationBody
                        {
                            Type = ActivationType.PortNumber,
                            PortingDetails = new PortingDetails()
                            {
                                CarrierBusinessName = "businessName",
                                PortTn = phoneNumber,
                                CarrierName = SelectedCarrierItem,
                                SsnLast4 = _activationDetails?.PortingDetails?.SsnLast4,
                            }
                        };
                    }
                    else
                    {
                        activationBody = new ActivationBody
                        {
                            Type = ActivationType.PortNumber,
                            PortingDetails = new PortingDetails()
                            {
                                CarrierAccountFirstname = string.IsNullOrWhiteSpace(_activationDetails?.PortingDetails?.CarrierAccountFirstname) ? "firstName" : _activationDetails?.PortingDetails?.CarrierAccountFirstname,
                                CarrierAccountLastname = string.IsNullOrWhiteSpace(_activationDetails?.PortingDetails?.CarrierAccountLastname) ? "lastName" : _activationDetails?.PortingDetails?.CarrierAccountLastname,
                                PortTn = phoneNumber,
                                CarrierName = SelectedCarrierItem,
                                SsnLast4 = _activationDetails?.PortingDetails?.SsnLast4,
                            }
                        };
                    }
                    // The cache refresh for a line activation status change runs only after the
                    // update call returns without throwing.
                    await _activationService.UpdateActivationLine(_device.LineId, activationBody);
                    _cacheManager?.OnCacheRefresh(CacheRefreshType.LineActivationStatusChange);
                }
            }
            catch (Exception ex)
            {
                Helpers.Logger.Error(TAG, "VerifyPhoneNumber's  Failed: ", ex);
                // A failure in the line update also lands here, after eligibility was true, so the
                // result reported to OnNext is false.
                eligibilityDTO = null;
            }
            ProgressHUDHandler?.DismissProgressHUD();
            AnalyticsManager?.Track(AnalyticsEvents.CommonActions.ContinueButtonAction, values);
            OnNext?.Invoke(eligibilityDTO?.IsEligible ?? false, _device, SelectedCarrierItem, phoneNumber, ResetFields, _listOfCarriers);
            // The return value matches what OnNext received.
            return eligibilityDTO?.IsEligible ?? false;
        }

        /// <summary>
        /// Handed to OnNext as a callback; it turns Save off and calls OnSaveEnabledUpdated with
        /// false.
        /// </summary>
        public void ResetFields()
        {
            SaveEnabled = false;
        }

        /// <summary>
        /// Supplies InitializedAnalyticsId, choosing the edit or keep page view from the mode set
        /// in NewInstance.
        /// </summary>
        private string DeterminePageView()
        {
            if (_isEditYourNumber)
            {
                return AnalyticsEvents.Activation.ActivationEditNumberPageView;
            }
            return AnalyticsEvents.Activation.ActivationKeepNumberPageView;
        }
    }
}
