/*
 * Picks which full-screen settings prompt to show from the phone and location permission states,
 * paired with the page-view event name to track for it. The public method tests the phone case
 * first, then the phone-granted, location-denied case. Each match builds a new AlertOptions from
 * localized strings, and no state is kept between calls. When neither case matches, it returns a
 * null prompt and an empty event name.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class PermissionResultsPromptsUtil
    {
        /// <summary>
        /// Returns context prompt for phone or location permission
        /// </summary>
        /// <param name="phonePermissionStatus">phone permission status</param>
        /// <param name="locationPermissionStatus">location permission status</param>
        /// <returns>context prompt and analytics event value</returns>
        public static (AlertOptions contextPrompt, string pageViewEventName) GetContextPromptAlertOptions(PermissionStatus phonePermissionStatus, PermissionStatus locationPermissionStatus)
        {
            // Phone is checked first, so a denied phone with a denied location gets the phone
            // prompt, not the location one.
            if (ShouldDisplayPhoneDeniedAlertOptions(phonePermissionStatus, locationPermissionStatus))
            {
                return (GetPhoneDeniedAlertOptions(), AnalyticsEvents.ConnectionManager.TurnedOffModalView);
            }
            else if (ShouldDisplayPhoneGrantedLocationDeniedAlertOptions(phonePermissionStatus, locationPermissionStatus))
            {
                return (GetPhoneGrantedLocationDeniedAlertOptions(), AnalyticsEvents.ConnectionManager.UpdatePermissionModalView);
            }

            // Reached, for example, when both permissions are granted, so callers must handle a
            // null prompt before showing anything.
            return (null, string.Empty);
        }

        private static AlertOptions GetPhoneDeniedAlertOptions()
        {
            // Only the texts are set here, with no button callbacks; unlike the location prompt,
            // this one carries a second message paragraph.
            return new AlertOptions
            {
                IsFullScreen = true,
                AlertType = AlertType.ConnectionManger,
                Title = LocalizedStrings.PermissionsPrompt_PhoneDontAskAgainTitle,
                Message = LocalizedStrings.PermissionsPrompt_PhoneDontAskAgainDescription1,
                SecondMessage = LocalizedStrings.PermissionsPrompt_PhoneDontAskAgainDescription2,
                PrimaryButtonCallToActionText = LocalizedStrings.PermissionsPrompt_ViewSettings,
                SecondaryButtonCallToActionText = LocalizedStrings.Skip
            };
        }

        private static AlertOptions GetPhoneGrantedLocationDeniedAlertOptions()
        {
            return new AlertOptions
            {
                IsFullScreen = true,
                AlertType = AlertType.ConnectionManger,
                Title = LocalizedStrings.PermissionsPrompt_LocationDontAskAgainTitle,
                Message = LocalizedStrings.PermissionsPrompt_LocationDontAskAgainDescription,
                PrimaryButtonCallToActionText = LocalizedStrings.PermissionsPrompt_ViewSettings,
                SecondaryButtonCallToActionText = LocalizedStrings.Skip
            };
        }

        private static bool ShouldDisplayPhoneDeniedAlertOptions(PermissionStatus phonePermissionStatus, PermissionStatus locationPermissionStatus)
        {
            bool contextPhoneAccessDenied = phonePermissionStatus == PermissionStatus.PermissionDontAskAgain || phonePermissionStatus == PermissionStatus.PermissionDenied;
            bool contextPhoneNotRequested = phonePermissionStatus == PermissionStatus.PermissionNotRequested;
            bool contextLocationAccessDenied = locationPermissionStatus == PermissionStatus.PermissionDontAskAgain || locationPermissionStatus == PermissionStatus.PermissionDenied;

            // True when the phone is denied, set to don't-ask-again or not yet requested, whatever
            // the location status; the location term cannot change the result because it also
            // requires the phone to be denied.
            return (contextPhoneAccessDenied || (contextPhoneAccessDenied && contextLocationAccessDenied)) || contextPhoneNotRequested;
        }

        private static bool ShouldDisplayPhoneGrantedLocationDeniedAlertOptions(PermissionStatus phonePermissionStatus, PermissionStatus locationPermissionStatus)
        {
            bool contextLocationAccessDenied = locationPermissionStatus == PermissionStatus.PermissionDontAskAgain || locationPermissionStatus == PermissionStatus.PermissionDenied;
            // A location that is not yet requested does not count as denied, so a granted phone
            // with an unrequested location gets no prompt.
            return phonePermissionStatus == PermissionStatus.PermissionGranted && contextLocationAccessDenied;
        }
    }
}
