/*
 * Drives the screen that offers to turn on in-app biometric login. The constructor picks the
 * title, message, instruction and button texts from the authentication type reported by the
 * injected local authentication manager. NewInstance then sets logo and don't-ask-again visibility
 * from whether the screen was opened from settings. The four commands lead to TurnOnBiometrics,
 * CancelEnrollment, DismissView and DontAskAgain, and each closing path writes its preference to
 * the manager before calling both OnDismiss and the options' OnDismiss. A successful enrolment
 * rewrites the visible texts in place and switches the analytics page id, so the same screen
 * reports a second page view.
 */
using System;
using System.Reactive;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ReactiveUI;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.Extensions;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
	public class EnrollInBiometricsViewModel : ScreenViewModel
	{
		private readonly ILocalAuthenticationManager _localAuthenticationManager;
		private readonly LocalAuthenticationType _localAuthenticationType;
		/// <summary>
		/// Starts as the biometrics page-view id and is switched to the you're-all-set id after a
		/// successful enrolment. InitializedAnalyticsId reads it, so the page-view event name, key
		/// and value all follow this field.
		/// </summary>
		private string _localInitializedAnalyticsId;
		/// <summary>
		/// Set only by the options overload of NewInstance. The bool overload leaves it null, and
		/// the null-conditional dismiss calls allow for that.
		/// </summary>
		public EnrollInBiometricsOptions options;

		protected override string InitializedAnalyticsId => _localInitializedAnalyticsId;
		/// <summary>
		/// True makes TrackScreenInitialization send the rendered event straight away, since
		/// nothing is fetched.
		/// </summary>
		protected override bool HasOnlyPreloadedData => true;

		public static EnrollInBiometricsViewModel NewInstance(EnrollInBiometricsOptions options)
		{
			// Resolving from the container runs the constructor first, so all texts are already
			// set before the visibility flags below are applied.
			var vm = DependencyContainer.Get<EnrollInBiometricsViewModel>();
			vm.options = options;
			// Opening from settings hides both the don't-ask-again button and the logo; otherwise
			// both are shown. DontAskAgainVisibility later also decides whether a cancel counts
			// toward the auto-prompt cancel count.
			vm.DontAskAgainVisibility = !options.IsEnabledInSettings;
			vm.LogoVisibility = !options.IsEnabledInSettings;
			return vm;
		}

		public static EnrollInBiometricsViewModel NewInstance(bool isEnabledFromSettings)
		{
			var vm = DependencyContainer.Get<EnrollInBiometricsViewModel>();
			vm.DontAskAgainVisibility = !isEnabledFromSettings;
			vm.LogoVisibility = !isEnabledFromSettings;
			return vm;
		}

		public EnrollInBiometricsViewModel(ILocalAuthenticationManager localAuthenticationManager)
		{
			_localAuthenticationManager = localAuthenticationManager;
			_localAuthenticationType = localAuthenticationManager.GetLocalAuthenticationType(true);
			_localInitializedAnalyticsId = AnalyticsConstants.EventNames.Biometrics.PageView;

			LogoImageString = "albeto_logo";
			// Texts are computed once here from the authentication type. Only TurnOnBiometrics
			// rewrites the hero image, title, message and instruction afterwards.
			Title = DetermineTitleStringText();
			HeroImageString = localAuthenticationManager.GetBiometricImageName();
			Message = DetermineMessageStringText();
			Instruction = DetermineInstructionStringText();
			ScreenTitle = _localAuthenticationManager.GetLocalAuthenticationTypeForOS();
			// The OS-specific authentication name is inserted into the localized call-to-action
			// format string.
			TurnOnBiometricsButtonCallToAction = string.Format(LocalizedStrings.BiometricEnrollment_TurnOnCTA, _localAuthenticationManager.GetLocalAuthenticationTypeForOS());
			CancelModalButtonCallToAction = LocalizedStrings.BiometricEnrollment_CancelCTA;
			ContinueModalButtonCallToAction = LocalizedStrings.BiometricEnrollment_ContinueCTA;
			DontAskAgainButtonCallToActionText = LocalizedStrings.BiometricEnrollment_DontAskAgain;
		}
		public string TurnOnBiometricsButtonCallToAction { get; set; }
		public string CancelModalButtonCallToAction { get; set; }
		public string ContinueModalButtonCallToAction { get; set; }
		public string DontAskAgainButtonCallToActionText { get; set; }

		/// <summary>
		/// Each read of these properties builds a new command around the same private method.
		/// </summary>
		public ReactiveCommand<Unit, Unit> CancelBiometricsEnrollmentCommand => ReactiveCommand.Create(CancelEnrollment);

		public ReactiveCommand<Unit, Unit> TurnOnBiometricsCommand => ReactiveCommand.Create(TurnOnBiometrics);

		public ReactiveCommand<Unit, Unit> DismissViewCommand => ReactiveCommand.Create(DismissView);

		public ReactiveCommand<Unit, Unit> DontAskAgainCommand => ReactiveCommand.Create(DontAskAgain);

		/// <summary>
		/// Raised by every closing path together with options.OnDismiss, so a caller may listen
		/// through either.
		/// </summary>
		public Action OnDismiss { get; set; }
		/// <summary>
		/// Raised only from the open-settings button of the alert shown when enrolment reports no
		/// fingerprints on the device.
		/// </summary>
		public Action OnBiometricsFaceEnrolledNoFingerprints { get; set; }
		public Action OnBiometricsEnrolled { get; set; }

		private string _logoImageString;
		public string LogoImageString
		{
			get => _logoImageString;
			set
			{
				SetProperty(ref _logoImageString, value);
				NotifyPropertyChanged(nameof(EnrollInBiometricsViewModel));
			}
		}

		private string _heroImageString;

		public string HeroImageString
		{
			get => _heroImageString;
			set
			{
				SetProperty(ref _heroImageString, value);
				NotifyPropertyChanged(nameof(EnrollInBiometricsViewModel));
			}
		}

		private string _title;

		public string Title
		{
			get => _title;
			set
			{
				SetProperty(ref _title, value);
				NotifyPropertyChanged(nameof(EnrollInBiometricsViewModel));
			}
		}

		private string _message;

		public string Message
		{
			get => _message;
			set
			{
				SetProperty(ref _message, value);
				NotifyPropertyChanged(nameof(EnrollInBiometricsViewModel));
			}
		}

		private string _instruction;

		public string Instruction
		{
			get => _instruction;
			set
			{
				SetProperty(ref _instruction, value);
				NotifyPropertyChanged(nameof(EnrollInBiometricsViewModel));
			}
		}

		/// <summary>
		/// Backed by the manager rather than a field. The setter forwards the value, and if the
		/// manager throws, the change notification is skipped.
		/// </summary>
		public bool EnrolledInBiometrics
		{
			get => _localAuthenticationManager.EnrolledInBiometricsInApp;
			set
			{
				_localAuthenticationManager.EnrolledInBiometricsInApp = value;
				NotifyPropertyChanged(nameof(EnrolledInBiometrics));
			}
		}

		private bool _dontAskAgainVisibility;

		public bool DontAskAgainVisibility
		{
			get => _dontAskAgainVisibility;
			set => SetProperty(ref _dontAskAgainVisibility, value);
		}

		private bool _logoVisibility;

		public bool LogoVisibility
		{
			get => _logoVisibility;
			set => SetProperty(ref _logoVisibility, value);
		}

		/// <summary>
		/// Queried from the manager on every read, with false passed to the policy check.
		/// </summary>
		public bool EnrolledInBiometricsOnDevice
		{
			get => _localAuthenticationManager.HasBiometricAuthenticationPolicyEnabled(false);
		}

		private void TurnOnBiometrics()
		{
			var biometricsStateType = _localAuthenticationManager.GetBiometricStateType();
			// If biometrics are turned off in the system or were never set up by the user, the
			// method stops here with the disabled alert. No click is tracked and nothing is
			// enrolled.
			if (biometricsStateType == BiometricStateType.BIOMETRICS_DISABLED_IN_SYSTEM || biometricsStateType == BiometricStateType.BIOMETRICS_NOT_ENROLLED_BY_USER)
            {
				BiometricsDisabledAlert();
				return;
			}

			var values = new Dictionary<string, object>
			{
				{ AnalyticsConstants.Variables.Biometrics.CurrPageElemStdName, DetermineValuesForUseBiometricsButton() }
			};
			// The button event carries the touch or face variant from
			// DetermineValuesForUseBiometricsButton.
			AnalyticsManager.Track(AnalyticsConstants.EventNames.Biometrics.UseBiometricsButtonAction, values);

			try
			{
				// The button is hidden before the enrolment write, so it stays hidden even when
				// the write throws and the method returns.
				DontAskAgainVisibility = false;
				// Enrolment goes through the property setter into the manager, which may throw
				// LocalException.
				EnrolledInBiometrics = true;
			}
			catch (LocalException ex)
			{
				// Only the no-fingerprints case shows an alert; any other LocalException type
				// returns with the texts unchanged.
				if (ex.LocalExceptionType == LocalExceptionType.BiometricsNoFingerprintsEnrolled)
				{
					AnalyticsManager.Track(AnalyticsConstants.EventNames.Biometrics.AddBiometricsToDeviceModalView);
					AlertHandler?.ShowAlert(new AlertOptions
					{
						AlertType = AlertType.Native,
						Title = LocalizedStrings.Biometrics_AddBiometricstoYourDevice_Title,
						Message = LocalizedStrings.Biometrics_AddBiometricstoYourDevice_Message,
						PrimaryButtonCallToActionText = LocalizedStrings.OpenFingerprintEnrollmentSettingsText,
						SecondaryButtonCallToActionText = LocalizedStrings.Not_Now,
						OnPrimaryButtonCallToAction = OnOpenDeviceSettings,
						OnSecondaryButtonCallToAction = OnDismissEnrollInBiometrics
					});
				}
				// Returning here skips the auto-prompt flag, the confirmation texts,
				// OnBiometricsEnrolled and the second page view.
				return;
			}

			// Set only once enrolment has gone through without an exception.
			_localAuthenticationManager.ShouldAutoPromptBiometricsLogin = true;

			HeroImageString = "ki_checkmark_circle_f";
			Title = LocalizedStrings.BiometricEnrollment_TitleEnrolled;
			Message = DetermineConfirmationMessageStringText();
			Instruction = LocalizedStrings.BiometricEnrollment_Instruction;
			OnBiometricsEnrolled?.Invoke();

			// The id must change before TrackScreenInitialization, because the event name, key and
			// value are all derived from it. For example, the new id makes DetermineKeyForPageView
			// return PageViewAdditionalInfo and DetermineValuesForPageView return BiometricsOn.
			_localInitializedAnalyticsId = AnalyticsConstants.EventNames.Biometrics.YoureAllSetPageView;
			TrackScreenInitialization();
		}

		private void BiometricsDisabledAlert()
		{
			// The disabled-alert options come from a shared util, with DismissView passed as the
			// callback.
			AlertHandler?.ShowAlert(BiometricsAlertOptionsUtil.GetBiometricsDisabledAlertOptions(_localAuthenticationManager, AnalyticsManager, DismissView));
		}

		private void DismissView()
		{
			AnalyticsManager.Track(AnalyticsConstants.EventNames.CommonActions.ContinueButtonAction_Deprecated);
			// Dismissing turns off future enrolment prompts but, unlike CancelEnrollment, leaves
			// stored credentials and biometric state alone.
			_localAuthenticationManager.ShouldPromptToEnrollInBiometrics = false;
			OnDismiss?.Invoke();
			options?.OnDismiss?.Invoke();
		}

		private void CancelEnrollment()
		{
			AnalyticsManager.Track(AnalyticsConstants.EventNames.Navigation.Back_Deprecated);
			// Cancelling clears the stored username and password as well as the prompt flag.
			_localAuthenticationManager.Username = null;
			_localAuthenticationManager.Password = null;
			_localAuthenticationManager.ShouldPromptToEnrollInBiometrics = false;
			// Old biometric state is cleared only if the app already records an enrolment.
			if (_localAuthenticationManager.EnrolledInBiometricsInApp)
			{
				_localAuthenticationManager.ClearOldBiometricsState();
			}
			// The cancel count rises only while the don't-ask-again button is shown. That means
			// the screen was not opened from settings and TurnOnBiometrics has not hidden the
			// button.
			if (DontAskAgainVisibility)
			{
				_localAuthenticationManager.AutoPromptBiometricCancelledCount++;
			}
			OnDismiss?.Invoke();
			options?.OnDismiss?.Invoke();
		}
		private void DontAskAgain()
		{
			AnalyticsManager.Track(AnalyticsConstants.EventNames.Biometrics.BiometricsDontAskButtonAction);
			// Sets only the opt-out flag; credentials and biometric state are left as they are.
			_localAuthenticationManager.DontAskAgain = true;
			OnDismiss?.Invoke();
			options?.OnDismiss?.Invoke();
		}

		public override void TrackScreenInitialization()
		{
			// Initialization sends NoRender together with the page key and value. Because
			// HasOnlyPreloadedData is true, the rendered event follows at once.
			var values = new Dictionary<string, object>
			{
				{ AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender },
				{ DetermineKeyForPageView(), DetermineValuesForPageView() }
			};
			AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, values);
			if (HasOnlyPreloadedData)
			{
				TrackScreenRendered();
			}
		}

		public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
		{
			var renderingStatus = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;
			// A caller's dictionary is filled in place. It must not already hold the
			// rendering-status key or the page key, since Dictionary.Add throws on a duplicate
			// key.
			values = values ?? new Dictionary<string, object>();
			values.Add(AnalyticsConstants.Variables.RenderingStatus, renderingStatus);
			values.Add(DetermineKeyForPageView(), DetermineValuesForPageView());
			AnalyticsManager?.Track(InitializedAnalyticsId, values);
		}

		private string DetermineKeyForPageView()
		{
			// Before enrolment the key is CurrPageName; once TurnOnBiometrics has switched the id,
			// it is PageViewAdditionalInfo.
			if (InitializedAnalyticsId == AnalyticsConstants.EventNames.Biometrics.YoureAllSetPageView)
			{
				return AnalyticsConstants.Variables.Biometrics.PageViewAdditionalInfo;
			}
			return AnalyticsConstants.Variables.Biometrics.CurrPageName;
		}

		private string DetermineValuesForPageView()
		{
			if (InitializedAnalyticsId == AnalyticsConstants.EventNames.Biometrics.YoureAllSetPageView)
			{
				return AnalyticsConstants.Values.Biometrics.BiometricsOn;
			}
			// AndroidBiometrics and TouchID share the touch value and Face has its own. Any other
			// type, or a null manager, yields an empty string.
			switch (_localAuthenticationManager?.GetLocalAuthenticationType(true))
			{
				case LocalAuthenticationType.AndroidBiometrics:
				case LocalAuthenticationType.TouchID:
					return AnalyticsConstants.Values.Biometrics.SetupTouchBiometric;
				case LocalAuthenticationType.Face:
					return AnalyticsConstants.Values.Biometrics.SetupFaceBiometric;
				default:
					return string.Empty;
			}
		}

		private string DetermineValuesForUseBiometricsButton()
		{
			// Same mapping as the page view, but with the use-biometrics values sent on the
			// turn-on click.
			switch (_localAuthenticationManager?.GetLocalAuthenticationType(true))
			{
				case LocalAuthenticationType.AndroidBiometrics:
				case LocalAuthenticationType.TouchID:
					return AnalyticsConstants.Values.Biometrics.UseTouchBiometric;
				case LocalAuthenticationType.Face:
					return AnalyticsConstants.Values.Biometrics.UseFaceBiometric;
				default:
					return string.Empty;
			}
		}

		private string DetermineTitleStringText()
		{
			// Android gets a fixed title; every other type formats the OS authentication name into
			// the generic title.
			if (_localAuthenticationManager.GetLocalAuthenticationType(true) == LocalAuthenticationType.AndroidBiometrics)
				return LocalizedStrings.BiometricEnrollment_TitleEnroll_Droid;
			else
				return string.Format(LocalizedStrings.BiometricEnrollment_TitleEnroll, _localAuthenticationManager.GetLocalAuthenticationTypeForOS());
		}

		private string DetermineMessageStringText()
		{
			// Any type other than Android, Face or TouchID gets an empty message.
			switch (_localAuthenticationManager.GetLocalAuthenticationType(true))
			{
				case LocalAuthenticationType.AndroidBiometrics:
					return LocalizedStrings.BiometricEnrollment_MessageEnroll_Droid;
				case LocalAuthenticationType.Face:
				case LocalAuthenticationType.TouchID:
					return string.Format(LocalizedStrings.BiometricEnrollment_MessageEnroll, _localAuthenticationManager.GetLocalAuthenticationTypeForOS());
				default:
					return string.Empty;
			}
		}

		private string DetermineConfirmationMessageStringText()
		{
			// Used after a successful enrolment; follows the same type mapping as
			// DetermineMessageStringText, with the enrolled strings.
			switch (_localAuthenticationManager.GetLocalAuthenticationType(true))
			{
				case LocalAuthenticationType.AndroidBiometrics:
					return LocalizedStrings.BiometricEnrollment_MessageEnrolled_Droid;
				case LocalAuthenticationType.Face:
				case LocalAuthenticationType.TouchID:
					return string.Format(LocalizedStrings.BiometricEnrollment_MessageEnrolled, _localAuthenticationManager.GetLocalAuthenticationTypeForOS());
				default:
					return string.Empty;
			}
		}
		private string DetermineInstructionStringText()
		{
			// Face falls to the default and gets no instruction; only Android and TouchID show a
			// warning.
			switch (_localAuthenticationManager.GetLocalAuthenticationType(true))
			{
				case LocalAuthenticationType.AndroidBiometrics:
					return LocalizedStrings.BiometricEnrollment_Warning_Droid;
				case LocalAuthenticationType.TouchID:
					return LocalizedStrings.BiometricEnrollment_Warning;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Bound to the Not Now button of the no-fingerprints alert, whose callbacks return Task,
		/// so a completed task is returned. CancelEnrollment then also tracks its own back event
		/// and clears the credentials.
		/// </summary>
		private Task OnDismissEnrollInBiometrics()
		{
			AnalyticsManager.Track(AnalyticsConstants.EventNames.Biometrics.NotNowButtonAction);
			AnalyticsManager.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
			CancelEnrollment();
			return Task.CompletedTask;
		}

		/// <summary>
		/// Bound to the open-settings button. It tracks the modal as cancelled and hands control to
		/// OnBiometricsFaceEnrolledNoFingerprints without closing the screen.
		/// </summary>
		private Task OnOpenDeviceSettings()
		{
			AnalyticsManager.Track(AnalyticsConstants.EventNames.Biometrics.OpenSettingsButtonAction);
			AnalyticsManager.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
			OnBiometricsFaceEnrolledNoFingerprints?.Invoke();
			return Task.CompletedTask;
		}
	}
}
