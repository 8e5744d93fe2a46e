/*
 * Builds the state for the contact-info settings screen. NewInstance takes an instance from the
 * container, copies the phone and email out of the account settings, and builds one description
 * row for each whose verify tap calls back into this view model. Editing and verifying don't
 * navigate here: they pass field options or contact values to the OnEditContactInfo and
 * OnVerifyContactInfo callbacks that the owner sets. Before any verification starts, a
 * session-wide lock on the settings service is checked, and a locked alert is shown instead when
 * it is set. The constructor alone leaves the values, rows and latency message unset; NewInstance
 * fills them.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ContactInfoSettingsViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Used only by NewInstance, both for the stored mobile value and for the mobile row's
        /// display value.
        /// </summary>
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        private readonly ISettingsService _settingsService;
        /// <summary>
        /// Set only by NewInstance and may be null there. It supplies the contact guids for
        /// verification and is handed unchanged to OnEditContactInfo.
        /// </summary>
        private AccountSettings _accountSettings;

        private bool _showContactInfoLatencyView;
        private ContactInfoDescriptionViewModel _mobileNumberDescriptionViewModel;
        private ContactInfoDescriptionViewModel _emailDescriptionViewModel;
        private LatencyMessageViewModel _latencyMessageViewModel;

        #endregion

        #region Lifecycle

        /// <summary>
        /// Phone and email are copied into plain properties here. Those copies are what the edit
        /// and verify actions pass on.
        /// </summary>
        public static ContactInfoSettingsViewModel NewInstance(CompositeDisposable parentDisposables,
                                                               AccountSettings accountSettings,
                                                               bool showContactInfoLatencyView)
        {
            // Resolving through the container supplies the constructor's formatter and settings
            // service. The static factory can then write the private formatter field and backing
            // fields of the new instance directly.
            var viewModel = DependencyContainer.Get<ContactInfoSettingsViewModel>();
            // This formatted value, not the raw ContactPhone, is what the edit field and mobile
            // verification later receive.
            viewModel.FormattedMobileNumberValue = viewModel._phoneNumberFormatProvider.Format(accountSettings?.ContactPhone);
            viewModel.EmailAddressValue = accountSettings?.ContactEmail;
            // Stored after the copies above, but NewInstance reads none of these fields back, so
            // the order here has no effect.
            viewModel._accountSettings = accountSettings;
            // Goes through the property setter, so SetProperty raises a change notification for
            // the latency view flag.
            viewModel.ShowContactInfoLatencyView = showContactInfoLatencyView;

            viewModel.LatencyMessageViewModel = new LatencyMessageViewModel(LocalizedStrings.LatencyMessage_ContactInfo);

            // Each row gets its status before the accessibility text is built from it. A missing
            // status falls back to INVALID, which shows the verify button.
            viewModel.EmailDescriptionViewModel =
                new ContactInfoDescriptionViewModel(parentDisposables)
                {
                    ContactMethodText = LocalizedStrings.Settings_EmailAddress,
                    ContactMethodValue = accountSettings?.ContactEmail,
                    ContactVerificationStatus = accountSettings?.ContactEmailVerificationStatus
                                                ?? ContactVerificationStatus.INVALID,
                    VerifyButtonTapped = viewModel.VerifyEmailAddress,
                    HasFeature = viewModel.ShowVerifyButton
                };

            // The row formats ContactPhone again with the same provider instead of reusing
            // FormattedMobileNumberValue. Its verify tap is wired to VerifyMobileNumber.
            viewModel.MobileNumberDescriptionViewModel =
                new ContactInfoDescriptionViewModel(parentDisposables)
                {
                    ContactMethodText = LocalizedStrings.Settings_MobileNumber,
                    ContactMethodValue = viewModel
                                         ._phoneNumberFormatProvider
                                         .Format(accountSettings?.ContactPhone),
                    ContactVerificationStatus = accountSettings?.ContactPhoneVerificationStatus
                                                ?? ContactVerificationStatus.INVALID,
                    VerifyButtonTapped = viewModel.VerifyMobileNumber,
                    HasFeature = viewModel.ShowVerifyButton
                };

            return viewModel;
        }

        public ContactInfoSettingsViewModel(
            IPhoneNumberFormatProvider phoneNumberFormatProvider,
            ISettingsService settingsService)
        {
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
            _settingsService = settingsService;
            ContactInfoTitleText = LocalizedStrings.Settings_ContactInfo;
            ContactInfoDescriptionText = LocalizedStrings.Settings_HowToContact;
            // Selecting this row runs EditContactInfo, which packs both editable fields and hands
            // them to the owner.
            EditContactInfoSingleElementViewModel = new SingleElementViewModel(
                LocalizedStrings.Settings_EditContactInfo,
                string.Empty,
                true,
                true)
            {
                OnElementSelected = EditContactInfo
            };
            // The flag is read once per instance, so a later flag change only affects instances
            // created afterwards.
            ShowVerifyButton = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.V2Settings);
        }

        public bool ShowContactInfoLatencyView
        {
            get => _showContactInfoLatencyView;
            set => SetProperty(ref _showContactInfoLatencyView, value);
        }

        public ContactInfoDescriptionViewModel MobileNumberDescriptionViewModel
        {
            get => _mobileNumberDescriptionViewModel;
            set
            {
                var initialValue = _mobileNumberDescriptionViewModel;
                var changedValue = value;

                // The reference check skips SetProperty when the same row instance is assigned
                // again.
                if (initialValue != changedValue)
                {
                    // Only a different row instance reaches SetProperty, so reassigning the same
                    // row raises no notification.
                    SetProperty(ref _mobileNumberDescriptionViewModel, changedValue);
                }
            }
        }

        public ContactInfoDescriptionViewModel EmailDescriptionViewModel
        {
            get => _emailDescriptionViewModel;
            set
            {
                var initialValue = _emailDescriptionViewModel;
                var changedValue = value;

                // Same reference guard as the mobile row, so reassigning the same email row does
                // nothing.
                if (initialValue != changedValue)
                {
                    SetProperty(ref _emailDescriptionViewModel, changedValue);
                }
            }
        }

        /// <summary>
        /// NewInstance copies this value into each row's HasFeature when it builds the rows, so
        /// changing it afterwards doesn't update rows that already exist.
        /// </summary>
        public bool ShowVerifyButton
        {
            get;set;
        }

        public string ContactInfoTitleText
        {
            get; set;
        }

        public string ContactInfoDescriptionText
        {
            get; set;
        }

        public string FormattedMobileNumberValue
        {
            get; set;
        }

        public string EmailAddressValue
        {
            get; set;
        }

        /// <summary>
        /// Receives the verification method, the contact guid (null when no account settings were
        /// given) and the value to verify: the formatted number for TEXT or the email for EMAIL.
        /// </summary>
        public Action<ContactInfoVerificationMethod, string, string> OnVerifyContactInfo
        {
            get;set;
        }

        /// <summary>
        /// Receives the two field options, mobile first and email second, together with the stored
        /// account settings, which may be null.
        /// </summary>
        public Action<List<EditFieldOptions>, AccountSettings> OnEditContactInfo
        {
            get;set;
        }

        public SingleElementViewModel EditContactInfoSingleElementViewModel
        {
            get; set;
        }

        public LatencyMessageViewModel LatencyMessageViewModel
        {
            get => _latencyMessageViewModel;
            set => SetProperty(ref _latencyMessageViewModel, value);
        }

        #endregion

        #region Methods

        void EditContactInfo()
        {
            // Both edit fields start from the values captured in NewInstance, and the phone field
            // gets the formatted number.
            var mobile_options = new EditFieldOptions(LocalizedStrings.NavTitle_EditMobile,
                                                                LocalizedStrings.Settings_MobileNumber,
                                                                FormattedMobileNumberValue,
                                                                LocalizedStrings.Settings_MobileNumberError,
                                                                false,
                                                                TextFieldInputType.PhoneNumber);

            var email_options = new EditFieldOptions(LocalizedStrings.NavTitle_EditEmail,
                                                                LocalizedStrings.Settings_EmailAddress,
                                                                EmailAddressValue,
                                                                LocalizedStrings.Settings_EmailAddressError,
                                                                false,
                                                                TextFieldInputType.PlainText);

            // Mobile comes before email in the list, matching the order described for
            // OnEditContactInfo.
            var optionsList = new List<EditFieldOptions>() { mobile_options, email_options };

            // Tracking runs whether or not a handler is set. Without a handler, this tap only
            // records the event.
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Settings.Home.EditContactInfoButtonAction);

            OnEditContactInfo?.Invoke(optionsList, _accountSettings);
        }

        void VerifyMobileNumber()
        {
            // The event data names the mobile row, which separates this tap from the email tap
            // under the same event name.
            var eventData = new Dictionary<string, object>()
            {
                { AnalyticsVariables.Common.CurrPageElemStrValue, AnalyticsValues.ContactInfoVerification.MobileNumber }
            };
            AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.VerifyContactInfoButtonAction,
                                                   eventData);
            // While verification is locked for the session, an alert is shown instead of starting
            // verification. The analytics tap is still recorded either way.
            if (_settingsService.ContactInfoVerificationDisabledForSession)
            {
                DisplayVerifyLockedAlert(ContactInfoVerificationMethod.TEXT);
            }
            else
            {
                // _accountSettings may be null when NewInstance was given no settings, so the guid
                // is passed on as null in that case.
                OnVerifyContactInfo?.Invoke(ContactInfoVerificationMethod.TEXT,
                                      _accountSettings?.PhoneContactGuid,
                                      FormattedMobileNumberValue);
            }
        }

        /// <summary>
        /// Mirrors VerifyMobileNumber for the email row: it tracks the tap, checks the session
        /// lock, then either shows the EMAIL alert or passes the email guid and raw email value on.
        /// </summary>
        void VerifyEmailAddress()
        {
            var eventData = new Dictionary<string, object>()
            {
                { AnalyticsVariables.Common.CurrPageElemStrValue, AnalyticsValues.ContactInfoVerification.EmailAddress }
            };
            AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.VerifyContactInfoButtonAction,
                                                   eventData);
            if (_settingsService.ContactInfoVerificationDisabledForSession)
            {
                DisplayVerifyLockedAlert(ContactInfoVerificationMethod.EMAIL);
            }
            else
            {
                // The email goes out as captured in NewInstance, with no formatting, unlike the
                // mobile number.
                OnVerifyContactInfo?.Invoke(ContactInfoVerificationMethod.EMAIL,
                                    _accountSettings?.EmailContactGuid,
                                    EmailAddressValue);
            }
        }

        /// <summary>
        /// Builds the analytics data for the locked modal and the alert options for the given
        /// method, then shows the alert through AlertHandler. When AlertHandler is null, nothing is
        /// displayed.
        /// </summary>
        void DisplayVerifyLockedAlert(ContactInfoVerificationMethod contactInfoVerifyMethod)
        {
            // Both methods share this page view tag, so only the modal text tells the email and
            // mobile alerts apart.
            var pageViewTag = AnalyticsEvents.ContactInfoVerification.ModalViewUnableToVerify;
            // Example: the modal text is the Locked value followed by the email or phone value,
            // telling the two alerts apart in analytics.
            var modalOptionValue =
                contactInfoVerifyMethod == ContactInfoVerificationMethod.EMAIL
                ? AnalyticsValues.ContactInfoVerification.EmailAddress
                : AnalyticsValues.ContactInfoVerification.MobileNumber;

            var modalEventData = new Dictionary<string, object>()
            {
                {AnalyticsVariables.Common.ModalText, AnalyticsValues.ContactInfoVerification.Locked + modalOptionValue}
            };

            // The alert's content comes from a shared utility and depends on the verification
            // method. The analytics manager is passed in as well.
            AlertOptions lockedStateAlert = VerifyContactInfoAlertOptionsUtil.GetVerifyContactInfoLockedStateAlertOptions(AnalyticsManager, contactInfoVerifyMethod);
            AlertHandler?.DisplayAlert(AnalyticsManager, pageViewTag, lockedStateAlert, modalEventData);
        }

        #endregion
    }
}
