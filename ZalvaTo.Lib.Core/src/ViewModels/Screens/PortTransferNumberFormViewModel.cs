/*
 * This view model runs the form for porting a phone number from a previous carrier, for both
 * residential and commercial (SMB) customers. NewInstance sets the device and carrier and builds
 * first versions of the dropdown lists. Start then loads the device, activation details and, if
 * needed, the carrier list in parallel, and decides whether this is a retry after a rejected port.
 * On a retry it prefills the fields with the rejected values and marks those the porting error
 * codes name. Each text edit or picker dismissal recomputes SaveEnabled through OnPropertyChanged.
 * SaveValidate submits through UpdateActivationLine and then ActivateLine, refreshes the cache,
 * and hands the re-read device to OnTransferNumber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DataFactories;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;


namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// The class is registered as DropDownHandler on every dropdown it creates, so OnItemSelected
    /// and ValidateSelection receive their callbacks. As a modal it supplies CloseValidate and
    /// SaveValidate for the close and right-hand buttons.
    /// </summary>
    public class PortTransferNumberFormViewModel : ScreenViewModel, IModalViewModel, IDropDownHandler<string>
    {
        #region BaseImplementation

        /// <summary>
        /// Each service here is resolved from DependencyContainer when the instance is created,
        /// before the constructor body runs. The rest of the class uses these fields without
        /// re-resolving them.
        /// </summary>
        private readonly IConfigurationManager _configurationManager = DependencyContainer.Get<IConfigurationManager>();

        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider =
            DependencyContainer.Get<IPhoneNumberFormatProvider>();

        private readonly IDeviceManager _deviceManager = DependencyContainer.Get<IDeviceManager>();
        private readonly IActivationService _activationService = DependencyContainer.Get<IActivationService>();
        private readonly ICacheManager _cacheManager = DependencyContainer.Get<ICacheManager>();
        private readonly ICustomerService _customerService = DependencyContainer.Get<ICustomerService>();

        /// <summary>
        /// This tag is passed to every Logger.Error call in the class, so log lines carry the class
        /// name.
        /// </summary>
        private static readonly string TAG = typeof(PortTransferNumberFormViewModel).Name;

        /// <summary>
        /// The constructor sets only fixed texts and the command. The device, carrier and lists
        /// come from NewInstance, which resolves the instance from the container and then fills its
        /// private fields directly.
        /// </summary>
        public PortTransferNumberFormViewModel()
        {
            ScreenTitle = LocalizedStrings.Activation_TransferNumber;
            FindYourAccountNumberAndPinButtonText =
                LocalizedStrings.Activation_FindYourAccountNumberAndPinButtonText;
            Description = LocalizedStrings.Activation_TranferNumberDescription;
            // ReactiveCommand.Create wraps the handler so the view can bind the find-account
            // button to a command rather than to a method.
            FindYourAccountNumberAndPin = ReactiveCommand.Create(OnFindYourAccountNumberAndPin);
            SMBAccountHolderCopyText = LocalizedStrings.SMB_PortTransferForm_AccountHolderCopyText;
        }

        /// <summary>
        /// The lists are built here so the view can bind before Start. LoadData rebuilds them once
        /// activation details are known. The banner shows only when the chosen carrier name
        /// contains the AlbetoVoice constant, and a null carrier means no banner.
        /// </summary>
        public static PortTransferNumberFormViewModel NewInstance(string selectedCarrierItem,
            DeviceV2 device, List<Carriers> listOfCarriers = null)
        {
            // The instance is resolved through the container, and its private fields are then set
            // directly. This works only because NewInstance is a member of the same class.
            var portTransferForm = DependencyContainer.Get<PortTransferNumberFormViewModel>();
            portTransferForm._device = device;
            portTransferForm._listOfCarriers = listOfCarriers;
            // A null device is accepted here. LoadData and TransferPortForm both read
            // _device.LineId, so Start needs a non-null device.
            portTransferForm.LineName = device?.LineName;
            // This has to be set before GetCarrierList, which reads it to fill the preselected
            // slot and resets it to null when the name is not in the list.
            portTransferForm._selectedCarrierItem = selectedCarrierItem;
            // At this point _isFailure is still false. So the identification list preselects
            // TIN/EIN and the account holder list preselects business name, until LoadData
            // rebuilds them.
            portTransferForm.GetCarrierList(portTransferForm._listOfCarriers);
            portTransferForm.GetAccountHolderList();
            portTransferForm.GetIdentificationMethodsList();
            portTransferForm.HasBanner = portTransferForm._selectedCarrierItem != null &&
                                         portTransferForm._selectedCarrierItem.Contains(AlbetoVoice);
            return portTransferForm;
        }

        public override async Task Start()
        {
            // The base start runs first, and the API load follows only after it completes.
            await base.Start();
            await LoadData();
        }

        /// <summary>
        /// Device details and activation details are fetched in parallel. The carrier list is
        /// fetched only when the caller did not supply one. All of the form state below depends on
        /// _isFailure, which is known only after these calls return.
        /// </summary>
        private async Task LoadData()
        {
            // This local function holds all the network work, so that HandleLoadData can run it as
            // one unit. It writes straight into the fields and bound properties of the instance.
            async Task LoadApiData()
            {
                // Both requests start here, before anything is awaited, so they run at the same
                // time.
                _currentDeviceDetailsTask = _customerService.GetDeviceByLineId(_device.LineId);
                _activationDetailsTask = _activationService.GetActivationDetailsByLineID(_device.LineId);

                if (_listOfCarriers == null)
                {
                    _listOfCarriersTask = _activationService.GetActivationCarriers();
                    // If any of these tasks fails, WhenAll throws and the rest of LoadApiData is
                    // skipped. _isFailure and the field view models then keep their earlier
                    // values.
                    await Task.WhenAll(_activationDetailsTask, _listOfCarriersTask, _currentDeviceDetailsTask);
                    // Reading Result is safe here without blocking, because WhenAll has already
                    // completed every task in the list.
                    _listOfCarriers = _listOfCarriersTask.Result;
                }
                else
                {
                    await Task.WhenAll(_activationDetailsTask, _currentDeviceDetailsTask);
                }

                // Both results can be null. Every later read of them uses null-conditional access,
                // except DetermineBannerAlertCarrierName and SetupActivateLineBody.
                _activationDetails = _activationDetailsTask.Result;
                _currentDeviceDetails = _currentDeviceDetailsTask.Result;

                // The displayed number comes from the stored porting details, not from the device
                // passed to NewInstance.
                LineNumber = _phoneNumberFormatProvider.Format(_activationDetails?.PortingDetails?.PortTn);
                // A retry is detected only from the freshly fetched device status. Null device
                // details, or any status other than Error, count as a first attempt.
                _isFailure = _currentDeviceDetails?.ActivationStatus == ActivationStatusType.Error;
                // Only the COMMERCIAL customer type switches the form to the SMB layout. Null
                // activation details give the residential layout.
                IsSmbCustomerType = _activationDetails != null &&
                                    _activationDetails.CustomerType == CustomerType.COMMERCIAL;
                // Both the button label and the later ActivateLine flag depend on _isFailure, so
                // they always agree.
                RightButtonText = _isFailure ? LocalizedStrings.Submit : LocalizedStrings.Transfer;

                // After a rejection, the carrier saved with the previous attempt replaces the one
                // passed in. This must happen before GetCarrierList so that carrier is put in the
                // list's preselected slot.
                if (_isFailure)
                {
                    // The stored name can be null. If it is, or if it is not in the loaded carrier
                    // list, GetCarrierList sets it to null and the placeholder is preselected.
                    _selectedCarrierItem = _activationDetails?.PortingDetails?.CarrierName;
                }

                // The lists are rebuilt here because their preselected entries depend on
                // _isFailure and the stored porting details, which NewInstance did not have yet.
                // The null check limits field and dropdown creation to the first load, so text
                // typed before a reload is not discarded.
                if (PreviousCarrierDropDownViewModel == null)
                {
                    GetCarrierList(_listOfCarriers);
                    GetAccountHolderList();
                    GetIdentificationMethodsList();
                    // Which optional fields exist follows the customer type. SMB creates the
                    // identification dropdown, the account holder dropdown, the identification
                    // field and the business name field, while residential creates only the SSN
                    // field.
                    SetupTextFieldViewModelsAndDropDownViewModels(IsSmbCustomerType);
                }

                if (_isFailure)
                {
                    // Save starts disabled on a retry, so nothing can be resubmitted until an edit
                    // passes OnPropertyChanged. The setter also raises OnSaveEnabledUpdated.
                    SaveEnabled = false;
                    HasBanner = true;
                    // This error banner replaces any carrier banner that
                    // SetupTextFieldViewModelsAndDropDownViewModels may have set. Its text is
                    // worded with the stored carrier name through DetermineBannerAlertCarrierName.
                    PortBannerViewModel = BannerViewModel.NewInstance(LocalDisposables,
                        BannerAlertsFactory.GetActivationBannerAlertOptions(
                            BannerAlertCategoryType.PortTransferError,
                            DetermineBannerAlertCarrierName()));

                    // Only the last four digits of the identification were stored, so the SMB
                    // identification field is cleared to force the full value to be re-entered.
                    if (IsSmbCustomerType)
                    {
                        SmbIdentificationTextFieldViewModel.TextValue = string.Empty;
                    }

                    // This runs after every field has been created and prefilled with the rejected
                    // values. It marks the fields that the porting error codes name.
                    TextFieldFailedValidation(IsSmbCustomerType);
                }

                // The public property takes the private value only after GetCarrierList has had a
                // chance to null it. A null SelectedCarrierItem makes OnPickerDismiss pick the
                // first entry.
                SelectedCarrierItem = _selectedCarrierItem;
            }

            // All of LoadApiData runs through the base class's HandleLoadData. What follows
            // assumes it has returned, whether the load succeeded or not.
            await HandleLoadData(LoadApiData, () => null);

            // Handlers are attached after HandleLoadData and reach every field view model
            // directly. If loading fails before SetupTextFieldViewModelsAndDropDownViewModels
            // runs, these properties are still null. The SMB-only and residential-only fields are
            // hooked only for the customer type that created them.
            if (PreviousCarrierDropDownViewModel == null)
            {
                // The dark mode callback still fires on a failed load, with whatever customer type
                // has been set so far, so the container can style itself.
                OnContainerDarkMode?.Invoke(IsSmbCustomerType);
                return;
            }

            if (IsSmbCustomerType)
            {
                IdentificationMethodDropDownViewModel.OnPickerDismiss += OnPropertyChanged;
                SmbIdentificationTextFieldViewModel.OnTextChanged += OnPropertyChanged;
                BusinessNameViewModel.OnTextChanged += OnPropertyChanged;
            }

            // The carrier dropdown already calls OnPickerDismiss as its assigned handler. Adding
            // OnPropertyChanged here means that each dismissal also recomputes SaveEnabled.
            PreviousCarrierDropDownViewModel.OnPickerDismiss += OnPropertyChanged;
            AccountNumberViewModel.OnTextChanged += OnPropertyChanged;
            AccountPinViewModel.OnTextChanged += OnPropertyChanged;
            FirstNameViewModel.OnTextChanged += OnPropertyChanged;
            LastNameViewModel.OnTextChanged += OnPropertyChanged;
            BillingAddressViewModel.OnTextChanged += OnPropertyChanged;
            StateViewModel.OnTextChanged += OnPropertyChanged;
            CityViewModel.OnTextChanged += OnPropertyChanged;
            // AptNumberViewModel gets no handler. Neither SaveEnabled rule reads it, so editing it
            // never changes whether Save is enabled.
            ZipCodeViewModel.OnTextChanged += OnPropertyChanged;

            if (!IsSmbCustomerType)
            {
                SSNViewModel.OnTextChanged += OnPropertyChanged;
            }

            // This is raised after the handlers are attached, telling the container which layout
            // is active.
            OnContainerDarkMode?.Invoke(IsSmbCustomerType);
        }

        /// <summary>
        /// These counts are the list sizes right after building, including the extra preselected
        /// entry. OnPickerEditing compares against them.
        /// </summary>
        private int _carrierCount { get; set; }
        private int _identificationMethodCount { get; set; }
        private int _accountHolderMethodCount { get; set; }

        //Page
        public string LineName { get; set; }
        /// <summary>
        /// Description, screen title and button text are localized strings fixed in the
        /// constructor.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// This is the carrier key last passed to OnItemSelected, or the value LoadData copies in.
        /// HasDropDownValuesChanged and the analytics call read it, and so does the isLandline
        /// check in TransferPortForm.
        /// </summary>
        public string SelectedCarrierItem { get; set; }
        public string FindYourAccountNumberAndPinButtonText { get; set; }
        public string SMBAccountHolderCopyText { get; set; }
        /// <summary>
        /// Both customer types report the same residential page-view event.
        /// </summary>
        protected override string InitializedAnalyticsId { get; } = AnalyticsEvents.Activation.ResiPortForm.ResiPortFormPageView;

        /// <summary>
        /// These view callbacks fire after this class has finished its own handling of a picker
        /// open, dismissal or value view.
        /// </summary>
        public Action OnViewValuesAction { get; set; }
        public Action OnPickerEditingAction { get; set; }
        public Action OnPickerDismissAction { get; set; }
        /// <summary>
        /// This receives the key of each item passed to OnItemSelected, before SaveEnabled is
        /// recomputed.
        /// </summary>
        public Action<string> SelectedCategoryItem { get; set; }
        public Action<bool> OnSaveEnabledUpdated { get; set; }
        /// <summary>
        /// CloseValidate raises this with _isFailure, so the listener can tell a retry dismissal
        /// from a first-attempt one.
        /// </summary>
        public Action<bool> OnDismiss { get; set; }
        /// <summary>
        /// This is raised only after a successful transfer, with the re-read device, the activation
        /// details loaded at start, and whether the chosen carrier contains the AlbetoVoice
        /// constant.
        /// </summary>
        public Action<DeviceV2, ActivationDetailsDTO, bool> OnTransferNumber { get; set; }
        public Action<bool> OnContainerDarkMode { get; set; }
        /// <summary>
        /// This is set when a field gains focus and is not cleared when focus is lost. It therefore
        /// names the last focused field.
        /// </summary>
        public ValidatableTextFieldViewModel FocusedTextField { get; set; }

        //Page bindings
        private string _lineNumber = string.Empty;

        /// <summary>
        /// This holds the number being ported, formatted by the phone number provider, and stays
        /// empty until LoadData runs.
        /// </summary>
        public string LineNumber
        {
            get => _lineNumber;
            set => SetProperty(ref _lineNumber, value);
        }

        private string _rightButtonText = string.Empty;

        /// <summary>
        /// This reads Submit on a retry and Transfer on a first attempt. It is empty until the load
        /// completes.
        /// </summary>
        public string RightButtonText
        {
            get => _rightButtonText;
            set => SetProperty(ref _rightButtonText, value);
        }

        private bool _isSmbCustomerType;

        /// <summary>
        /// This is set once in LoadData. It decides which field view models exist, which
        /// SaveEnabled rule applies, and where SsnLast4 is read from.
        /// </summary>
        public bool IsSmbCustomerType
        {
            get => _isSmbCustomerType;
            set => SetProperty(ref _isSmbCustomerType, value);
        }

        private bool _saveEnabled;

        /// <summary>
        /// Listeners are notified on every assignment, even when the value has not changed.
        /// </summary>
        public bool SaveEnabled
        {
            get => _saveEnabled;
            set
            {
                SetProperty(ref _saveEnabled, value);
                OnSaveEnabledUpdated?.Invoke(_saveEnabled);
            }
        }

        private bool _hasBanner;

        /// <summary>
        /// The carrier banner and the error banner both set this flag. OnUpdatePlaceHolderText
        /// clears it on every carrier change and then sets it again as needed.
        /// </summary>
        public bool HasBanner
        {
            get => _hasBanner;
            set => SetProperty(ref _hasBanner, value);
        }

        private bool _hasBusinessName;

        /// <summary>
        /// This is true when the SMB form shows the business name field and false when it shows
        /// first and last name. OnPropertyChanged uses it to choose which of these fields is
        /// required.
        /// </summary>
        public bool HasBusinessName
        {
            get => _hasBusinessName;
            set => SetProperty(ref _hasBusinessName, value);
        }

        private bool _isSSNOrTIN;

        /// <summary>
        /// This is true when local storage says the last SMB submission used SSN. It sets the
        /// initial placeholder, validation type and length limit of the SMB identification field,
        /// and it gates the SSN/TIN error checks.
        /// </summary>
        private bool IsSSNOrTIN
        {
            get => _isSSNOrTIN;
            set => SetProperty(ref _isSSNOrTIN, value);
        }

        private DropDownViewModel<string> _identificationMethodDropDownViewModel;

        /// <summary>
        /// This exists only for SMB customers and stays null for residential ones. Its
        /// SelectedDisplay is also what TransferPortForm stores in local storage.
        /// </summary>
        public DropDownViewModel<string> IdentificationMethodDropDownViewModel
        {
            get => _identificationMethodDropDownViewModel;
            set => SetProperty(ref _identificationMethodDropDownViewModel, value);
        }

        private DropDownViewModel<string> _previousCarrierDropDownViewModel;

        /// <summary>
        /// LoadData treats a null value here as a sign that the form fields have not been created
        /// yet.
        /// </summary>
        public DropDownViewModel<string> PreviousCarrierDropDownViewModel
        {
            get => _previousCarrierDropDownViewModel;
            set => SetProperty(ref _previousCarrierDropDownViewModel, value);
        }

        private DropDownViewModel<string> _accountHolderDropDownViewModel;

        /// <summary>
        /// This exists only for SMB customers. OnUpdatePlaceHolderText checks it for null before it
        /// retitles the dropdown.
        /// </summary>
        public DropDownViewModel<string> AccountHolderDropDownViewModel
        {
            get => _accountHolderDropDownViewModel;
            set => SetProperty(ref _accountHolderDropDownViewModel, value);
        }

        private ValidatableTextFieldViewModel _accountNumberViewModel;

        public ValidatableTextFieldViewModel AccountNumberViewModel
        {
            get => _accountNumberViewModel;
            set => SetProperty(ref _accountNumberViewModel, value);
        }

        private ValidatableTextFieldViewModel _accountPinViewModel;

        public ValidatableTextFieldViewModel AccountPinViewModel
        {
            get => _accountPinViewModel;
            set => SetProperty(ref _accountPinViewModel, value);
        }

        /// <summary>
        /// This exists only for SMB customers. On a retry, OnDetermineAccountHolderTextFields
        /// refills it each time "Business Name" is chosen.
        /// </summary>
        private ValidatableTextFieldViewModel _businessNameViewModel;

        public ValidatableTextFieldViewModel BusinessNameViewModel
        {
            get => _businessNameViewModel;
            set => SetProperty(ref _businessNameViewModel, value);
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

        private ValidatableTextFieldViewModel _billingAddressViewModel;

        public ValidatableTextFieldViewModel BillingAddressViewModel
        {
            get => _billingAddressViewModel;
            set => SetProperty(ref _billingAddressViewModel, value);
        }

        /// <summary>
        /// This field is optional. It has no error message and no automatic validation, and both
        /// SaveEnabled rules leave it out.
        /// </summary>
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

        /// <summary>
        /// This is limited to two characters and uses the State validation type. It has no custom
        /// error message.
        /// </summary>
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

        /// <summary>
        /// This exists only for residential customers. The SMB layout uses
        /// SmbIdentificationTextFieldViewModel instead.
        /// </summary>
        private ValidatableTextFieldViewModel _SsnViewModel;

        public ValidatableTextFieldViewModel SSNViewModel
        {
            get => _SsnViewModel;
            set => SetProperty(ref _SsnViewModel, value);
        }

        /// <summary>
        /// This exists only for SMB customers. Its length limit switches between 4 and 9 as the
        /// identification method changes, and only its last four characters are submitted.
        /// </summary>
        private ValidatableTextFieldViewModel _smbIdentificationTextFieldViewModel;

        public ValidatableTextFieldViewModel SmbIdentificationTextFieldViewModel
        {
            get => _smbIdentificationTextFieldViewModel;
            set => SetProperty(ref _smbIdentificationTextFieldViewModel, value);
        }

        private List<DropDownItem<string>> _carrierList;

        /// <summary>
        /// Each entry uses the carrier name as both key and display. The list carries one extra
        /// preselected entry until the first picker open removes index 0.
        /// </summary>
        public List<DropDownItem<string>> CarrierList
        {
            get => _carrierList;
            set => SetProperty(ref _carrierList, value);
        }

        private List<DropDownItem<string>> _identificationMethodList;

        /// <summary>
        /// This holds the two identification methods plus a preselected duplicate. Its keys are the
        /// localized strings themselves.
        /// </summary>
        public List<DropDownItem<string>> IdentificationMethodList
        {
            get => _identificationMethodList;
            set => SetProperty(ref _identificationMethodList, value);
        }

        private List<DropDownItem<string>> _accountHolderMethodList;

        /// <summary>
        /// This holds the business name and first and last name choices plus a preselected
        /// duplicate. Its keys are localized strings.
        /// </summary>
        public List<DropDownItem<string>> AccountHolderMethodList
        {
            get => _accountHolderMethodList;
            set => SetProperty(ref _accountHolderMethodList, value);
        }

        private BannerViewModel _portBannerViewModel;

        /// <summary>
        /// This holds either the carrier banner or the porting error banner, whichever was set
        /// last.
        /// </summary>
        public BannerViewModel PortBannerViewModel
        {
            get => _portBannerViewModel;
            set => SetProperty(ref _portBannerViewModel, value);
        }


        #region Port Controller Implenentation    

        /// <summary>
        /// This key marks the "select a carrier" placeholder. It is never a real carrier name, and
        /// HasDropDownValuesChanged treats it like no choice.
        /// </summary>
        const string selectCarrierKey = "selectCarrier";
        const string Transfer = "Transfer";
        /// <summary>
        /// This wording replaces the carrier name in the error banner when the stored carrier name
        /// contains "Other".
        /// </summary>
        const string previousCarrier = "previous carrier";
        /// <summary>
        /// This is the fixed possessive used in the error banner when the stored carrier name
        /// contains AlbetoVoice. It saves appending a suffix.
        /// </summary>
        const string albetoCarrier = "Albeto’s";
        /// <summary>
        /// This substring is matched in carrier names to choose the carrier banner and to set the
        /// isLandline flag passed to OnTransferNumber.
        /// </summary>
        const string AlbetoVoice = "Albeto Voice";
        /// <summary>
        /// This local storage key holds whether the last SMB submission used the SSN option.
        /// </summary>
        const string submittedSSNOnSMB = "Submitted SSN on SMB form";
        /// <summary>
        /// This is false until LoadData reads the device status. It then drives the prefills,
        /// button text, error styling, the ActivateLine retry flag and the Address2 normalisation.
        /// </summary>
        private bool _isFailure;

        /// <summary>
        /// The constructor assigns this to open the find-account web page. It is a public field,
        /// not a property.
        /// </summary>
        public ReactiveCommand<Unit, Unit> FindYourAccountNumberAndPin;

        // Private Fields
        private Task<List<Carriers>> _listOfCarriersTask;
        /// <summary>
        /// The tasks are kept as fields so LoadApiData can read their results after WhenAll.
        /// </summary>
        private Task<DeviceV2> _currentDeviceDetailsTask;
        private Task<ActivationDetailsDTO> _activationDetailsTask;

        /// <summary>
        /// This holds the stored activation record from the last attempt. It supplies the prefills,
        /// the comparison values for error marking, PortTn and CustomerType.
        /// </summary>
        private ActivationDetailsDTO _activationDetails;
        /// <summary>
        /// This holds the carrier list supplied by the caller, or the one fetched in LoadData when
        /// the caller gave none.
        /// </summary>
        private List<Carriers> _listOfCarriers;
        /// <summary>
        /// This holds the device passed to NewInstance. After a successful transfer it is replaced
        /// by the re-read device.
        /// </summary>
        private DeviceV2 _device;
        /// <summary>
        /// This working copy of the carrier is read while building lists and placeholders. The
        /// public SelectedCarrierItem receives it at the end of LoadApiData.
        /// </summary>
        private string _selectedCarrierItem;
        /// <summary>
        /// This holds the device as fetched at load. Its ActivationStatus sets _isFailure, and
        /// every PortingErrorCodeUtil check reads its error codes.
        /// </summary>
        private DeviceV2 _currentDeviceDetails;


        // On Find your account number & Pin action
        private void OnFindYourAccountNumberAndPin()
        {
            // The click is tracked first, and then the configured URL opens in a native web view.
            // Null-conditional calls skip either step if the manager is not available.
            AnalyticsManager?.Track(
                AnalyticsEvents.Activation.ResiPortForm.ResiPortFormFindYourAccountNumberAndPinButtonAction);
            WebHandler?.ShowNativeWebViewController(_configurationManager?.FindYourAccountNumberAndPinUrl);
        }

        // Setup textfields and dropdowns abstracted out
        private void SetupTextFieldViewModelsAndDropDownViewModels(bool isSmbCustomer)
        {
            // The carrier banner is set up here only for a first attempt. After a rejection,
            // LoadData installs the error banner instead.
            if (HasBanner && !_isFailure)
            {
                // The banner options are taken from BannerAlertsFactory and tied to
                // LocalDisposables, so the banner view model follows the screen's disposal.
                PortBannerViewModel = BannerViewModel.NewInstance(
                    LocalDisposables,
                    BannerAlertsFactory.GetActivationBannerAlertOptions(BannerAlertCategoryType
                        .PortTransferAlbetoVoice));

                // Here the billing alert event is tracked only on iOS. OnUpdatePlaceHolderText
                // tracks the same event on every platform when a matching carrier is picked.
                if (_deviceManager.Platform == DeviceOSType.IOS)
                {
                    AnalyticsManager?.Track(AnalyticsEvents.Activation.ResiPortForm
                        .ResiPortFormBillingAlert);
                }
            }

            // Setup All View Models
            PreviousCarrierDropDownViewModel = new DropDownViewModel<string>(
                LocalizedStrings.Activation_PreviousCarier, 0,
                CarrierList)
            {
                DropDownHandler = this,
                OnPickerEditing = OnPickerEditing,
                OnPickerDismiss = OnPickerDismiss,
                OnViewValues = OnViewValues,
                OnUpdatePlaceHolderText = OnUpdatePlaceHolderText
            };
            // On a retry the stored first name is passed through DetermineCarrierFirstName, so a
            // token-bearing or blank stored value appears as an empty field. A first attempt
            // starts empty.
            FirstNameViewModel = new ValidatableTextFieldViewModel(
                new ValidatableTextFieldOptions
                {
                    Placeholder = LocalizedStrings.FirstName_Title,
                    DefaultValue = _isFailure
                        ? DetermineCarrierFirstName(_activationDetails?.PortingDetails.CarrierAccountFirstname)
                        : string.Empty,
                    ErrorMessage = LocalizedStrings.Validation_First_Name_Empty,
                    TextFieldValidationType = TextInputValidationType.Default,
                    TextFieldInputType = TextFieldInputType.PlainText,
                    AutomaticValidation = true,
                    FocusChanged = OnFocusChanged
                });
            LastNameViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.LastName_Title,
                DefaultValue = _isFailure
                    ? DetermineCarrierLastName(_activationDetails?.PortingDetails.CarrierAccountLastname)
                    : string.Empty,
                ErrorMessage = LocalizedStrings.Validation_Last_Name_Empty,
                TextFieldValidationType = TextInputValidationType.Default,
                TextFieldInputType = TextFieldInputType.PlainText,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged
            });
            // The stored street address is prefilled as stored, without the token filtering used
            // for names.
            BillingAddressViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.PortTransfer_BillingAddress,
                DefaultValue = _isFailure ? _activationDetails?.PortingDetails.CarrierBillingAddress.Address1 : string.Empty,
                ErrorMessage = LocalizedStrings.Validation_BillingAddress_Empty,
                TextFieldValidationType = TextInputValidationType.Default,
                TextFieldInputType = TextFieldInputType.PlainText,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged
            });
            // On a retry, DetermineAptNumber blanks values containing "NA", so the filler that
            // DetermineAddress2ForActivateLineBody sends does not show up in the field.
            AptNumberViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.AptNumber_Title,
                DefaultValue = _isFailure
                    ? DetermineAptNumber(_activationDetails?.PortingDetails?.CarrierBillingAddress?.Address2)
                    : string.Empty,
                TextFieldValidationType = TextInputValidationType.Default,
                TextFieldInputType = TextFieldInputType.PlainText,
                FocusChanged = OnFocusChanged
            });
            CityViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.City_Title,
                DefaultValue = _isFailure ? _activationDetails?.PortingDetails.CarrierBillingAddress.City : string.Empty,
                ErrorMessage = LocalizedStrings.Validation_City_Empty,
                TextFieldValidationType = TextInputValidationType.Default,
                TextFieldInputType = TextFieldInputType.PlainText,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged
            });
            StateViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.State_Title,
                DefaultValue = _isFailure ? _activationDetails?.PortingDetails.CarrierBillingAddress.State : string.Empty,
                TextFieldValidationType = TextInputValidationType.State,
                TextFieldInputType = TextFieldInputType.PlainText,
                MaxEntryLength = 2,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged
            });
            // This uses the numeric keyboard input type with a five-character limit.
            // TextFieldFailedValidation also treats any length other than 5 as failing.
            ZipCodeViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.ZipCode_Tilte,
                DefaultValue = _isFailure ? _activationDetails?.PortingDetails.CarrierBillingAddress.Zip : string.Empty,
                TextFieldValidationType = TextInputValidationType.ZipCode,
                TextFieldInputType = TextFieldInputType.PhoneNumber,
                AutomaticValidation = true,
                MaxEntryLength = 5,
                FocusChanged = OnFocusChanged
            });
            // The placeholder is prefixed with the carrier name when one is known. For example, a
            // carrier named Acme gives "Acme " followed by the localized account number text.
            // OnUpdatePlaceHolderText rewrites it on each carrier pick.
            AccountNumberViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = !string.IsNullOrWhiteSpace(_selectedCarrierItem)
                    ? $"{_selectedCarrierItem} {LocalizedStrings.Activation_AccountNumber}"
                    : LocalizedStrings.Activation_AccountNumber,
                DefaultValue = _isFailure ? _activationDetails?.PortingDetails.CarrierAccountNumber : string.Empty,
                ErrorMessage = LocalizedStrings.Validation_AccountNumber_Empty,
                TextFieldValidationType = TextInputValidationType.Default,
                TextFieldInputType = TextFieldInputType.PlainText,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged
            });
            // The PIN is entered as secure text and, on a retry, prefilled with the stored PIN.
            // Both the password/PIN error code and the transfer-PIN error code mark this field.
            AccountPinViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = !string.IsNullOrWhiteSpace(_selectedCarrierItem)
                    ? $"{_selectedCarrierItem} {LocalizedStrings.Activation_AccountPin}"
                    : LocalizedStrings.Activation_AccountPin,
                DefaultValue = _isFailure ? _activationDetails?.PortingDetails.CarrierAccountPin : string.Empty,
                ErrorMessage = LocalizedStrings.Validation_AccountPin_Empty,
                TextFieldValidationType = TextInputValidationType.Default,
                TextFieldInputType = TextFieldInputType.PlainText,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged,
                IsSecure = true
            });
            if (!isSmbCustomer)
            {
                // The residential SSN field keeps four digits, and on a retry it is prefilled with
                // the stored SsnLast4.
                SSNViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
                {
                    Placeholder = LocalizedStrings.Activation_LastFourDigitsOfSSN,
                    DefaultValue = _isFailure ? _activationDetails?.PortingDetails.SsnLast4 : string.Empty,
                    TextFieldValidationType = TextInputValidationType.SSN,
                    TextFieldInputType = TextFieldInputType.PhoneNumber,
                    AutomaticValidation = true,
                    MaxEntryLength = 4,
                    FocusChanged = OnFocusChanged,
                    IsSecure = true
                });
            }

            if (isSmbCustomer)
            {
                // Picking a method calls OnUpdateSMBTextFieldPlaceHolderText, which resizes and
                // clears the identification field.
                IdentificationMethodDropDownViewModel = new DropDownViewModel<string>(
                    LocalizedStrings.Activatioon_IdentificationMethod, 0, IdentificationMethodList)
                {
                    DropDownHandler = this,
                    OnPickerEditing = OnPickerEditing,
                    OnPickerDismiss = OnPickerDismiss,
                    OnViewValues = OnViewValues,
                    OnUpdatePlaceHolderText = OnUpdateSMBTextFieldPlaceHolderText
                };
                // The title takes the same carrier prefix as the account fields. Picking an option
                // calls OnDetermineAccountHolderTextFields, which swaps the visible name fields.
                AccountHolderDropDownViewModel = new DropDownViewModel<string>(
                    !string.IsNullOrWhiteSpace(_selectedCarrierItem)
                        ? $"{_selectedCarrierItem} {LocalizedStrings.PortTransfer_AccountName}"
                        : LocalizedStrings.PortTransfer_AccountName, 0, AccountHolderMethodList)
                {
                    DropDownHandler = this,
                    OnPickerEditing = OnPickerEditing,
                    OnPickerDismiss = OnPickerDismiss,
                    OnViewValues = OnViewValues,
                    OnUpdatePlaceHolderText = OnDetermineAccountHolderTextFields
                };
                // The initial limit and validation type follow the remembered identification
                // choice: 4 digits for SSN and 9 for TIN/EIN.
                SmbIdentificationTextFieldViewModel = new ValidatableTextFieldViewModel(
                    new ValidatableTextFieldOptions
                    {
                        Placeholder = IsSSNOrTIN
                            ? LocalizedStrings.Activation_LastFourDigitsOfSSN
                            : LocalizedStrings.Activation_TinOrEin,
                        DefaultValue = string.Empty,
                        TextFieldValidationType = IsSSNOrTIN
                            ? TextInputValidationType.SSN
                            : TextInputValidationType.TINorEIN,
                        TextFieldInputType = TextFieldInputType.PhoneNumber,
                        AutomaticValidation = true,
                        MaxEntryLength = IsSSNOrTIN ? 4 : 9,
                        FocusChanged = OnFocusChanged,
                        IsSecure = true
                    });
                // On a retry the stored business name passes through DetermineBusinessName, which
                // blanks token-bearing or blank values.
                BusinessNameViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
                {
                    Placeholder = LocalizedStrings.PortTransfer_BusinessName,
                    DefaultValue = _isFailure
                        ? DetermineBusinessName(_activationDetails?.PortingDetails.CarrierBusinessName)
                        : string.Empty,
                    ErrorMessage = LocalizedStrings.Validation_BusinessName_Empty,
                    TextFieldValidationType = TextInputValidationType.Default,
                    TextFieldInputType = TextFieldInputType.PlainText,
                    AutomaticValidation = true,
                    FocusChanged = OnFocusChanged
                });
            }
        }


        // Dynamic place holder text for the SMB account holder
        private void OnDetermineAccountHolderTextFields()
        {
            // This compares against the literal "Business Name" rather than the localized key used
            // when building the list. The two must match for the business branch to be taken.
            if (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex).Key != null &&
                AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex).Key == "Business Name")
            {
                // Save is disabled on every switch. It comes back only when OnPropertyChanged next
                // runs and finds the newly required fields passing.
                HasBusinessName = true;
                SaveEnabled = false;
                // Switching discards any business name typed earlier. The field is refilled with
                // the stored value on a retry, or emptied on a first attempt.
                BusinessNameViewModel.TextValue = _isFailure
                    ? DetermineBusinessName(_activationDetails?.PortingDetails?.CarrierBusinessName)
                    : string.Empty;

                if (_isFailure && PortingErrorCodeUtil.DeviceHasBusinessNamePortingError(_currentDeviceDetails))
                {
                    // The field is marked failed when it still holds the rejected value or is
                    // empty. For example, with stored "Acme LLC", the field value "Acme LLC" or ""
                    // fails and "Acme Corp" does not.
                    BusinessNameViewModel.HasFailedValidation =
                        (BusinessNameViewModel?.TextValue ==
                         _activationDetails?.PortingDetails.CarrierBusinessName) ||
                        (BusinessNameViewModel?.TextValue == string.Empty);

                    // The Default type is used only on iOS and only while the text is unchanged.
                    // Every other case uses ExternalComponent, leaving the styling to the flag set
                    // above.
                    BusinessNameViewModel.ValidationType =
                        (BusinessNameViewModel?.TextValue ==
                         _activationDetails?.PortingDetails.CarrierBusinessName)
                        && _deviceManager.Platform == DeviceOSType.IOS
                            ? TextInputValidationType.Default
                            : TextInputValidationType.ExternalComponent;
                    // The specific rejection message is set only while the rejected value is
                    // unchanged. An empty field keeps whatever message it already had.
                    if (BusinessNameViewModel?.TextValue == _activationDetails?.PortingDetails.CarrierBusinessName)
                    {
                        BusinessNameViewModel.ValidationFailMessage =
                            LocalizedStrings.Validation_BusinessName_Error;
                    }
                }
            }
            else if (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex).Key !=
                     null && AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex)
                         .Key !=
                     "Business Name")
            {
                // Choosing personal names hides the business name field, and Save stays disabled
                // until the next OnPropertyChanged.
                HasBusinessName = false;
                SaveEnabled = false;
                // Switching resets both name fields to the stored names on a retry, or to empty,
                // so typed names are discarded.
                FirstNameViewModel.TextValue = _isFailure
                    ? DetermineCarrierFirstName(_activationDetails?.PortingDetails?.CarrierAccountFirstname)
                    : string.Empty;
                LastNameViewModel.TextValue = _isFailure
                    ? DetermineCarrierLastName(_activationDetails?.PortingDetails?.CarrierAccountLastname)
                    : string.Empty;
                if (_isFailure)
                {
                    if (PortingErrorCodeUtil.DeviceHasFirstNamePortingError(_currentDeviceDetails))
                    {
                        // This uses the same rule as the business name. For example, stored "Ann"
                        // with the field still "Ann" fails with the first-name message, and an
                        // empty field fails without changing the message.
                        FirstNameViewModel.HasFailedValidation =
                            (FirstNameViewModel?.TextValue ==
                             _activationDetails?.PortingDetails.CarrierAccountFirstname) ||
                            (FirstNameViewModel?.TextValue == string.Empty);

                        FirstNameViewModel.ValidationType =
                            (FirstNameViewModel?.TextValue ==
                             _activationDetails?.PortingDetails.CarrierAccountFirstname) &&
                            _deviceManager.Platform == DeviceOSType.IOS
                                ? TextInputValidationType.Default
                                : TextInputValidationType.ExternalComponent;
                        if (FirstNameViewModel?.TextValue ==
                            _activationDetails?.PortingDetails.CarrierAccountFirstname)
                        {
                            FirstNameViewModel.ValidationFailMessage =
                                LocalizedStrings.Validation_FirstName_PortTransfer;
                        }
                    }

                    if (PortingErrorCodeUtil.DeviceHasLastNamePortingError(_currentDeviceDetails))
                    {
                        // The last name follows the same failure rule, compared against the stored
                        // last name.
                        LastNameViewModel.HasFailedValidation =
                            (LastNameViewModel?.TextValue ==
                             _activationDetails?.PortingDetails.CarrierAccountLastname) ||
                            (LastNameViewModel?.TextValue == string.Empty);

                        LastNameViewModel.ValidationType =
                            (LastNameViewModel?.TextValue ==
                             _activationDetails?.PortingDetails.CarrierAccountLastname) &&
                            _deviceManager.Platform == DeviceOSType.IOS
                                ? TextInputValidationType.Default
                                : TextInputValidationType.ExternalComponent;
                        if (LastNameViewModel?.TextValue ==
                            _activationDetails?.PortingDetails.CarrierAccountLastname)
                        {
                            LastNameViewModel.ValidationFailMessage =
                                LocalizedStrings.Validation_LastName_PortTransfer;
                        }
                    }
                }
            }
        }

        // Dynamic place holder text for the SMB both form text fields
        private void OnUpdateSMBTextFieldPlaceHolderText()
        {
            // Choosing TIN/EIN sets the limit to 9. OnMaxTextLength is raised after the new limit
            // is stored, so a listener reads 9. Clearing the text afterwards drops digits typed
            // under the old limit.
            if (IdentificationMethodList.ElementAt(IdentificationMethodDropDownViewModel.SelectedIndex).Key != null &&
                IdentificationMethodList.ElementAt(IdentificationMethodDropDownViewModel.SelectedIndex).Key ==
                LocalizedStrings.Activation_TinOrEin)
            {
                SmbIdentificationTextFieldViewModel.PlaceholderText =
                    LocalizedStrings.Activation_TinOrEin;
                SmbIdentificationTextFieldViewModel.MaxEntryLength = 9;
                SmbIdentificationTextFieldViewModel.OnMaxTextLength?.Invoke();
                SmbIdentificationTextFieldViewModel.TextValue = string.Empty;
                SmbIdentificationTextFieldViewModel.ValidationType =
                    TextInputValidationType.TINorEIN;
            }
            else if (IdentificationMethodList.ElementAt(IdentificationMethodDropDownViewModel.SelectedIndex)
                         .Key != null &&
                     IdentificationMethodList.ElementAt(IdentificationMethodDropDownViewModel.SelectedIndex).Key ==
                     LocalizedStrings.Activation_LastFourDigitsOfSSN)
            {
                // Choosing SSN sets the limit to 4 and clears the text. A key that matches neither
                // method leaves the field unchanged.
                SmbIdentificationTextFieldViewModel.PlaceholderText =
                    LocalizedStrings.Activation_LastFourDigitsOfSSN;
                SmbIdentificationTextFieldViewModel.MaxEntryLength = 4;
                SmbIdentificationTextFieldViewModel.OnMaxTextLength?.Invoke();
                SmbIdentificationTextFieldViewModel.TextValue = string.Empty;
                SmbIdentificationTextFieldViewModel.ValidationType =
                    TextInputValidationType.SSN;
            }

            if (_isFailure)
            {
                // On a retry the error marks are reapplied, because the method switch has just
                // cleared the field.
                TextFieldFailedValidation(IsSmbCustomerType);
            }
        }

        // Dynamic place holder text for both form text fields - Only applies for residence
        private void OnUpdatePlaceHolderText()
        {
            // The flag is cleared first, so picking a new carrier removes the carrier banner. On a
            // retry, the lines that follow restore the error banner.
            HasBanner = false;
            if (_isFailure)
            {
                HasBanner = true;
                PortBannerViewModel = BannerViewModel.NewInstance(
                    LocalDisposables,
                    BannerAlertsFactory.GetActivationBannerAlertOptions(
                        BannerAlertCategoryType.PortTransferError,
                        DetermineBannerAlertCarrierName()));
            }

            // The placeholder and "Other" branches show generic field titles, and the following
            // branch uses the carrier-specific PIN wording. All three return early, so only the
            // final branch reaches the carrier banner check below.
            if (CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key != null &&
                CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key == selectCarrierKey)
            {
                // The placeholder entry resets only the account number and PIN titles. The account
                // holder title keeps its last value.
                AccountNumberViewModel.PlaceholderText = LocalizedStrings.Activation_AccountNumber;
                AccountPinViewModel.PlaceholderText = LocalizedStrings.Activation_AccountPin;
                return;
            }
            else if (CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key != null &&
                     CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key.Contains("Other"))
            {
                // Any carrier whose name contains "Other" gets the generic titles, without a
                // carrier prefix.
                AccountNumberViewModel.PlaceholderText = LocalizedStrings.Activation_AccountNumber;
                AccountPinViewModel.PlaceholderText = LocalizedStrings.Activation_AccountPin;
                if (AccountHolderDropDownViewModel != null)
                {
                    AccountHolderDropDownViewModel.Title = LocalizedStrings.PortTransfer_AccountName;
                }

                return;
            }
            else if (CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key != null &&
                     CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key.Contains("Verizon"))
            {
                // A carrier matching this name literal gets the account-or-transfer PIN wording
                // instead of the plain PIN wording. The account number and account holder titles
                // still take the carrier prefix.
                AccountNumberViewModel.PlaceholderText =
                    CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key + " " +
                    LocalizedStrings.Activation_AccountNumber;
                AccountPinViewModel.PlaceholderText =
                    CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key + " " +
                    LocalizedStrings.Activation_AccountOrTransferPin;
                if (AccountHolderDropDownViewModel != null)
                {
                    AccountHolderDropDownViewModel.Title =
                        CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key + " " +
                        LocalizedStrings.PortTransfer_AccountName;
                }

                return;
            }
            else
            {
                // Any other carrier prefixes each title with its name. For example, "Acme" gives
                // "Acme " followed by the localized account number text.
                AccountNumberViewModel.PlaceholderText =
                    CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key + " " +
                    LocalizedStrings.Activation_AccountNumber;
                AccountPinViewModel.PlaceholderText =
                    CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key + " " +
                    LocalizedStrings.Activation_AccountPin;

                if (AccountHolderDropDownViewModel != null)
                {
                    AccountHolderDropDownViewModel.Title =
                        CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key + " " +
                        LocalizedStrings.PortTransfer_AccountName;
                }
            }


            // This is reached only by the last else branch. The carrier banner shows only on a
            // first attempt, and only when the chosen name contains the AlbetoVoice constant.
            var selectedItem = CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex);
            if (selectedItem.Key != null && selectedItem.Key.Contains(AlbetoVoice) && !_isFailure)
            {
                HasBanner = true;
                PortBannerViewModel = BannerViewModel.NewInstance(
                    LocalDisposables,
                    BannerAlertsFactory.GetActivationBannerAlertOptions(BannerAlertCategoryType
                        .PortTransferAlbetoVoice));

                AnalyticsManager?.Track(AnalyticsEvents.Activation.ResiPortForm
                    .ResiPortFormBillingAlert);
            }
        }

        // Determines what text fields failed validation
        private void TextFieldFailedValidation(bool isSMBCustomer)
        {
            // Each block below runs on its own and only if its error code is present on the loaded
            // device. A field with no matching code keeps its current marks.
            if (PortingErrorCodeUtil.DeviceHasAccountNumberPortingError(_currentDeviceDetails))
            {
                // The field fails when it still equals the rejected account number or is empty.
                AccountNumberViewModel.HasFailedValidation =
                    (AccountNumberViewModel?.TextValue ==
                     _activationDetails?.PortingDetails.CarrierAccountNumber) ||
                    (AccountNumberViewModel?.TextValue == string.Empty);

                AccountNumberViewModel.ValidationType =
                    (AccountNumberViewModel?.TextValue ==
                     _activationDetails?.PortingDetails.CarrierAccountNumber)
                    && _deviceManager.Platform == DeviceOSType.IOS
                        ? TextInputValidationType.Default
                        : TextInputValidationType.ExternalComponent;
                if (AccountNumberViewModel?.TextValue ==
                    _activationDetails?.PortingDetails.CarrierAccountNumber)
                {
                    AccountNumberViewModel.ValidationFailMessage =
                        LocalizedStrings.Validation_AccountNumber_PortTransfer;
                }
            }

            if (PortingErrorCodeUtil.DeviceHasPasswordPinPortingError(_currentDeviceDetails))
            {
                AccountPinViewModel.HasFailedValidation =
                    (AccountPinViewModel?.TextValue ==
                     _activationDetails?.PortingDetails.CarrierAccountPin) ||
                    (AccountPinViewModel?.TextValue == string.Empty);

                AccountPinViewModel.ValidationType =
                    (AccountPinViewModel?.TextValue ==
                     _activationDetails?.PortingDetails.CarrierAccountPin)
                    && _deviceManager.Platform == DeviceOSType.IOS
                        ? TextInputValidationType.Default
                        : TextInputValidationType.ExternalComponent;
                if (AccountPinViewModel?.TextValue ==
                    _activationDetails?.PortingDetails.CarrierAccountPin)
                {
                    AccountPinViewModel.ValidationFailMessage =
                        LocalizedStrings.Validation_AccountPin_PortTransfer;
                }
            }

            if (PortingErrorCodeUtil.DeviceHasZipCodePortingError(_currentDeviceDetails))
            {
                // The zip code fails when it equals the rejected zip or is not exactly five
                // characters long. For example, "1234" fails even though it differs from the
                // stored value.
                ZipCodeViewModel.HasFailedValidation =
                    (ZipCodeViewModel?.TextValue ==
                     _activationDetails?.PortingDetails.CarrierBillingAddress.Zip) ||
                    ZipCodeViewModel?.TextValue.Length != 5;

                // Outside the iOS unchanged case, the zip code falls back to ZipCode validation
                // rather than ExternalComponent.
                ZipCodeViewModel.ValidationType =
                    (ZipCodeViewModel?.TextValue ==
                     _activationDetails?.PortingDetails.CarrierBillingAddress.Zip)
                    && _deviceManager.Platform == DeviceOSType.IOS
                        ? TextInputValidationType.Default
                        : TextInputValidationType.ZipCode;
                if (ZipCodeViewModel?.TextValue ==
                    _activationDetails?.PortingDetails.CarrierBillingAddress.Zip)
                {
                    ZipCodeViewModel.ValidationFailMessage =
                        LocalizedStrings.Validation_ZipCode_PortTransfer;
                }
            }

            // This error code targets the same PIN field as the password/PIN error, but with the
            // transfer-PIN message. When both codes are present, this block runs last, so its
            // message is the one shown.
            if (PortingErrorCodeUtil.DeviceHas6PPortingError(_currentDeviceDetails))
            {
                AccountPinViewModel.HasFailedValidation =
                    (AccountPinViewModel?.TextValue ==
                     _activationDetails?.PortingDetails.CarrierAccountPin) ||
                    (AccountPinViewModel?.TextValue == string.Empty);

                AccountPinViewModel.ValidationType =
                    (AccountPinViewModel?.TextValue ==
                     _activationDetails?.PortingDetails.CarrierAccountPin)
                    && _deviceManager.Platform == DeviceOSType.IOS
                        ? TextInputValidationType.Default
                        : TextInputValidationType.ExternalComponent;
                if (AccountPinViewModel?.TextValue ==
                    _activationDetails?.PortingDetails.CarrierAccountPin)
                {
                    AccountPinViewModel.ValidationFailMessage =
                        LocalizedStrings.Validation_AccountTransferPin_PortTransfer;
                }
            }

            // For residential customers the first name is flagged only when no business name was
            // stored. For SMB customers it is also flagged only while "first and last name" is
            // selected, so that hidden name fields are not marked.
            if (((!isSMBCustomer &&
                  PortingErrorCodeUtil.DeviceHasFirstNamePortingError(_currentDeviceDetails) &&
                  _activationDetails?.PortingDetails.CarrierBusinessName == null) ||
                 (isSMBCustomer &&
                  (PortingErrorCodeUtil.DeviceHasFirstNamePortingError(_currentDeviceDetails) &&
                   (_activationDetails?.PortingDetails.CarrierBusinessName == null) &&
                   (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex).Key !=
                    null) &&
                   (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex).Key ==
                    LocalizedStrings.PortTransfer_FirstAndLastName)))))
            {
                // Marking a name error also switches the form to the personal-name fields, so the
                // marked fields are visible.
                HasBusinessName = false;
                FirstNameViewModel.HasFailedValidation =
                    (FirstNameViewModel?.TextValue == _activationDetails?.PortingDetails.CarrierAccountFirstname) ||
                    (FirstNameViewModel?.TextValue == string.Empty);

                FirstNameViewModel.ValidationType =
                    (FirstNameViewModel?.TextValue ==
                     _activationDetails?.PortingDetails.CarrierAccountFirstname) &&
                    _deviceManager.Platform == DeviceOSType.IOS
                        ? TextInputValidationType.Default
                        : TextInputValidationType.ExternalComponent;
                if (FirstNameViewModel?.TextValue ==
                    _activationDetails?.PortingDetails.CarrierAccountFirstname)
                {
                    FirstNameViewModel.ValidationFailMessage =
                        LocalizedStrings.Validation_FirstName_PortTransfer;
                }
            }

            // Unlike the first-name check, the residential branch here does not require the stored
            // business name to be null.
            if (((!isSMBCustomer && PortingErrorCodeUtil.DeviceHasLastNamePortingError(_currentDeviceDetails)) ||
                 (isSMBCustomer && (PortingErrorCodeUtil.DeviceHasLastNamePortingError(_currentDeviceDetails) &&
                                    (_activationDetails?.PortingDetails.CarrierBusinessName == null) &&
                                    (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex)
                                         .Key !=
                                     null) &&
                                    (AccountHolderMethodList
                                        .ElementAt(AccountHolderDropDownViewModel.SelectedIndex).Key ==
                                     LocalizedStrings.PortTransfer_FirstAndLastName)))))
            {
                // The last name marking also forces the personal-name fields visible.
                HasBusinessName = false;
                LastNameViewModel.HasFailedValidation =
                    (LastNameViewModel?.TextValue == _activationDetails?.PortingDetails.CarrierAccountLastname) ||
                    (LastNameViewModel?.TextValue == string.Empty);

                LastNameViewModel.ValidationType =
                    (LastNameViewModel?.TextValue ==
                     _activationDetails?.PortingDetails.CarrierAccountLastname) &&
                    _deviceManager.Platform == DeviceOSType.IOS
                        ? TextInputValidationType.Default
                        : TextInputValidationType.ExternalComponent;
                if (LastNameViewModel?.TextValue == _activationDetails?.PortingDetails.CarrierAccountLastname)
                {
                    LastNameViewModel.ValidationFailMessage =
                        LocalizedStrings.Validation_LastName_PortTransfer;
                }
            }

            // The business name is flagged only for SMB customers who had no stored first name and
            // currently have "business name" selected.
            if (PortingErrorCodeUtil.DeviceHasBusinessNamePortingError(_currentDeviceDetails))
            {
                if (isSMBCustomer)
                {
                    if ((_activationDetails?.PortingDetails.CarrierAccountFirstname == null) &&
                        (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex)
                             .Key !=
                         null) &&
                        (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex)
                             .Key ==
                         LocalizedStrings.PortTransfer_BusinessName))
                    {
                        // Marking a business name error forces the business name field visible.
                        HasBusinessName = true;
                        BusinessNameViewModel.HasFailedValidation =
                            (BusinessNameViewModel?.TextValue ==
                             _activationDetails?.PortingDetails.CarrierBusinessName) ||
                            (BusinessNameViewModel?.TextValue == string.Empty);

                        BusinessNameViewModel.ValidationType =
                            (BusinessNameViewModel?.TextValue ==
                             _activationDetails?.PortingDetails.CarrierBusinessName) &&
                            _deviceManager.Platform == DeviceOSType.IOS
                                ? TextInputValidationType.Default
                                : TextInputValidationType.ExternalComponent;
                        if (BusinessNameViewModel?.TextValue ==
                            _activationDetails?.PortingDetails.CarrierBusinessName)
                        {
                            BusinessNameViewModel.ValidationFailMessage =
                                LocalizedStrings.Validation_BusinessName_Error;
                        }
                    }
                }
            }

            // For SMB customers, only the length is checked against the selected method: 9 for
            // TIN/EIN and 4 for SSN. The branch taken also depends on the remembered IsSSNOrTIN,
            // so a selection that differs from it falls through without marking the field. The
            // empty-field message is set only when the text is empty.
            if (PortingErrorCodeUtil.DeviceHasSsnTaxIdPortingError(_currentDeviceDetails))
            {
                if (isSMBCustomer)
                {
                    if (!IsSSNOrTIN &&
                        (IdentificationMethodList.ElementAt(IdentificationMethodDropDownViewModel.SelectedIndex)
                             .Key !=
                         null) &&
                        (IdentificationMethodDropDownViewModel.SelectedDisplay ==
                         LocalizedStrings.Activation_TinOrEin))
                    {
                        // For TIN/EIN, only the length is checked. For example, an eight-digit
                        // entry fails and a nine-digit one passes, whatever the stored value is.
                        SmbIdentificationTextFieldViewModel.HasFailedValidation =
                            SmbIdentificationTextFieldViewModel?.TextValue.Length != 9;
                        if (SmbIdentificationTextFieldViewModel?.TextValue == string.Empty)
                        {
                            SmbIdentificationTextFieldViewModel.ValidationFailMessage =
                                LocalizedStrings.Validation_EINTIN_PortTransfer;
                        }
                    }
                    // Conversely if not a tax id update the text fiedl for SSNs
                    else if (IsSSNOrTIN &&
                             (IdentificationMethodList.ElementAt(IdentificationMethodDropDownViewModel
                                 .SelectedIndex).Key !=
                              null) &&
                             (IdentificationMethodDropDownViewModel.SelectedDisplay ==
                              LocalizedStrings.Activation_LastFourDigitsOfSSN))
                    {
                        // For SSN, any length other than four fails. The text is not compared with
                        // the stored value here.
                        SmbIdentificationTextFieldViewModel.HasFailedValidation =
                            SmbIdentificationTextFieldViewModel?.TextValue.Length != 4;
                        if (SmbIdentificationTextFieldViewModel?.TextValue == string.Empty)
                        {
                            SmbIdentificationTextFieldViewModel.ValidationFailMessage =
                                LocalizedStrings.Validation_SSN_PortTransfer;
                        }
                    }
                }
                else
                {
                    // The residential SSN fails when it equals the stored last four digits or is
                    // not exactly four characters long.
                    SSNViewModel.HasFailedValidation =
                        (SSNViewModel?.TextValue == _activationDetails?.PortingDetails.SsnLast4) ||
                        (SSNViewModel.TextValue.Length != 4);

                    // Outside the iOS unchanged case, the SSN keeps SSN validation rather than
                    // ExternalComponent.
                    SSNViewModel.ValidationType =
                        (SSNViewModel?.TextValue == _activationDetails?.PortingDetails.SsnLast4)
                        && _deviceManager.Platform == DeviceOSType.IOS
                            ? TextInputValidationType.Default
                            : TextInputValidationType.SSN;
                    if (SSNViewModel?.TextValue == _activationDetails?.PortingDetails.SsnLast4)
                    {
                        SSNViewModel.ValidationFailMessage =
                            LocalizedStrings.Validation_SSN_PortTransfer;
                    }
                }
            }
        }

        // Determined to see if TextFields pass validation
        private void TextFieldPassValidation(bool isSMBCustomer)
        {
            // This is the opposite of the failure rule. A field named by an error code passes only
            // once it differs from the rejected value and is not empty. Fields without a matching
            // code keep their own validation result.
            if (PortingErrorCodeUtil.DeviceHasAccountNumberPortingError(_currentDeviceDetails))
            {
                AccountNumberViewModel.HasPassedValidation =
                    (AccountNumberViewModel?.TextValue !=
                     _activationDetails?.PortingDetails.CarrierAccountNumber) &&
                    (AccountNumberViewModel?.TextValue != string.Empty);
            }

            if (PortingErrorCodeUtil.DeviceHasPasswordPinPortingError(_currentDeviceDetails))
            {
                // The password/PIN code and the transfer-PIN code set this same flag with the same
                // rule, so either one alone gives the same result.
                AccountPinViewModel.HasPassedValidation =
                    (AccountPinViewModel?.TextValue !=
                     _activationDetails?.PortingDetails.CarrierAccountPin) &&
                    (AccountPinViewModel?.TextValue != string.Empty);
            }

            if (PortingErrorCodeUtil.DeviceHasZipCodePortingError(_currentDeviceDetails))
            {
                // The zip code passes only when it differs from the rejected zip and is exactly
                // five characters long.
                ZipCodeViewModel.HasPassedValidation =
                    ((ZipCodeViewModel?.TextValue !=
                      _activationDetails?.PortingDetails.CarrierBillingAddress.Zip) &&
                     (ZipCodeViewModel?.TextValue.Length == 5));
            }

            if (PortingErrorCodeUtil.DeviceHas6PPortingError(_currentDeviceDetails))
            {
                AccountPinViewModel.HasPassedValidation =
                    (AccountPinViewModel?.TextValue !=
                     _activationDetails?.PortingDetails.CarrierAccountPin) &&
                    (AccountPinViewModel?.TextValue != string.Empty);
            }

            if (((!isSMBCustomer &&
                  PortingErrorCodeUtil.DeviceHasFirstNamePortingError(_currentDeviceDetails) &&
                  _activationDetails?.PortingDetails.CarrierBusinessName == null) ||
                 (isSMBCustomer &&
                  (PortingErrorCodeUtil.DeviceHasFirstNamePortingError(_currentDeviceDetails) &&
                   (_activationDetails?.PortingDetails.CarrierBusinessName == null) &&
                   (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex).Key !=
                    null) &&
                   (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex).Key ==
                    LocalizedStrings.PortTransfer_FirstAndLastName)))))
            {
                FirstNameViewModel.HasPassedValidation =
                    (FirstNameViewModel?.TextValue !=
                     _activationDetails?.PortingDetails.CarrierAccountFirstname) &&
                    (FirstNameViewModel?.TextValue != string.Empty);
            }

            // Unlike the failure check for last name, this residential branch does require the
            // stored business name to be null.
            if (((!isSMBCustomer &&
                  PortingErrorCodeUtil.DeviceHasLastNamePortingError(_currentDeviceDetails) &&
                  _activationDetails?.PortingDetails.CarrierBusinessName == null) ||
                 (isSMBCustomer && (PortingErrorCodeUtil.DeviceHasLastNamePortingError(_currentDeviceDetails) &&
                                    (_activationDetails?.PortingDetails.CarrierBusinessName == null) &&
                                    (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex)
                                         .Key !=
                                     null) &&
                                    (AccountHolderMethodList
                                        .ElementAt(AccountHolderDropDownViewModel.SelectedIndex).Key ==
                                     LocalizedStrings.PortTransfer_FirstAndLastName)))))
            {
                LastNameViewModel.HasPassedValidation =
                    (LastNameViewModel?.TextValue !=
                     _activationDetails?.PortingDetails.CarrierAccountLastname) &&
                    (LastNameViewModel?.TextValue != string.Empty);
            }

            if (PortingErrorCodeUtil.DeviceHasBusinessNamePortingError(_currentDeviceDetails))
            {
                if (isSMBCustomer)
                {
                    if ((_activationDetails?.PortingDetails.CarrierAccountFirstname == null) &&
                        (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex)
                             .Key !=
                         null) &&
                        (AccountHolderMethodList.ElementAt(AccountHolderDropDownViewModel.SelectedIndex)
                             .Key ==
                         LocalizedStrings.PortTransfer_BusinessName))
                    {
                        // The business name passes only when it is non-empty and differs from the
                        // stored value, under the same selection conditions as its failure check.
                        BusinessNameViewModel.HasPassedValidation =
                            (BusinessNameViewModel?.TextValue !=
                             _activationDetails?.PortingDetails.CarrierBusinessName) &&
                            (BusinessNameViewModel?.TextValue != string.Empty);
                    }
                }
            }

            if (PortingErrorCodeUtil.DeviceHasSsnTaxIdPortingError(_currentDeviceDetails))
            {
                if (!isSMBCustomer)
                {
                    // Only the residential SSN gets a pass result here. The SMB identification
                    // field keeps its own validation result.
                    SSNViewModel.HasPassedValidation =
                        (SSNViewModel?.TextValue != _activationDetails?.PortingDetails.SsnLast4) &&
                        (SSNViewModel?.TextValue.Length == 4);
                }
            }
        }

        /// <summary>
        /// A carrier whose name contains "Other" is worded generically. A carrier matching the
        /// AlbetoVoice constant uses a fixed possessive. Any other carrier gets a curly
        /// possessive appended to its name, for example a carrier named Acme becomes "Acme’s". This
        /// method reads _activationDetails.PortingDetails directly, so both must be non-null.
        /// </summary>
        private string DetermineBannerAlertCarrierName()
        {
            if (_activationDetails.PortingDetails.CarrierName != null &&
                _activationDetails.PortingDetails.CarrierName.Contains("Other"))
            {
                return previousCarrier;
            }

            if (_activationDetails.PortingDetails.CarrierName != null &&
                _activationDetails.PortingDetails.CarrierName.Contains(AlbetoVoice))
            {
                return albetoCarrier;
            }

            // With a null carrier name, concatenation yields only the possessive suffix.
            return _activationDetails?.PortingDetails.CarrierName + "’s";
        }

        /// <summary>
        /// Views call this from a dropdown, and it forwards straight to the view callback with no
        /// other work.
        /// </summary>
        protected void OnViewValues() => OnViewValuesAction?.Invoke();

        /// <summary>
        /// The carrier's Name is used as both key and display text. A preselected carrier that is
        /// not one of the names is dropped, so the leading slot falls back to the "selectCarrier"
        /// placeholder. The dropdown opens at index 0, so on non-Android platforms this leading
        /// slot is what shows initially.
        /// </summary>
        public void GetCarrierList(List<Carriers> carriers)
        {
            if (carriers != null)
            {
                // Each call replaces the bound list with a new instance instead of changing the
                // old one.
                CarrierList = new List<DropDownItem<string>>();
                // Duplicate carrier names produce duplicate entries, because names are copied
                // without de-duplication.
                var carrierNames = carriers.Select(carrier => carrier.Name).ToList();

                foreach (var name in carrierNames)
                {
                    var carrierItem = new DropDownItem<string>(name, name);
                    CarrierList.Add(carrierItem);
                }

                // A null carrier list leaves CarrierList and _carrierCount untouched.
                if (!carrierNames.Contains(_selectedCarrierItem))
                {
                    // For example, a preselected "Acme" that is not among the loaded names becomes
                    // null, and the placeholder goes in the preselected slot.
                    _selectedCarrierItem = null;
                }

                if (_deviceManager.Platform == DeviceOSType.Android)
                {
                    // Update the selected Item to the first value if null for displaying the selected item
                    if (_selectedCarrierItem != null && _selectedCarrierItem != selectCarrierKey)
                    {
                        // On Android the preselected copy is appended at the end. For carriers A
                        // and B with B preselected, the list becomes A, B, B.
                        CarrierList.Add(new DropDownItem<string>(_selectedCarrierItem, _selectedCarrierItem));
                    }
                    else
                    {
                        CarrierList.Add(new DropDownItem<string>(selectCarrierKey,
                            LocalizedStrings.Activation_SelectCarier));
                    }
                }
                else
                {
                    // Update the selected Item to the first value if null for displaying the selected item
                    if (_selectedCarrierItem != null && _selectedCarrierItem != selectCarrierKey)
                    {
                        // On other platforms the copy is placed first. For carriers A and B with B
                        // preselected, the list becomes B, A, B, and _carrierCount is 3.
                        CarrierList.Insert(0,
                            new DropDownItem<string>(_selectedCarrierItem, _selectedCarrierItem));
                    }
                    else
                    {
                        CarrierList.Insert(0,
                            new DropDownItem<string>(selectCarrierKey,
                                LocalizedStrings.Activation_SelectCarier));
                    }
                }

                // The count includes the extra entry. OnPickerEditing trims only while the count
                // still equals this value.
                _carrierCount = CarrierList.Count;
            }
        }

        /// <summary>
        /// TIN/EIN and the last four digits of the SSN are always both listed. An extra leading
        /// entry duplicates whichever one should appear preselected. SSN is preselected only after
        /// a rejection when the last submission used SSN; otherwise TIN/EIN is preselected. A
        /// storage read failure falls back to TIN/EIN.
        /// </summary>
        public void GetIdentificationMethodsList()
        {
            // Saves the most previous value for if the SMB customer
            try
            {
                // The stored flag defaults to false, meaning TIN/EIN.
                IsSSNOrTIN =
                    DependencyContainer.Get<ILocalStorageManager>().GetBoolean(submittedSSNOnSMB,
                        false);
            }
            catch (Exception e)
            {
                // The storage read failure is logged and TIN/EIN is assumed, so the form still
                // builds.
                Logger.Error(TAG, "Local Storage TIN/EIN or SSN Failed", e);
                IsSSNOrTIN = false;
            }

            // The two real methods come first. The preselected duplicate is added below.
            IdentificationMethodList = new List<DropDownItem<string>>
            {
                new DropDownItem<string>(LocalizedStrings.Activation_TinOrEin,
                    LocalizedStrings.Activation_TinOrEin),
                new DropDownItem<string>(LocalizedStrings.Activation_LastFourDigitsOfSSN,
                    LocalizedStrings.Activation_LastFourDigitsOfSSN)
            };

            if (_deviceManager.Platform == DeviceOSType.Android)
            {
                // Update the selected Item to the first value if null for displaying the selected item
                if (IsSSNOrTIN == true && _isFailure)
                {
                    // On Android the duplicate is appended. For SSN on a retry, the list is
                    // TIN/EIN, SSN, SSN.
                    IdentificationMethodList.Add(
                        new DropDownItem<string>(LocalizedStrings.Activation_LastFourDigitsOfSSN,
                            LocalizedStrings.Activation_LastFourDigitsOfSSN));
                }
                else
                {
                    IdentificationMethodList.Add(new DropDownItem<string>(LocalizedStrings.Activation_TinOrEin,
                        LocalizedStrings.Activation_TinOrEin));
                }
            }
            else
            {
                // Update the selected Item to the first value if null for displaying the selected item
                if (IsSSNOrTIN == true && _isFailure)
                {
                    // On other platforms the duplicate goes first. For a first attempt the list is
                    // TIN/EIN, TIN/EIN, SSN, with a count of 3.
                    IdentificationMethodList.Insert(0,
                        new DropDownItem<string>(LocalizedStrings.Activation_LastFourDigitsOfSSN,
                            LocalizedStrings.Activation_LastFourDigitsOfSSN));
                }
                else
                {
                    IdentificationMethodList.Insert(0,
                        new DropDownItem<string>(LocalizedStrings.Activation_TinOrEin,
                            LocalizedStrings.Activation_TinOrEin));
                }
            }

            // The stored count includes the duplicate and is compared with the list by
            // OnPickerEditing.
            _identificationMethodCount = IdentificationMethodList.Count;
        }

        /// <summary>
        /// After a rejection, "first and last name" is preselected only when both stored names are
        /// non-null; in every other case "business name" is preselected. HasBusinessName follows
        /// the same choice, so the matching fields are visible.
        /// </summary>
        public void GetAccountHolderList()
        {
            AccountHolderMethodList = new List<DropDownItem<string>>
            {
                new DropDownItem<string>(LocalizedStrings.PortTransfer_BusinessName,
                    LocalizedStrings.PortTransfer_BusinessName),
                new DropDownItem<string>(LocalizedStrings.PortTransfer_FirstAndLastName,
                    LocalizedStrings.PortTransfer_FirstAndLastName)
            };
            // Business name is the default account holder view, and it is changed only below when
            // a rejection had both personal names.
            this.HasBusinessName = true;

            if (_deviceManager.Platform == DeviceOSType.Android)
            {
                if (_isFailure)
                {
                    if ((_activationDetails?.PortingDetails?.CarrierAccountFirstname != null) &&
                        (_activationDetails?.PortingDetails?.CarrierAccountLastname != null))
                    {
                        // Both stored names are present here, so the personal-name fields are
                        // shown and "first and last name" is preselected.
                        HasBusinessName = false;
                        AccountHolderMethodList.Add(new DropDownItem<string>(
                            LocalizedStrings.PortTransfer_FirstAndLastName,
                            LocalizedStrings.PortTransfer_FirstAndLastName));
                    }
                    else
                    {
                        AccountHolderMethodList.Add(new DropDownItem<string>(
                            LocalizedStrings.PortTransfer_BusinessName,
                            LocalizedStrings.PortTransfer_BusinessName));
                    }
                }
                else
                {
                    AccountHolderMethodList.Add(new DropDownItem<string>(
                        LocalizedStrings.PortTransfer_BusinessName,
                        LocalizedStrings.PortTransfer_BusinessName));
                }
            }
            else
            {
                if (_isFailure)
                {
                    if ((_activationDetails?.PortingDetails?.CarrierAccountFirstname != null) &&
                        (_activationDetails?.PortingDetails?.CarrierAccountLastname != null))
                    {
                        HasBusinessName = false;
                        // On non-Android platforms, "first and last name" is inserted at index 0,
                        // giving first and last name, business name, first and last name.
                        AccountHolderMethodList.Insert(0, new DropDownItem<string>(
                            LocalizedStrings.PortTransfer_FirstAndLastName,
                            LocalizedStrings.PortTransfer_FirstAndLastName));
                    }
                    else
                    {
                        AccountHolderMethodList.Insert(0, new DropDownItem<string>(
                            LocalizedStrings.PortTransfer_BusinessName,
                            LocalizedStrings.PortTransfer_BusinessName));
                    }
                }
                else
                {
                    AccountHolderMethodList.Insert(0, new DropDownItem<string>(
                        LocalizedStrings.PortTransfer_BusinessName,
                        LocalizedStrings.PortTransfer_BusinessName));
                }
            }

            // The count includes the preselected duplicate, for OnPickerEditing.
            _accountHolderMethodCount = AccountHolderMethodList.Count;
        }

        /// <summary>
        /// Focusing a field without editing re-runs both checks. This restores the error styling
        /// that the platform control may have cleared on focus, and the pass check runs first so
        /// the fail check wins.
        /// </summary>
        private void OnFocusChanged(ValidatableTextFieldViewModel model, bool hasFocus)
        {
            if (hasFocus)
            {
                // Only gaining focus updates FocusedTextField. Losing focus leaves it on the last
                // focused field.
                FocusedTextField = model;
            }

            // Resets UI for onFocus without field editing
            if (_isFailure)
            {
                // On a first attempt neither check runs, so focus changes leave the validation
                // marks alone.
                TextFieldPassValidation(IsSmbCustomerType);
                TextFieldFailedValidation(IsSmbCustomerType);
            }
        }

        /// <summary>
        /// A retry counts as changed even when the carrier was not touched. A first submission
        /// needs a real carrier, not the placeholder key or null.
        /// </summary>
        private bool HasDropDownValuesChanged(string currentCarrier)
        {
            // Prevents defaulting value to the carrier list
            if ((currentCarrier != selectCarrierKey && currentCarrier != null) || _isFailure)
            {
                // For example, on a first attempt "selectCarrier" or null returns false and "Acme"
                // returns true. On a retry any value, null included, returns true.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only Save is disabled here. The field values and validation marks stay as they are.
        /// </summary>
        public void ResetFields()
        {
            SaveEnabled = false;
        }

        #endregion


        /// <summary>
        /// Every text edit and picker dismissal comes through here. The Save button is enabled only
        /// when every required field has passed validation and a carrier choice is acceptable. For
        /// SMB customers, either the business name or both personal names are required, depending
        /// on HasBusinessName. Apartment number is never required.
        /// </summary>
        private void OnPropertyChanged()
        {
            // On a retry the pass flags of the fields named by error codes are recomputed first,
            // so the rule below reads current values.
            if (_isFailure)
            {
                TextFieldPassValidation(IsSmbCustomerType);
            }

            if (IsSmbCustomerType)
            {
                // The SMB rule requires the identification field but not the residential SSN
                // field. The residential rule below requires the SSN field instead.
                SaveEnabled = ((HasBusinessName
                                   ? BusinessNameViewModel.HasPassedValidation
                                   : FirstNameViewModel.HasPassedValidation &&
                                     LastNameViewModel.HasPassedValidation) &&
                               (BillingAddressViewModel.HasPassedValidation &&
                                StateViewModel.HasPassedValidation &&
                                CityViewModel.HasPassedValidation) &&
                               (AccountNumberViewModel.HasPassedValidation &&
                                AccountPinViewModel.HasPassedValidation &&
                                ZipCodeViewModel.HasPassedValidation) &&
                               (SmbIdentificationTextFieldViewModel.HasPassedValidation)) &&
                              ((HasDropDownValuesChanged(SelectedCarrierItem)));
            }
            else
            {
                // The residential rule requires all nine listed fields to pass, including the SSN
                // field. The business name and apartment fields are not read.
                SaveEnabled = (FirstNameViewModel.HasPassedValidation && LastNameViewModel.HasPassedValidation &&
                               BillingAddressViewModel.HasPassedValidation && StateViewModel.HasPassedValidation &&
                               CityViewModel.HasPassedValidation && AccountNumberViewModel.HasPassedValidation &&
                               AccountPinViewModel.HasPassedValidation &&
                               ZipCodeViewModel.HasPassedValidation && SSNViewModel.HasPassedValidation) &&
                              (HasDropDownValuesChanged(SelectedCarrierItem));
            }
        }

        /// <summary>
        /// The right-hand button is always shown. Whether it can be used follows SaveEnabled.
        /// </summary>
        public bool HasRightCTA => true;
        
        /// <summary>
        /// Both actions are getter-only and never assigned in this class, so they stay null.
        /// </summary>
        public Action OnCloseDismissed { get; }
        public Action OnSaveDismissed { get; }

        /// <summary>
        /// This passes whether the form was a retry, so the caller can route the dismissal
        /// accordingly. It always allows closing.
        /// </summary>
        public Task<bool> CloseValidate()
        {
            AnalyticsManager?.Track(AnalyticsEvents.CommonActions.GenericCancelAction);
            // The dismiss callback runs before the true result is returned, so the listener acts
            // before the modal closes.
            OnDismiss?.Invoke(_isFailure);
            return Task.FromResult(true);
        }

        /// <summary>
        /// The transfer's success decides whether the modal may close, so a failed transfer keeps
        /// the form open with its values.
        /// </summary>
        public Task<bool> SaveValidate()
        {
            // The carrier last passed to OnItemSelected is recorded as the selected option, then
            // the transfer starts.
            AnalyticsManager?.Track(AnalyticsEvents.CommonActions.TransferButtonAction, new Dictionary<string, object>
            {
                {AnalyticsVariables.Common.CurrPageElemSelOptions, new[] {SelectedCarrierItem}}
            });
            return TransferPortForm();
        }

        //////////////////METHODS IMPL/////////////////

        private async Task<bool> TransferPortForm()
        {
            // This stays false unless every step in the try block completes, including the
            // OnTransferNumber callback.
            var success = false;
            // The progress indicator covers both service calls and the device re-read, and it is
            // dismissed only after all of them.
            ProgressHUDHandler?.ShowProgressHUD(LocalizedStrings.Activation_CheckingCarrierInfo);
            try
            {
                // This is computed before the awaits, from the carrier chosen on this form, and is
                // passed through to OnTransferNumber.
                var isLandline = SelectedCarrierItem != null && SelectedCarrierItem.Contains(AlbetoVoice);
                // The line's porting details are updated first. ActivateLine then runs with a body
                // that applies the retry normalisation to Address2.
                await _activationService.UpdateActivationLine(_device.LineId, SetupActivationBody());
                if (_isFailure)
                {
                    // Both branches make the same call. The final argument is true on a retry and
                    // false on a first attempt.
                    await _activationService.ActivateLine(_device.LineId, SetupActivateLineBody(), true);
                }
                else
                {
                    await _activationService.ActivateLine(_device.LineId, SetupActivateLineBody(), false);
                }

                // The cache is refreshed before re-reading the device, so that the device handed
                // to OnTransferNumber reflects the new activation status.
                _cacheManager?.OnCacheRefresh(CacheRefreshType.LineActivationStatusChange);

                // The device is re-read after activation, so _device and the callback carry the
                // new state, not the one loaded at start.
                _device = await _customerService.GetDeviceByLineId(_device.LineId);
                
                // This remembers whether the last submission used the SSN option.
                // GetIdentificationMethodsList reads it back, but only honours it when the screen
                // reopens after a rejected transfer. For residential customers the dropdown is
                // null, so false is stored.
                DependencyContainer.Get<ILocalStorageManager>()
                    .PutBoolean(submittedSSNOnSMB,
                        IdentificationMethodDropDownViewModel?.SelectedDisplay ==
                        LocalizedStrings.Activation_LastFourDigitsOfSSN);
                // The callback runs before success is set. An exception thrown inside it is
                // handled like a failed transfer.
                OnTransferNumber?.Invoke(_device, _activationDetails, isLandline);
                success = true;
            }
            catch (Exception e)
            {
                // This alert instance is used only to read its title for the analytics payload.
                // The displayed alert comes from a second call.
                var alertOptions = AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager);
                var modalType = new Dictionary<string, object>()
                {
                    {AnalyticsConstants.Variables.Common.ModalName, alertOptions.Title}
                };
                // Only the exception message is logged here, not the exception object itself.
                Logger.Error(TAG, "OnTransfer failed - Exception: ", e.Message.ToString());
                AlertHandler?.DisplayAlert(AnalyticsManager, AnalyticsEvents.Modals.UnknownErrorModal,
                    AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager), modalType);
            }

            // The progress HUD is dismissed on both the success and the error path, because the
            // catch does not rethrow.
            ProgressHUDHandler?.DismissProgressHUD();

            // Wrapping the result in a completed task and awaiting it returns the same bool as
            // returning success directly.
            return await Task.FromResult(success);
        }

        /// <summary>
        /// Account holder fields are mutually exclusive by the dropdown's display text. "Business
        /// Name" nulls both personal names, and any other selection nulls the business name. When
        /// there is no account holder dropdown (residential), the names are always sent and the
        /// business name is sent only when it is non-empty.
        /// </summary>
        private ActivationBody SetupActivationBody()
        {
            // SsnLast4 takes the last four characters of the SMB identification. For example,
            // 123456789 gives 6789. CarrierName is read from the key at the dropdown's current
            // index, not from SelectedCarrierItem.
            var activationDetails = new ActivationBody
            {
                Type = ActivationType.PortNumber,
                PortingDetails = new PortingDetails
                {
                    PortTn = _activationDetails?.PortingDetails?.PortTn,
                    CarrierAccountNumber = AccountNumberViewModel?.TextValue,
                    CarrierAccountPin = AccountPinViewModel?.TextValue,
                    SsnLast4 = IsSmbCustomerType
                        ? SmbIdentificationTextFieldViewModel?.TextValue.Substring(
                            SmbIdentificationTextFieldViewModel.TextValue.Length - 4)
                        : SSNViewModel?.TextValue,
                    CarrierBillingAddress = new Address
                    {
                        Address1 = BillingAddressViewModel?.TextValue,
                        Address2 = AptNumberViewModel?.TextValue,
                        City = CityViewModel?.TextValue,
                        State = StateViewModel?.TextValue,
                        Zip = ZipCodeViewModel?.TextValue
                    },
                    CarrierName = CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key
                        .ToString(),
                    CarrierAccountFirstname =
                        AccountHolderDropDownViewModel != null && FirstNameViewModel != null &&
                        AccountHolderDropDownViewModel.SelectedDisplay ==
                        "Business Name"
                            ? null
                            : FirstNameViewModel?.TextValue,
                    CarrierAccountLastname =
                        AccountHolderDropDownViewModel != null && LastNameViewModel != null &&
                        AccountHolderDropDownViewModel.SelectedDisplay ==
                        "Business Name"
                            ? null
                            : LastNameViewModel?.TextValue,
                    CarrierBusinessName =
                        AccountHolderDropDownViewModel != null && BusinessNameViewModel != null &&
                        AccountHolderDropDownViewModel.SelectedDisplay !=
                        "Business Name"
                            ? null
                            : string.IsNullOrEmpty(BusinessNameViewModel?.TextValue)
                                ? null
                                : BusinessNameViewModel?.TextValue
                }
            };
            // Address2 is sent here exactly as typed, so the "NA" filler and the 10-character cut
            // happen only in the activate body.
            return activationDetails;
        }

        /// <summary>
        /// This builds the same porting details as SetupActivationBody, plus CustomerType, and
        /// passes Address2 through the retry normalisation. It dereferences _activationDetails
        /// without a null check, so the activation details must have loaded before Transfer is
        /// pressed.
        /// </summary>
        private ActivateLineBody SetupActivateLineBody()
        {
            // CustomerType is copied from the loaded activation details and is the only extra
            // field compared with ActivationBody.
            var activationDetails = new ActivateLineBody
            {
                Type = ActivationType.PortNumber,
                CustomerType = _activationDetails.CustomerType,
                PortingDetails = new PortingDetails
                {
                    PortTn = _activationDetails?.PortingDetails?.PortTn,
                    CarrierAccountNumber = AccountNumberViewModel?.TextValue,
                    CarrierAccountPin = AccountPinViewModel?.TextValue,
                    SsnLast4 = IsSmbCustomerType
                        ? SmbIdentificationTextFieldViewModel?.TextValue.Substring(
                            SmbIdentificationTextFieldViewModel.TextValue.Length - 4)
                        : SSNViewModel?.TextValue,
                    CarrierBillingAddress = new Address
                    {
                        Address1 = BillingAddressViewModel?.TextValue,
                        Address2 = DetermineAddress2ForActivateLineBody(AptNumberViewModel?.TextValue),
                        City = CityViewModel?.TextValue,
                        State = StateViewModel?.TextValue,
                        Zip = ZipCodeViewModel?.TextValue
                    },
                    CarrierName = CarrierList.ElementAt(PreviousCarrierDropDownViewModel.SelectedIndex).Key
                        .ToString(),
                    CarrierAccountFirstname =
                        AccountHolderDropDownViewModel != null && FirstNameViewModel != null &&
                        AccountHolderDropDownViewModel.SelectedDisplay ==
                        "Business Name"
                            ? null
                            : FirstNameViewModel?.TextValue,
                    CarrierAccountLastname =
                        AccountHolderDropDownViewModel != null && LastNameViewModel != null &&
                        AccountHolderDropDownViewModel.SelectedDisplay ==
                        "Business Name"
                            ? null
                            : LastNameViewModel?.TextValue,
                    CarrierBusinessName =
                        AccountHolderDropDownViewModel != null && BusinessNameViewModel != null &&
                        AccountHolderDropDownViewModel.SelectedDisplay !=
                        "Business Name"
                            ? null
                            : string.IsNullOrEmpty(BusinessNameViewModel?.TextValue)
                                ? null
                                : BusinessNameViewModel?.TextValue
                }
            };
            // TransferPortForm sends this body after UpdateActivationLine, together with the retry
            // flag.
            return activationDetails;
        }


        // No applicable modal closed or dismissed actions tracked for this screen
        public void TrackCloseSelected() { }

        public void TrackModalDismissed() { }

        public void TrackSaveSelected() { }

        //IDropDownItemHandler
        public Task OnItemSelected(string currentSelectedItem)
        {
            // The key is stored before the view is notified and before SaveEnabled is recomputed,
            // so both see the new carrier.
            SelectedCarrierItem = currentSelectedItem;
            this.SelectedCategoryItem?.Invoke(currentSelectedItem);
            OnPropertyChanged();
            // The handler completes synchronously. The returned task is already finished.
            return Task.FromResult(true);
        }

        /// <summary>
        /// Every key is accepted. There is no selection that the dropdowns reject.
        /// </summary>
        public bool ValidateSelection(string key) => true;

        /// <summary>
        /// The stored counts are taken right after each list is built, so a list whose count still
        /// matches has not been trimmed yet. This keeps the leading entry from being removed again
        /// on every later picker open. Rebuilding a list through its Get method resets both the
        /// list and the count, so the next open trims once more.
        /// </summary>
        protected void OnPickerEditing()
        {
            //Remove placeholder from dropdown to emulate what iOS does, no placeholder in dropdowns.
            if (CarrierList.Count == _carrierCount)
            {
                // Index 0 is where the non-Android branch of GetCarrierList inserts the
                // placeholder or preselected carrier. On Android that entry is appended at the
                // end, so index 0 holds the first real carrier.
                CarrierList.RemoveAt(0);
            }

            if (IdentificationMethodList.Count == _identificationMethodCount)
            {
                // On Android the extra entry was appended instead. This removes the base TIN/EIN
                // entry and leaves the appended copy at the end.
                IdentificationMethodList.RemoveAt(0);
            }

            if (AccountHolderMethodList.Count == _accountHolderMethodCount)
            {
                // On Android this removes the base business name entry and keeps the appended
                // preselected copy at the end.
                AccountHolderMethodList.RemoveAt(0);
            }

            // The view is notified only after all three lists have been trimmed.
            OnPickerEditingAction?.Invoke();
        }

        //Add the placeholder back since the dropdown has been dismissed without a new value being added.
        protected void OnPickerDismiss()
        {
            if (SelectedCarrierItem == null)
            {
                // With no carrier chosen, the key at index 0 is selected at this point. After a
                // trim on non-Android platforms, that is the first real carrier. The returned task
                // is already complete.
                OnItemSelected(CarrierList.First().Key);
            }

            // The view callback runs after any default selection, so it sees the updated carrier.
            OnPickerDismissAction?.Invoke();
        }

        /// <summary>
        /// A stored name containing the token "businessName", "firstName" or "lastName" is
        /// prefilled as empty. Null, blank and token-bearing values all yield an empty string,
        /// never null.
        /// </summary>
        private string DetermineBusinessName(string carrierBusinessName)
        {
            if (!string.IsNullOrWhiteSpace(carrierBusinessName))
            {
                // The check is ordinal and case-sensitive. For example, a stored "businessName"
                // gives an empty string, while "Acme" is returned unchanged.
                return carrierBusinessName.Contains("businessName") ? string.Empty : carrierBusinessName;
            }

            else
            {
                return string.Empty;
            }
        }

        private string DetermineCarrierFirstName(string carrierFirstName)
        {
            if (!string.IsNullOrWhiteSpace(carrierFirstName))
            {
                // A stored first name containing "firstName" prefills as empty. A real name is
                // returned as is.
                return carrierFirstName.Contains("firstName") ? string.Empty : carrierFirstName;
            }

            else
            {
                return string.Empty;
            }
        }

        private string DetermineCarrierLastName(string carrierLastName)
        {
            if (!string.IsNullOrWhiteSpace(carrierLastName))
            {
                // A stored last name containing "lastName" prefills as empty. A real name is
                // returned as is.
                return carrierLastName.Contains("lastName") ? string.Empty : carrierLastName;
            }

            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The Address2 rule applies only when resubmitting after a rejected transfer. Blank
        /// becomes "NA", and anything longer than 10 characters is cut to its first 10. For
        /// example, "Suite 12345B" (12 characters) becomes "Suite 1234". On a first submission the
        /// value passes through unchanged, null included.
        /// </summary>
        private string DetermineAddress2ForActivateLineBody(string address2)
        {
            if (_isFailure && address2.IsNullOrWhiteSpace())
            {
                // On a retry, null, empty and whitespace-only values are all sent as "NA".
                return "NA";
            }

            if (_isFailure && address2.IsNotNullOrWhiteSpace())
            {
                if (address2.Length > 10)
                {
                    return address2.Substring(0, 10);
                }
                else
                {
                    return address2;
                }
            }

            // A first submission reaches here with the value unchanged, null included.
            return address2;
        }

        /// <summary>
        /// This mirrors the "NA" filler above, so a resubmitted blank apartment field comes back
        /// empty rather than showing "NA". Any stored value that contains "NA" anywhere is also
        /// shown as empty.
        /// </summary>
        private string DetermineAptNumber(string address2)
        {
            if (!string.IsNullOrWhiteSpace(address2))
            {
                // For example, a stored "NA" comes back empty, as does "SUNAPT 3", because the
                // match is a plain substring check.
                return address2.Contains("NA") ? string.Empty : address2;
            }

            else
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
