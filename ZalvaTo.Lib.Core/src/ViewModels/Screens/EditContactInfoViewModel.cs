/*
 * Lets the user edit an account's contact phone and email as a two-field list, checking both
 * fields locally before sending an update. NewInstance resolves the view model from the container
 * and keeps the settings object and its original phone and email. SaveValidate trims both fields
 * and checks them, then either marks the failed fields through FailValidation or passes the values
 * to Save. Save writes the values into the shared settings and posts them. On an API error,
 * HandleApiException restores the original values and maps the error type to a field index. Index
 * 0 is the phone field and index 1 the email field throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class EditContactInfoViewModel : BaseEditFieldsListViewModel
    {
        static readonly string TAG = typeof(EditContactInfoViewModel).Name;

        /// <summary>
        /// Used as field indices: zero is the phone field and one is the email field, matching the
        /// order SaveValidate reads them and Save writes them.
        /// </summary>
        const int zero = 0;
        const int one = 1;
        AccountSettings _accountSettings;
        /// <summary>
        /// Chooses between the mobile-number and general phone-number message and analytics event;
        /// HandleApiException sets it, and TrackInvalidErrorAnalytics resets it after use.
        /// </summary>
        bool _errorIsInvalidMobileNumber;
        string _originalEmail;
        string _originalPhoneNumber;

        readonly ISettingsService _settingsService;
        /// <summary>
        /// Maps a server error type to the index of the field to flag: both phone error types map
        /// to 0 and the email error maps to 1.
        /// </summary>
        readonly Dictionary<ApiErrorType, int> _failedIndicesReason;

        public EditContactInfoViewModel(ISettingsService settingsService)
        {
            _settingsService = settingsService;

            _failedIndicesReason = new Dictionary<ApiErrorType, int>()
            {
                { ApiErrorType.InvalidPhone, zero },
                { ApiErrorType.InvalidMobileNumber, zero },
                { ApiErrorType.InvalidEmail, one }
            };

            ScreenTitle = LocalizedStrings.Settings_EditContactInfo;
        }

        /// <summary>
        /// Must be used instead of the constructor, because Save and HandleApiException dereference
        /// _accountSettings, which only this method assigns. The originals kept here are what
        /// HandleApiException restores.
        /// </summary>
        public static EditContactInfoViewModel NewInstance(AccountSettings settings, List<EditFieldOptions> editOptionsList)
        {
            var instance = DependencyContainer.Get<EditContactInfoViewModel>();
            instance._accountSettings = settings;
            instance._originalEmail = settings.ContactEmail;
            instance._originalPhoneNumber = settings.ContactPhone;
            instance.EditOptionsList = editOptionsList;
            return instance;
        }

        protected override string InitializedAnalyticsId => AnalyticsEvents.EditContactInfo.PageView;

        /// <summary>
        /// Expects newValues[0] to be the phone and newValues[1] the email, the order SaveValidate
        /// builds. It returns true only if the update call completes, and the progress HUD is
        /// dismissed in finally on every path.
        /// </summary>
        public override async Task<bool> Save(List<string> newValues)
        {
            bool success = false;
            try
            {
                ProgressHUDHandler?.ShowProgressHUD("");
                // Mutates the shared settings object before the call; if the call throws an
                // ApiClientException, HandleApiException puts the original phone and email back.
                _accountSettings.ContactPhone = newValues[0].PhoneNumberRawValue();
                _accountSettings.ContactEmail = newValues[1];
                await _settingsService.UpdateAccountSettings(_accountSettings, LocalizedStrings.Toast_UpdatedContactInfo);
                TriggerCacheRefresh(CacheRefreshType.ContactInfoChange);
                success = true;
            }
            catch (ApiClientUnauthorizedException e)
            {
                // This handler comes first so that an expired token leads to re-authentication
                // rather than field errors or a generic alert.
                Logger.Error(TAG, "Save() Failed: ", e);
                _settingsService.PendingToastMessage = null;
                AuthenticationManager?.AuthenticationHandler?.OnTokenExpired();
            }
            catch (ApiClientException apc)
            {
                Logger.Error(TAG, "Save() Failed: ", apc);
                _settingsService.PendingToastMessage = null;
                HandleApiException(apc);
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "Save() Failed: ", ex);
                _settingsService.PendingToastMessage = null;
                AlertHandler?.ShowAlert(AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager));
            }
            finally
            {
                ProgressHUDHandler?.DismissProgressHUD();
            }
            return success;
        }

        /// <summary>
        /// Reads TextFieldViewModels[0] as the phone and [1] as the email, trimming each. It
        /// returns the Save task only when both checks pass, otherwise false after marking the
        /// failed fields.
        /// </summary>
        public override Task<bool> SaveValidate()
        {
            var failAtIndices = new List<int>();
            var nextNewValues = new List<string>();

            var firstTextFieldViewModel = TextFieldViewModels[0];
            string newMobileValue = firstTextFieldViewModel.TextValue?.Trim();

            var secondTextFieldViewModel = TextFieldViewModels[1];
            string newEmailValue = secondTextFieldViewModel.TextValue?.Trim();

            if (!IsValidPhoneNumber(newMobileValue))
            {
                failAtIndices.Add(TextFieldViewModels.IndexOf(firstTextFieldViewModel));
                _errorIsInvalidMobileNumber = false;
            }

            if (!newEmailValue.IsEmailValid())
            {
                failAtIndices.Add(TextFieldViewModels.IndexOf(secondTextFieldViewModel));
            }

            // Repeats both checks, so this branch is taken exactly when failAtIndices is
            // non-empty.
            if (!IsValidPhoneNumber(newMobileValue) || !newEmailValue.IsEmailValid())
            {
                FailValidation(failAtIndices);
                return Task.FromResult(false);
            }
            else
            {
                nextNewValues.Add(newMobileValue);
                nextNewValues.Add(newEmailValue);

                return Save(nextNewValues);
            }
        }

        /// <summary>
        /// Index 0 gets the mobile or phone message according to _errorIsInvalidMobileNumber, and
        /// index 1 gets the error message from EditOptionsList[1]. Any other index gets an empty
        /// message. Analytics are tracked before OnFailedValidation is raised.
        /// </summary>
        protected void FailValidation(List<int> failedTFVMsindices)
        {
            foreach (int i in failedTFVMsindices)
            {
                string errorMessage = string.Empty;
                var textField = TextFieldViewModels.ElementAt(i);

                if (i == zero)
                {
                    errorMessage = _errorIsInvalidMobileNumber ? LocalizedStrings.Settings_MobileNumberError : LocalizedStrings.Settings_PhoneNumberError;
                }

                if (i == one)
                {
                    errorMessage = EditOptionsList[i].ErrorMessage;
                }

                textField.ValidationFailMessage = errorMessage;
                textField.FailValidation();
            }
            TrackInvalidErrorAnalytics(failedTFVMsindices);
            OnFailedValidation?.Invoke(failedTFVMsindices);
        }

        /// <summary>
        /// Example: error type InvalidMobileNumber gives failedIndices [0] and sets the flag true,
        /// so the field shows the mobile-number message and the InvalidMobileNumber event is
        /// tracked. A null or unmapped error type leaves the list empty and shows a generic alert
        /// instead.
        /// </summary>
        void HandleApiException(ApiClientException apiClientException)
        {
            var failedIndices = new List<int>();

            _accountSettings.ContactEmail = _originalEmail;
            _accountSettings.ContactPhone = _originalPhoneNumber;

            foreach (var item in _failedIndicesReason)
            {
                if (item.Key == apiClientException?.ExceptionMessage?.ErrorType)
                {
                    failedIndices.Add(item.Value);
                    _errorIsInvalidMobileNumber = item.Key == ApiErrorType.InvalidMobileNumber;
                }
            }

            if (failedIndices.Any())
            {
                FailValidation(failedIndices);
            }
            else
            {
                Logger.Error(TAG, "HandleApiException() Failed: ", apiClientException);
                AlertHandler?.ShowAlert(AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager));
            }
        }

        public override void TrackCloseSelected()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.CancelAction);
        }

        public override void TrackSaveSelected()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.SaveButtonAction);
        }

        /// <summary>
        /// Index 0 tracks either the mobile or the general number event, index 1 tracks the email
        /// event. Clearing the flag afterwards makes the next phone failure default to the general
        /// number case.
        /// </summary>
        public override void TrackInvalidErrorAnalytics(List<int> failedTFVMsindices)
        {
            foreach (var failedIndex in failedTFVMsindices)
            {
                if (failedIndex == zero)
                {
                    if (_errorIsInvalidMobileNumber)
                    {
                        AnalyticsManager?.Track(AnalyticsEvents.EditContactInfo.InvalidMobileNumber);
                    }
                    else
                    {
                        AnalyticsManager?.Track(AnalyticsEvents.EditContactInfo.InvalidNumber);
                    }
                }
                if (failedIndex == one)
                {
                    AnalyticsManager?.Track(AnalyticsEvents.EditContactInfo.InvalidEmail);
                }
            }
            _errorIsInvalidMobileNumber = false;
        }

        public override void TrackModalDismissed()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
        }

        /// <summary>
        /// Applies the same PhoneNumberRawValue normalization that Save stores, so validity is
        /// judged on the value that will be sent.
        /// </summary>
        bool IsValidPhoneNumber(string newValue)
        {
            return StringExtensions.PhoneNumberRawValue(newValue).IsPhoneNumberValid();
        }
    }
}
