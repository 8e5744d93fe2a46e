/*
 * Turns the device's current local authentication type into native alerts for biometric sign-in,
 * and wires each alert's OK tap to analytics. Builders that take a local authentication manager
 * read the type when the alert is built. They switch on it to pick localized title and message
 * strings, and fall back to generic or empty text when the manager is null or no case matches. The
 * enrolment alert also reads the type again inside its callback and may set the manager's
 * ShouldPromptToEnrollInBiometrics flag, the only manager state written here. Every callback does
 * its work synchronously and returns an already completed task.
 */
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    /// <summary>
    /// Builds the native alerts shown for biometric sign-in states. Every alert has only an OK
    /// button.
    /// </summary>
    public static class BiometricsAlertOptionsUtil
    {
        /// <summary>
        /// Reads the authentication type with false, while the other builders here pass true. A
        /// null manager or an unrecognised type falls back to the generic disabled title and
        /// message.
        /// </summary>
        public static AlertOptions GetEnrollInBiometricAuthenticationAlertOptions(IAnalyticsManager analyticsManager, ILocalAuthenticationManager localAuthenticationManager)
        {
            // Every branch below overwrites both strings, so these empty values never reach the
            // alert.
            var title = string.Empty;
            var message = string.Empty;
            var localAuthenticationType = localAuthenticationManager?.GetLocalAuthenticationType(false);

            // A null type comes from a null manager; the else branch gives the same text as the
            // default case.
            if (localAuthenticationType != null)
            {
                switch (localAuthenticationType)
                {
                    // Android builds its title from the app name alone and uses a fixed setup
                    // message with no format arguments.
                    case LocalAuthenticationType.AndroidBiometrics:
                        title = string.Format(LocalizedStrings.Biometrics_For_ZalvaTo_Droid, LocalizedStrings.Biometrics_AppName);
                        message = LocalizedStrings.Biometrics_Setup_Alert_Message_Droid;
                        break;

                    case LocalAuthenticationType.TouchID:
                    case LocalAuthenticationType.Face:
                        // Touch ID and Face share this branch. The OS-reported name, fetched once
                        // for each string, is what tells them apart in the title and the message.
                        title = string.Format(LocalizedStrings.Biometrics_For_ZalvaTo_iOS, localAuthenticationManager?.GetLocalAuthenticationTypeForOS(), LocalizedStrings.Biometrics_AppName);
                        message = string.Format(LocalizedStrings.Biometrics_Setup_Alert, localAuthenticationManager?.GetLocalAuthenticationTypeForOS());
                        break;

                    // A locked-out device gets the "none" title variant with the
                    // too-many-failed-attempts message instead of a setup prompt, and the OK
                    // callback also skips re-prompting in this state.
                    case LocalAuthenticationType.LockedOut:
                        title = string.Format(LocalizedStrings.Biometrics_For_ZalvaTo_None, LocalizedStrings.Biometrics_AppName);
                        message = LocalizedStrings.Biometrics_For_ZalvaTo_MaxFailedAttemptsMessage;
                        break;

                    // None and any other unmatched type land here.
                    default:
                        title = LocalizedStrings.BiometricsDisabled_Title;
                        message = LocalizedStrings.BiometricsDisabled_Description;
                        break;
                }
            }
            else
            {
                title = LocalizedStrings.BiometricsDisabled_Title;
                message = LocalizedStrings.BiometricsDisabled_Description;
            }

            return new AlertOptions
            {
                AlertType = AlertType.Native,
                Message = message,
                Title = title,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    // Track OK button tap
                    analyticsManager.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);

                    // The type is read again when OK is tapped, so the flag below depends on the
                    // device state at that moment, not when the alert was built.
                    var currentAuthenticationType = localAuthenticationManager?.GetLocalAuthenticationType(false);

                    // Enrollment is re-prompted only when the device is neither locked out nor
                    // without biometrics.
                    if (localAuthenticationManager != null && currentAuthenticationType != LocalAuthenticationType.LockedOut && currentAuthenticationType != LocalAuthenticationType.None)
                    {
                        // The flag is only ever set to true here, never reset, so a false value
                        // left from elsewhere stays unchanged when the condition fails.
                        localAuthenticationManager.ShouldPromptToEnrollInBiometrics = true;
                    }

                    // Nothing is awaited, so a completed task is returned to fit the
                    // Task-returning callback.
                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Fixed-text alert for a failure whose cause is unknown. Unlike the changed and disabled
        /// alerts, it tracks only an OK event and no modal-cancel event.
        /// </summary>
        public static AlertOptions GetDeviceOwnerAuthenticationUnknownError(IAnalyticsManager analyticsManager)
        {
            return new AlertOptions
            {
                AlertType = AlertType.Native,
                Message = LocalizedStrings.Biometrics_For_ZalvaTo_UnknownReasonFail,
                Title = LocalizedStrings.BiometricsError_AlertTitle,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    // The null-conditional call means a null analytics manager simply tracks
                    // nothing.
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// There is no default case, so a null manager or any other type leaves the message empty
        /// under the error title.
        /// </summary>
        public static AlertOptions GetBiometricsChangedAlertOptions(IAnalyticsManager analyticsManager, ILocalAuthenticationManager localAuthenticationManager)
        {
            // Stays empty unless one of the three cases below matches, so LockedOut or None give
            // an alert with a title and no message.
            var message = string.Empty;
            var localAuthenticationType = localAuthenticationManager?.GetLocalAuthenticationType(true);

            if (localAuthenticationType != null)
            {
                // Each supported type maps to its own fixed message string, with no format
                // arguments.
                switch (localAuthenticationType)
                {
                    case LocalAuthenticationType.AndroidBiometrics:
                        message = LocalizedStrings.BiometricsChanged_AlertMessageBiometrics;
                        break;

                    case LocalAuthenticationType.TouchID:
                        message = LocalizedStrings.BiometricsChanged_AlertMessageTouchID;
                        break;

                    case LocalAuthenticationType.Face:
                        message = LocalizedStrings.BiometricsChanged_AlertMessageFaceID;
                        break;
                }
            }

            // Only the message varies with the type, and the title is the same error title for
            // every case.
            return new AlertOptions
            {
                AlertType = AlertType.Native,
                Message = message,
                Title = LocalizedStrings.BiometricsError_AlertTitle,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    // Logs both an OK event and a modal-cancel event for the one tap.
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);

                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Uses the same title and description as the enrolment alert's fallback and never looks at
        /// the authentication type. The overload further down takes a manager and builds a
        /// type-specific message.
        /// </summary>
        public static AlertOptions GetBiometricsDisabledAlertOptions(IAnalyticsManager analyticsManager)
        {
            return new AlertOptions
            {
                AlertType = AlertType.Native,
                Message = LocalizedStrings.BiometricsDisabled_Description,
                Title = LocalizedStrings.BiometricsDisabled_Title,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    // Same OK plus modal-cancel pair as the changed alert, and both calls are
                    // skipped if the manager is null.
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// This alert has no callback, so tapping OK records no analytics. An unrecognised type
        /// passes empty strings into both format strings.
        /// </summary>
        public static AlertOptions GetDisableBiometricsOnApiClientAuthExceptionAlertOptions(ILocalAuthenticationManager localAuthenticationManager)
        {
            var title = string.Empty;
            var biometricsString = string.Empty;
            // LockedOut, None or a null manager all skip the switch and leave both strings empty.
            var localAuthenticationType = localAuthenticationManager?.GetLocalAuthenticationType(true);

            if (localAuthenticationType != null)
            {
                switch (localAuthenticationType)
                {
                    case LocalAuthenticationType.AndroidBiometrics:
                        title = LocalizedStrings.SignIn_BiometricsButton_Droid;
                        biometricsString = LocalizedStrings.Biometrics_Android_Biometrics;
                        break;

                    case LocalAuthenticationType.TouchID:
                        // Touch ID and Face share a title built from the OS-reported name but
                        // differ in the biometric name used in the message.
                        title = string.Format(LocalizedStrings.SignIn_BiometricsButton, localAuthenticationManager?.GetLocalAuthenticationTypeForOS());
                        biometricsString = LocalizedStrings.Biometrics_iOS_TouchId;
                        break;

                    case LocalAuthenticationType.Face:
                        title = string.Format(LocalizedStrings.SignIn_BiometricsButton, localAuthenticationManager?.GetLocalAuthenticationTypeForOS());
                        biometricsString = LocalizedStrings.Biometrics_iOS_FaceId;
                        break;
                }
            }

            // The title format wraps the sign-in button label, and the message format wraps the
            // biometric name.
            var alertTitle = string.Format(LocalizedStrings.BiometricsDisabledTitleFormat, title);
            // Example: for TouchID the title is formatted twice, first SignIn_BiometricsButton
            // with the OS name, then that result inside BiometricsDisabledTitleFormat, while the
            // message receives Biometrics_iOS_TouchId.
            var alertMessage = string.Format(LocalizedStrings.BiometricsDisabledMessageFormat, biometricsString);

            return new AlertOptions
            {
                AlertType = AlertType.Native,
                Title = alertTitle,
                Message = alertMessage,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null
            };
        }

        /// <summary>
        /// Android-specific lockout alert with fixed text, and its message is the same
        /// max-failed-attempts string the enrolment alert shows for LockedOut.
        /// </summary>
        public static AlertOptions GetDroidLockOutAlertOptions(IAnalyticsManager analyticsManager)
        {
            return new AlertOptions
            {
                AlertType = AlertType.Native,
                Message = LocalizedStrings.Biometrics_For_ZalvaTo_MaxFailedAttemptsMessage,
                Title = LocalizedStrings.Biometrics_Android_Biometrics_SignIn_Title,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    // Track OK button tap
                    analyticsManager.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                    // The callback only records the OK tap and changes no authentication state.
                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Unlike the other builders, the manager is dereferenced directly, so it must not be null.
        /// The dismiss action runs before the analytics events.
        /// </summary>
        public static AlertOptions GetBiometricsDisabledAlertOptions(ILocalAuthenticationManager localAuthenticationManager, IAnalyticsManager analyticsManager, Action dimissAction)
        {
            // The message is fixed when the alert is built, so a type change before OK is tapped
            // does not alter it, unlike the enrolment alert's re-read in its callback.
            return new AlertOptions
            {
                AlertType = AlertType.Native,
                Message = GetBiometricsErrorMsg(localAuthenticationManager.GetLocalAuthenticationType(true)),
                Title = LocalizedStrings.BiometricsDisabled_Title,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    // A null dismiss action is skipped, and the analytics calls still run
                    // afterwards.
                    dimissAction?.Invoke();
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);

                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Returns an empty string for any type other than Android biometrics, Touch ID or Face.
        /// </summary>
        private static string GetBiometricsErrorMsg(LocalAuthenticationType localAuthenticationType)
        {
            var errorMsg = string.Empty;

            // Each case formats the same description with a different biometric name. For example,
            // Face yields BiometricsDisabledWhenEnrolling_Description with Biometrics_iOS_FaceId
            // inserted.
            switch(localAuthenticationType)
            {
                case LocalAuthenticationType.AndroidBiometrics:
                    errorMsg = string.Format(LocalizedStrings.BiometricsDisabledWhenEnrolling_Description, LocalizedStrings.Biometrics_Android_Biometrics);
                    break;
                case LocalAuthenticationType.TouchID:
                    errorMsg = string.Format(LocalizedStrings.BiometricsDisabledWhenEnrolling_Description, LocalizedStrings.Biometrics_iOS_TouchId);
                    break;
                case LocalAuthenticationType.Face:
                    errorMsg = string.Format(LocalizedStrings.BiometricsDisabledWhenEnrolling_Description, LocalizedStrings.Biometrics_iOS_FaceId);
                    break;
            }

            // For an unmatched type the caller sets this empty string as the alert message.
            return errorMsg;
        }
    }
}
