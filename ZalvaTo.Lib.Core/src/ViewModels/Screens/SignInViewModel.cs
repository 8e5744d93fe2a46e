/*
 * Drives the sign-in screen by exposing localized labels, two text field view models and
 * ReactiveUI commands for the view to bind to. A manual attempt runs through SignIn, which calls
 * the account service, tracks the outcome and may store the typed credentials. A failed attempt is
 * mapped to an alert, analytics and possibly cleared fields or dropped biometric enrollment.
 * Biometric sign-in starts in SignInWithBiometrics, which checks the system biometric state and,
 * when everything is valid, invokes OnSignInWithBiometrics. The view reports back through
 * DeviceOwnerAuthenticationSuccess, which restores stored credentials into the fields and reuses
 * SignIn. Start clears the session cache, then restores saved credentials, auto-prompts biometrics
 * or flags a deferred disabled-biometrics alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using AnalyticsConstants = ZalvaTo.Lib.Core.Resources.AnalyticsConstants;
using IDMRedirectConstants = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsValues.IDMRedirect;
using AnalyticsEvents = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsEvents;
using AnalyticsVariables = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsVariables;
using ZalvaTo.Lib.Core.Utils;
namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
  public class SignInViewModel : ScreenViewModel
  {
    /// <summary>
    /// Logging tag passed to every Logger.Error call in this class.
    /// </summary>
    private readonly string TAG = typeof(SignInViewModel).Name;
    /// <summary>
    /// Status types that, for a user enrolled in app biometrics, make a failed sign-in delete
    /// stored credentials and drop enrollment. The same array guards DetermineAndDisableBiometrics.
    /// </summary>
    private readonly AuthenticationStatusTypes[] _invalidStatusTypeFlagsForBiometrics = new AuthenticationStatusTypes[]
    {
      AuthenticationStatusTypes.BlacklistedCreds,
      AuthenticationStatusTypes.InvalidCredentials
    };
    /// <summary>
    /// Written only by CheckIfSignInIsUnderMaintenance. While true, RestoreSavedCredentials neither
    /// fills the fields nor signs in.
    /// </summary>
    private bool _isMaintenancePageDisplayed = false;
    protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.SignIn.PageView;
    /// <summary>
    /// Because this is true, TrackScreenInitialization reports a completed render right after the
    /// initialization event.
    /// </summary>
    protected override bool HasOnlyPreloadedData => true;
    /// <summary>
    /// Resolved from the container when the instance is built rather than passed to the
    /// constructor. Used only after a successful sign-in.
    /// </summary>
    private readonly IAppFeedbackManager _appFeedbackManager = DependencyContainer.Get<IAppFeedbackManager>();

    public string SignInButtonText { get; set; }
    public string RememberMeLabelText { get; set; }
    public string ForgotButtonText { get; set; }
    public string CreateUsernameText { get; set; }
    public string SignInLabelText { get; set; }
    public string RememberMeAccessibilityLabel { get; set; }
    public string SignInImageAccessibilityLabel { get; set; }
    public string BackgroundImageName { get; set; }
    public string BiometricButtonText { get; set; }
    public string SignInImageName { get; set; }
    public string BiometricButtonImageName { get; set; }
    public string NativeMessageDescriptionText { get; set; }

    public ReactiveCommand<Unit, Unit> SignInCommand { get; set; }
    /// <summary>
    /// ReactiveCommand.Create over a Task-returning method yields the Task as the command's output.
    /// The command itself does not wait for the biometric flow to finish.
    /// </summary>
    public ReactiveCommand<Unit, Task> SignInWithBiometricsCommand { get; set; }
    public ReactiveCommand<Unit, Unit> CreateUsernameCommand { get; set; }
    public ReactiveCommand<Unit, Unit> ForgotUsernamePasswordCommand { get; set; }
    public ReactiveCommand<Unit, Unit> CaptchaRequired { get; set; }
    public ReactiveCommand<Unit, Unit> NoMobileServiceLearnAboutSma { get; set; }
    public ReactiveCommand<Unit, Unit> NoMobileServiceDownloadMsa { get; set; }
    /// <summary>
    /// Set by the view. SignInWithBiometrics invokes it only when the device policy, app
    /// enrollment, stored credentials and a valid system state all hold.
    /// </summary>
    public Action OnSignInWithBiometrics { get; set; }
    /// <summary>
    /// Passed as OnDismissed to several alerts. The captcha alert's cancel button also invokes it
    /// directly.
    /// </summary>
    public Action OnAlertDismissed { get; set; }
    /// <summary>
    /// Raised by ClearTextFieldsOnLoginError once both fields have been emptied.
    /// </summary>
    public Action OnSignInError { get; set; }

    private readonly IAccountService _accountService;
    private readonly ILocalCredentialsManager _localCredentialsManager;
    public readonly ILocalAuthenticationManager LocalAuthenticationManager;
    private readonly IConfigurationManager _configurationManager;
    private readonly IKeyboardService _keyboardService;
    /// <summary>
    /// Emits true only while both field texts are non-blank. It is the canExecute source for
    /// SignInCommand.
    /// </summary>
    private readonly IObservable<bool> _canExecute;

    public readonly ValidatableTextFieldViewModel UsernameTextFieldViewModel;

    public readonly ValidatableTextFieldViewModel PasswordTextFieldViewModel;

    private bool _biometricsEnabledOnDevice;
    /// <summary>
    /// Starts from the device policy check made in the constructor. Only BiometricsDisabledAlert
    /// sets it afterwards.
    /// </summary>
    public bool BiometricsEnabledOnDevice
    {
      get => _biometricsEnabledOnDevice;
      set
      {
        SetProperty(ref _biometricsEnabledOnDevice, value);
        NotifyPropertyChanged(nameof(BiometricsEnabledOnDevice));
      }
    }
    private bool _biometricsEnrolledInApp;
    /// <summary>
    /// A snapshot of the manager's enrollment flag taken at construction. Later writes to
    /// LocalAuthenticationManager.EnrolledInBiometricsInApp in this class do not update it; only
    /// BiometricsDisabledAlert changes it.
    /// </summary>
    public bool BiometricsEnrolledInApp
    {
      get => _biometricsEnrolledInApp;
      set
      {
        SetProperty(ref _biometricsEnrolledInApp, value);
        NotifyPropertyChanged(nameof(BiometricsEnrolledInApp));
      }
    }
    private bool _saveCredentials;
    public bool SaveCredentials
    {
      // Reads true only when both the local field and the manager's stored opt-in are true. For
      // example, field true with opt-in false reads false, so SignIn's save flag follows the
      // persisted choice.
      get => _saveCredentials && _localCredentialsManager.UserOptedForSaveUsernameAndPassword;
      set
      {
        SetProperty(ref _saveCredentials, value);
        NotifyPropertyChanged(nameof(SaveCredentials));
        // Turning Remember me off removes any stored username and password before the opt-out is
        // written to the manager.
        if (!value)
        {
          _localCredentialsManager.DeleteCredentials();
        }

        _localCredentialsManager.UserOptedForSaveUsernameAndPassword = value;
        // The tracked state is read back through the getter after both the field and the manager
        // flag were written.
        var values = new Dictionary<string, object>
        {
          { AnalyticsConstants.Variables.SignIn.SaveCredentialsState, SaveCredentials },
        };

        AnalyticsManager.Track(AnalyticsConstants.EventNames.SignIn.SaveCredentialsState, values);
      }
    }

    public SignInViewModel(
      IAccountService accountService,
      ILocalCredentialsManager localCredentialsManager,
      ILocalAuthenticationManager localAuthenticationManager,
      IConfigurationManager configurationManager,
      IKeyboardService keyboardService)
    {
      _accountService = accountService;
      _localCredentialsManager = localCredentialsManager;
      LocalAuthenticationManager = localAuthenticationManager;
      _configurationManager = configurationManager;
      _keyboardService = keyboardService;

      SignInButtonText = LocalizedStrings.SignIn_SignInButton;
      RememberMeLabelText = LocalizedStrings.SignIn_RememberMeLabel;
      ForgotButtonText = LocalizedStrings.SignIn_ForgotButton;
      CreateUsernameText = LocalizedStrings.SignIn_CreateUsername;
      SignInLabelText = LocalizedStrings.SignIn_SignInCallToAction;
      RememberMeAccessibilityLabel = LocalizedStrings.SignIn_RememberMeLabel;
      SignInImageAccessibilityLabel = LocalizedStrings.AppName;
      BackgroundImageName = "sign_in_background";
      // Button text and image both depend on the local authentication type reported by the
      // manager.
      BiometricButtonText = DetermineBiometricsButtonText();
      SignInImageName = "albeto_logo";
      BiometricButtonImageName = LocalAuthenticationManager.GetBiometricImageName();
      BiometricsEnabledOnDevice = LocalAuthenticationManager.HasBiometricAuthenticationPolicyEnabled(true);
      BiometricsEnrolledInApp = LocalAuthenticationManager.EnrolledInBiometricsInApp;
      NativeMessageDescriptionText = DetermineNativeMessageDescriptionText();
      // Only SignInCommand has a canExecute observable; these commands are always enabled.
      SignInWithBiometricsCommand = ReactiveCommand.Create(SignInWithBiometrics);
      CreateUsernameCommand = ReactiveCommand.Create(OnCreateUsername);
      ForgotUsernamePasswordCommand = ReactiveCommand.Create(OnForgotPassword);
      CaptchaRequired = ReactiveCommand.Create(OnCaptchaRequired);
      NoMobileServiceLearnAboutSma = ReactiveCommand.Create(OnNoMobileServiceSupport);
      NoMobileServiceDownloadMsa = ReactiveCommand.Create(GoToMyAlbetoAppStore);

      // Neither field validates its input. The only input rule is the non-blank check in
      // _canExecute.
      UsernameTextFieldViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
      {
        Placeholder = LocalizedStrings.SignIn_Username,
        TextFieldValidationType = TextInputValidationType.None,
      });

      PasswordTextFieldViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
      {
        Placeholder = LocalizedStrings.SignIn_Password,
        IsSecure = true,
        TextFieldValidationType = TextInputValidationType.None,
      });

      // Remember me starts on only when credentials already exist in secure storage and the device
      // biometric policy is off. With that policy on, the box starts off even if credentials are
      // stored.
      _saveCredentials = _localCredentialsManager.DoCredentialsExistInSecureStorage().Result
        && !BiometricsEnabledOnDevice;

      // WhenAny hands over change objects, so .Value reads the current text. Whitespace-only input
      // counts as empty.
      _canExecute = this.WhenAny(vm => vm.UsernameTextFieldViewModel.TextValue, vm => vm.PasswordTextFieldViewModel.TextValue,
        (Username, Password) => !string.IsNullOrWhiteSpace(Username.Value) && !string.IsNullOrWhiteSpace(Password.Value));
      // The command produced by CreateFromTask reports CanExecute false while SignIn is running as
      // well as while _canExecute is false. This blocks a second tap during a request.
      SignInCommand = ReactiveCommand.CreateFromTask(SignIn, _canExecute);
    }

    public override Task Start()
    {
      // Drops any session data cached by the account service before the screen decides how to sign
      // in.
      _accountService.ClearSessionCache();
      CheckForSavedCredentialsAndBiometrics();
      return base.Start();
    }

    public override void TrackScreenInitialization()
    {
      // The initialization event carries a NoRender status plus the current local authentication
      // type.
      var values = new Dictionary<string, object>
      {
        { AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender },
        { AnalyticsConstants.Variables.SignIn.PageViewAdditionalInfo,
          LocalAuthenticationManager.GetLocalAuthenticationType().ToString() },
      };
      AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, values);
      // Always true for this screen, so a Complete render event follows immediately.
      if (HasOnlyPreloadedData)
      {
        TrackScreenRendered(hasError:false);
      }
    }
    /// <summary>
    /// Adds two keys to the caller's dictionary, or to a new one when null is passed. A dictionary
    /// already holding either key makes Dictionary.Add throw.
    /// </summary>
    public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
    {
      var renderStatus = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;
      values = values ?? new Dictionary<string, object>();
      values.Add(AnalyticsConstants.Variables.RenderingStatus, renderStatus);
      values.Add(AnalyticsConstants.Variables.SignIn.PageViewAdditionalInfo,
        LocalAuthenticationManager.GetLocalAuthenticationType().ToString());
      AnalyticsManager?.Track(InitializedAnalyticsId, values);
    }

    public async Task SignIn()
    {
      try
      {
        // Whatever path is taken, the finally block hides the keyboard and dismisses this HUD.
        ProgressHUDHandler?.ShowProgressHUD();
        var values = new Dictionary<string, object>
        {
          { AnalyticsConstants.Variables.SignIn.SelectedOptions, SaveCredentials ? AnalyticsConstants.Values.SignIn.RememberMeActive : AnalyticsConstants.Values.SignIn.RememberMeInactive },
        };
        AnalyticsManager.Track(AnalyticsConstants.EventNames.SignIn.LoginAction, values);
        // _isBiometricLogin is set only by DeviceOwnerAuthenticationSuccess and is not reset in
        // this class. Once set, every later attempt on this instance is tracked as biometric.
        TrackLogin(AnalyticsConstants.EventNames.SignIn.LoginStart, null, _isBiometricLogin);
        // Trimming runs only when both texts are non-null.
        if(UsernameTextFieldViewModel.TextValue != null && PasswordTextFieldViewModel.TextValue !=null)
        {
          UsernameTextFieldViewModel.TrimText();
          PasswordTextFieldViewModel.TrimText();
        }

        // Asks for an enrollment prompt before the network call when the device policy is on, the
        // user is not enrolled and has not chosen DontAskAgain. The flag stays set even if the
        // sign-in then fails.
        if (LocalAuthenticationManager.HasBiometricAuthenticationPolicyEnabled(true)
          && !LocalAuthenticationManager.EnrolledInBiometricsInApp
          && !LocalAuthenticationManager.DontAskAgain)
        {
          LocalAuthenticationManager.ShouldPromptToEnrollInBiometrics = true;
        }

        // Saving is requested with the SaveCredentials getter. Any failure jumps to the catch
        // blocks below, skipping success tracking and credential storage.
        var accountId = await _accountService.SignIn(UsernameTextFieldViewModel.TextValue, PasswordTextFieldViewModel.TextValue, SaveCredentials);
        TrackLogin(AnalyticsConstants.EventNames.SignIn.LoginSuccess, accountId, _isBiometricLogin);

        // Refreshes the username match before the check, then awaits the check.
        await _localCredentialsManager?.UpdateCurrentAndStoredUsernameMatch(UsernameTextFieldViewModel.TextValue);
        // CheckUsernameToStoreCredentials may refuse storage so that one user's manual sign-in
        // does not replace another user's biometric credentials.
        if (await CheckUsernameToStoreCredentials())
        {
          await _localCredentialsManager?.SetCredentials(UsernameTextFieldViewModel.TextValue, PasswordTextFieldViewModel.TextValue);
        }
        // Runs again after a possible SetCredentials so the match flag reflects what is now
        // stored.
        await _localCredentialsManager?.UpdateCurrentAndStoredUsernameMatch(UsernameTextFieldViewModel.TextValue);
        // A successful sign-in clears the manager's biometrics-changed marker.
        LocalAuthenticationManager.BiometricsChangedInDevice = false;
        _appFeedbackManager.CheckForCsatCampaign();
      }
      catch (ApiClientAuthenticationException e)
      {
        // Authentication failures carry a status type that drives logging, analytics, the choice
        // of alert and whether the fields are cleared.
        Logger.Error(TAG, "SignIn() - ApiClientAuthenticationException Failed:", e.StatusType.ToString());
        TrackLoginError(e.StatusType, _isBiometricLogin);

        // Branch order matters. An enrolled user with blacklisted or invalid credentials gets the
        // biometrics-disable alert instead of the usual one. NoMobileService gets the dedicated
        // alert only when its feature flag is on; otherwise it falls through to
        // CreateAlertOptions, which has its own NoMobileService case.
        if (LocalAuthenticationManager.EnrolledInBiometricsInApp && _invalidStatusTypeFlagsForBiometrics.Contains(e.StatusType))
        {
          DetermineAndDisableBiometrics(e);
        }
        else if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.NoMobileService)
          && e.StatusType == AuthenticationStatusTypes.NoMobileService)
        {
          AlertHandler?.ShowAlert(CreateNoMobileServiceAlertOptions());
        }
        else
        {
          AlertHandler?.ShowAlert(CreateAlertOptions(e.StatusType));
        }

        // Clearing is decided apart from the alert branch. For example, InvalidCredentials clears
        // both fields, while IpLocked or AllLocked keep them.
        if (ShouldClearTextFields(e))
        {
          ClearTextFieldsOnLoginError();
        }
      }
      catch (LocalException e)
      {
        // An app-level exception only notifies the force-update handler. The handler gets true
        // only for AppOutdated, and no alert or login-failure event is sent here.
        AppVersionManager?.ForceAppUpdateHandler?.OnForceUpdateRequired(e.LocalExceptionType == LocalExceptionType.AppOutdated);
      }
      catch (Exception e)
      {
        // Any other exception is tracked with a null status, which becomes the unknown error code.
        // It then shows the generic Error alert and clears the fields.
        Logger.Error(TAG, "SignIn() Failed: ", e);
        TrackLoginError(null, _isBiometricLogin);
        AlertHandler?.ShowAlert(CreateAlertOptions(AuthenticationStatusTypes.Error));
        ClearTextFieldsOnLoginError();
      }
      finally
      {
        _keyboardService.Hide();
        ProgressHUDHandler?.DismissProgressHUD();
      }
    }

    public async Task SignInWithBiometrics()
    {
      var values = new Dictionary<string, object>
      {
        {AnalyticsConstants.Variables.Biometrics.CurrPageElemStdName, DetermineValuesForSignInBiometricsButton()},
      };
      AnalyticsManager.Track(AnalyticsConstants.EventNames.SignIn.SignInWithBiometricsAction, values);
      // The first two states both drop app enrollment and stored credentials before showing their
      // alert.
      var biometricState = LocalAuthenticationManager.GetBiometricStateType();
      switch (biometricState)
      {
        case BiometricStateType.BIOMETRICS_DISABLED_IN_SYSTEM:
          LocalAuthenticationManager.EnrolledInBiometricsInApp = false;
          _localCredentialsManager?.DeleteCredentials();
          BiometricsDisabledAlert();
          break;
        case BiometricStateType.BIOMETRICS_ALTERED_IN_SYSTEM:
          LocalAuthenticationManager.EnrolledInBiometricsInApp = false;
          _localCredentialsManager?.DeleteCredentials();
          // An altered biometric set also requests an enrollment prompt, so the user can enroll
          // again.
          LocalAuthenticationManager.ShouldPromptToEnrollInBiometrics = true;
          BiometricsChangedAlert();
          break;
        case BiometricStateType.BIOMETRICS_TEMPORARY_LOCKOUT_IN_SYSTEM:
          // Temporary lockout only shows the enrollment alert from CreateAlertOptions; no state
          // changes.
          AlertHandler?.ShowAlert(CreateAlertOptions(AuthenticationStatusTypes.RequestBiometricAuthenticationEnrollment));
          break;
        default:
          // In every remaining state the callback fires only if all four conditions hold.
          // Otherwise the tap does nothing visible.
          var existingCredentials = await _localCredentialsManager.DoCredentialsExistInSecureStorage();
          if (LocalAuthenticationManager.HasBiometricAuthenticationPolicyEnabled(false)
            && LocalAuthenticationManager.EnrolledInBiometricsInApp
            && existingCredentials
            && biometricState == BiometricStateType.BIOMETRICS_VALID_IN_SYSTEM)
          {
            OnSignInWithBiometrics?.Invoke();
          }
          break;
      }
    }

    public void CheckForSavedCredentialsAndBiometrics()
    {
      // The disabled-in-system check comes first. Setting SaveCredentials false also deletes
      // stored credentials and writes the opt-out. The alert itself is deferred to
      // OnDisplayBiometricsDisabledAlert.
      if (LocalAuthenticationManager.GetBiometricStateType() == BiometricStateType.BIOMETRICS_DISABLED_IN_SYSTEM)
      {
        LocalAuthenticationManager.EnrolledInBiometricsInApp = false;
        SaveCredentials = false;
        _displayBiometricsDisabledAlert = true;
      }
      else if (!LocalAuthenticationManager.HasBiometricAuthenticationPolicyEnabled(false)
        && SaveCredentials)
      {
        RestoreSavedCredentials();
      }
      else if (LocalAuthenticationManager.HasBiometricAuthenticationPolicyEnabled(false)
        && LocalAuthenticationManager.EnrolledInBiometricsInApp
        && LocalAuthenticationManager.ShouldAutoPromptBiometricsLogin)
      {
        SignInWithBiometrics();
      }
    }

    /// <summary>
    /// Marks later login analytics as biometric once the device owner authentication has succeeded.
    /// </summary>
    private bool _isBiometricLogin = false;
    public async Task DeviceOwnerAuthenticationSuccess()
    {
      _isBiometricLogin = true;
      // Restores stored credentials and signs in with them. While the maintenance page is shown,
      // nothing happens.
      await RestoreSavedCredentials(autoSignIn: true);
    }

    /// <summary>
    /// Set by CheckForSavedCredentialsAndBiometrics and consumed once by
    /// OnDisplayBiometricsDisabledAlert.
    /// </summary>
    private bool _displayBiometricsDisabledAlert;
    /// <summary>
    /// A failed device prompt is only tracked and logged; no alert is shown. The tracked value is
    /// empty for authentication types other than Face, TouchID and AndroidBiometrics.
    /// </summary>
    public void DeviceOwnerAuthenticationError(string error)
    {
      var values = new Dictionary<string, object>
      {
        { AnalyticsConstants.Variables.Biometrics.AppErrorMessage, DetermineValuesForSignInBiometricsFailAction() },
      };
      AnalyticsManager.Track(AnalyticsConstants.EventNames.SignIn.SignInBiometricsFailAction, values);
      Logger.Error(TAG, "DeviceOwnerAuthenticationError() Failed: ", error);
    }

    private async Task RestoreSavedCredentials(bool autoSignIn = false)
    {
      if (!_isMaintenancePageDisplayed)
      {
        // Writing TextValue updates the fields the view shows and feeds _canExecute, which enables
        // SignInCommand once both values are non-blank.
        UsernameTextFieldViewModel.TextValue = await _localCredentialsManager.GetUsername();
        PasswordTextFieldViewModel.TextValue = await _localCredentialsManager.GetPassword();

        if (autoSignIn)
        {
          await SignIn();
        }
      }
    }

    /// <summary>
    /// A wider list than _invalidStatusTypeFlagsForBiometrics. Statuses outside it, such as
    /// AllLocked, IpLocked or MobileUnAuthorized, keep the typed text.
    /// </summary>
    private bool ShouldClearTextFields(ApiClientAuthenticationException exception)
    {
      var exceptionFlagsForClearingText = new AuthenticationStatusTypes[]
      {
        AuthenticationStatusTypes.BlacklistedCreds,
        AuthenticationStatusTypes.InvalidCredentials,
        AuthenticationStatusTypes.Error,
        AuthenticationStatusTypes.CaptchaRequired,
        AuthenticationStatusTypes.NoMobileService,
        AuthenticationStatusTypes.MobileSystemError,
        AuthenticationStatusTypes.MobileInvalidAccountStatus,
      };

      return exceptionFlagsForClearingText.Contains(exception.StatusType);
    }

    private void OnForgotPassword()
    {
      // The tracked link joins the URL, the visit-id constant and the visit id directly. The
      // opened URL builds the same three parts through the localized format string.
      var values = new Dictionary<string, object>
      {
        { AnalyticsVariables.Common.AppRefLink, $"{_configurationManager?.ForgotUsernamePasswordUrl}{IDMRedirectConstants.visitId}{AnalyticsManager.VisitId}" },
      };

      AnalyticsManager.Track(AnalyticsConstants.EventNames.SignIn.ForgotCredsAction, values);
      var url = string.Format(LocalizedStrings.WebUrlWithVisitIdFormat
        , _configurationManager?.ForgotUsernamePasswordUrl, IDMRedirectConstants.visitId, AnalyticsManager.VisitId);
      WebHandler?.ShowNativeWebViewController(url);
    }

    /// <summary>
    /// Mirrors OnForgotPassword but uses the create-username URL and event.
    /// </summary>
    private void OnCreateUsername()
    {
      var values = new Dictionary<string, object>
      {
        { AnalyticsVariables.Common.AppRefLink, $"{_configurationManager?.CreateUsernameUrl}{IDMRedirectConstants.visitId}{AnalyticsManager.VisitId}" },
      };

      AnalyticsManager.Track(AnalyticsConstants.EventNames.SignIn.CreateUsernameAction, values);
      var url = string.Format(LocalizedStrings.WebUrlWithVisitIdFormat, _configurationManager?.CreateUsernameUrl, IDMRedirectConstants.visitId, AnalyticsManager.VisitId);
      WebHandler?.ShowNativeWebViewController(url);
    }

    private void OnCaptchaRequired()
    {
      // The captcha continue action is tracked before its web page opens.
      TrackCaptchaModalScreenConfirmDismissAction();
      WebHandler?.ShowNativeWebViewController(_configurationManager.CaptchaRequiredUrl);
    }

    private void OnNoMobileServiceSupport()
    {
      AnalyticsManager.Track(AnalyticsConstants.EventNames.GenericAuthErrorModal.GotoNoMobileServiceSupportUrlAction, null);
      WebHandler?.ShowNativeWebViewController(_configurationManager.NoMobileServiceSupportUrl);
    }

    private void GoToMyAlbetoAppStore()
    {
      // iOS gets the Apple store URL; every other platform gets the Google Play URL.
      var url = DependencyContainer.Get<IDeviceManager>().Platform == DeviceOSType.IOS
        ? _configurationManager?.MSAAppleAppStoreUrl : _configurationManager.MSAGooglePlayStoreUrl;
      AnalyticsManager?.Track(AnalyticsEvents.GenericAuthErrorModal.GotoDownloadMyAlbetoUrlAction, null);
      WebHandler?.ShowNativeWebViewController(url);
    }

    /// <summary>
    /// Used only by SignIn's feature-flagged NoMobileService branch. The modal-view event fires
    /// when the options are built, just before the alert is shown.
    /// </summary>
    private NoMobileServiceAlertOptions CreateNoMobileServiceAlertOptions()
    {
      AnalyticsManager.Track(AnalyticsConstants.EventNames.GenericAuthErrorModal.NoMobileServiceModalView, null);
      return new NoMobileServiceAlertOptions
      {
        Title = LocalizedStrings.Alert_No_Mobile_Service_Title,
        Description = LocalizedStrings.Alert_No_Mobile_Service_Description,
        SubDescription = LocalizedStrings.Alert_No_Mobile_Service_SubDescription,
        PrimaryButtonText = LocalizedStrings.Alert_No_Mobile_Service_PrimaryButtonText,
        SecondaryButtonText = LocalizedStrings.Alert_No_Mobile_Service_SecondaryButtonText,
        OnPrimaryButtonCallToAction = () =>
        {
          OnNoMobileServiceSupport();
          return Task.CompletedTask;
        },
        OnSecondaryButtonCallToAction = () =>
        {
          GoToMyAlbetoAppStore();
          return Task.CompletedTask;
        },
        OnDismissed = OnAlertDismissed,
      };
    }

    /// <summary>
    /// Maps a status to alert options, then normalizes them. Generic becomes Error, and a missing
    /// title becomes SignIn_ErrorTitle. For example, InvalidCredentials builds options with no
    /// Title, so it shows the generic sign-in error title.
    /// </summary>
    private AlertOptions CreateAlertOptions(AuthenticationStatusTypes statusType)
    {
      AlertOptions options = null;
      switch (statusType)
      {
        case AuthenticationStatusTypes.AllLocked:
          options = CreateAllLockedAlertOptions();
          break;
        case AuthenticationStatusTypes.BlacklistedCreds:
          options = CreateBlacklistedCredentialsAlertOptions();
          break;
        case AuthenticationStatusTypes.InvalidCredentials:
          options = CreateInvalidCredentialsAlertOptions();
          break;
        case AuthenticationStatusTypes.IpLocked:
          options = CreateIpLockedAlertOptions();
          break;
        case AuthenticationStatusTypes.CaptchaRequired:
          options = CreateCaptchaRequiredOptions();
          break;
        case AuthenticationStatusTypes.NoMobileService:
          options = CreateNoMobileServiceOptions();
          break;
        case AuthenticationStatusTypes.MobileUnAuthorized:
          options = CreateMobileUnAuthorizedAlertOptions();
          break;
        case AuthenticationStatusTypes.MobileInvalidAccountStatus:
          options = CreateInValidAccountStatusAlertOptions();
          break;
        case AuthenticationStatusTypes.MobileSystemError:
          options = CreateMobileSystemErrorAlertOptions();
          break;
        case AuthenticationStatusTypes.RequestBiometricAuthenticationEnrollment:
          // Enrollment options come from BiometricsAlertOptionsUtil and then go through the same
          // normalization as the rest.
          options = BiometricsAlertOptionsUtil.GetEnrollInBiometricAuthenticationAlertOptions(AnalyticsManager, LocalAuthenticationManager);
          break;
        default:
          // Covers Error and every status not listed above.
          options = CreateAuthenticationErrorAlertOptions();
          break;
      }

      // Only Generic is replaced; Action, Blank and Redirect set by the builders are kept.
      options.AlertType = options.AlertType == AlertType.Generic ? AlertType.Error : options.AlertType;
      options.Title = options.Title ?? LocalizedStrings.SignIn_ErrorTitle;
      return options;
    }

    private AlertOptions CreateAllLockedAlertOptions()
    {
      return new AlertOptions
      {
        Message = LocalizedStrings.SignIn_AllLockedMessage,
        PrimaryButtonCallToActionText = LocalizedStrings.SignIn_Ok,
        SecondaryButtonCallToActionText = null,
      };
    }

    private AlertOptions CreateBlacklistedCredentialsAlertOptions()
    {
      return new AlertOptions
      {
        Message = LocalizedStrings.SignIn_BlacklistedCredentialsMessage,
        PrimaryButtonCallToActionText = LocalizedStrings.SignIn_UpdatePassword,
        SecondaryButtonCallToActionText = LocalizedStrings.SignIn_Cancel,
        OnPrimaryButtonCallToAction = () =>
        {
          OnForgotPassword();
          return Task.CompletedTask;
        },
      };
    }

    private AlertOptions CreateInvalidCredentialsAlertOptions()
    {
      return new AlertOptions
      {
        Message = LocalizedStrings.SignIn_InvalidCredentialsMessage,
        PrimaryButtonCallToActionText = LocalizedStrings.SignIn_Ok,
        SecondaryButtonCallToActionText = null,
      };
    }

    private AlertOptions CreateIpLockedAlertOptions()
    {
      return new AlertOptions
      {
        Message = LocalizedStrings.SignIn_IpLockedMessageFormat,
        PrimaryButtonCallToActionText = LocalizedStrings.SignIn_Ok,
        SecondaryButtonCallToActionText = null,
      };
    }

    private AlertOptions CreateCaptchaRequiredOptions()
    {
      // The modal-view event fires when the options are built.
      AnalyticsManager.Track(AnalyticsConstants.EventNames.CaptchRequiredModal.LeaveMelleRiaileToCaptcha, null);
      return new AlertOptions
      {
        Title = LocalizedStrings.Alert_LeavingApp,
        Message = LocalizedStrings.Alert_CaptchaRequired,
        PrimaryButtonCallToActionText = LocalizedStrings.Alert_Continue,
        SecondaryButtonCallToActionText = LocalizedStrings.Alert_Cancel,
        AlertType = AlertType.Action,
        OnPrimaryButtonCallToAction = () =>
        {
          OnCaptchaRequired();
          return Task.CompletedTask;
        },
        OnSecondaryButtonCallToAction = () =>
        {
          TrackCaptchaModalScreenCancelDismissAction();
          // Cancel tracks its own event and calls OnAlertDismissed directly.
          OnAlertDismissed.Invoke();
          return Task.CompletedTask;
        },
        OnDismissed = OnAlertDismissed,
      };
    }

    private AlertOptions CreateAuthenticationErrorAlertOptions()
    {
      return new AlertOptions
      {
        Message = LocalizedStrings.SignIn_GenericErrorMessage,
        PrimaryButtonCallToActionText = LocalizedStrings.SignIn_Ok,
        SecondaryButtonCallToActionText = null,
      };
    }

    private AlertOptions CreateNoMobileServiceOptions()
    {
      AnalyticsManager.Track(AnalyticsConstants.EventNames.GenericAuthErrorModal.NoMobileServiceModalView, null);
      // A full-screen Blank alert whose only button opens the no-mobile-service support page.
      return new AlertOptions
      {
        Title = LocalizedStrings.Alert_NoMobileServiceTitle,
        Message = LocalizedStrings.Alert_NoMobileServiceMessage,
        PrimaryButtonCallToActionText = LocalizedStrings.LearnMore,
        SecondaryButtonCallToActionText = null,
        IsFullScreen = true,
        AlertType = AlertType.Blank,
        OnPrimaryButtonCallToAction = () =>
        {
          OnNoMobileServiceSupport();
          return Task.CompletedTask;
        },
        OnDismissed = OnAlertDismissed
      };
    }

    private AlertOptions CreateMobileUnAuthorizedAlertOptions()
    {
      AnalyticsManager.Track(AnalyticsConstants.EventNames.GenericAuthErrorModal.MobileUnAuthorizedModalView, null);
      // A full-screen Redirect alert with no button text.
      return new AlertOptions
      {
        Title = LocalizedStrings.Alert_MobileUnAuthorizedTitle,
        Message = LocalizedStrings.Alert_MobileUnAuthorizedMessage,
        PrimaryButtonCallToActionText = null,
        SecondaryButtonCallToActionText = null,
        IsFullScreen = true,
        AlertType = AlertType.Redirect
      };
    }

    private AlertOptions CreateInValidAccountStatusAlertOptions()
    {
      return new AlertOptions
      {
        Title = LocalizedStrings.SignIn_ErrorTitle,
        Message = LocalizedStrings.SignIn_InValidAccountStatusMessage,
        PrimaryButtonCallToActionText = LocalizedStrings.SignIn_Ok,
        SecondaryButtonCallToActionText = null,
      };
    }

    private AlertOptions CreateMobileSystemErrorAlertOptions()
    {
      return new AlertOptions
      {
        Title = LocalizedStrings.SignIn_ErrorTitle,
        Message = LocalizedStrings.SignIn_GenericErrorMessage,
        PrimaryButtonCallToActionText = LocalizedStrings.SignIn_Ok,
        SecondaryButtonCallToActionText = null,
      };
    }

    /// <summary>
    /// Every login event carries the typed username and whether the attempt was biometric or
    /// manual. The account number appears only when given. The billing and partner fields are added
    /// only for LoginSuccess, and each only when non-empty.
    /// </summary>
    private void TrackLogin(string eventName, string accountNumber = null, bool isBiometricAuth = false)
    {
      var values = new Dictionary<string, object>();
      values.Add(AnalyticsConstants.Variables.SignIn.UserText, UsernameTextFieldViewModel.TextValue);
      if (accountNumber != null)
      {
        values.Add(AnalyticsConstants.Variables.SignIn.AccountNumber, accountNumber);
      }

      if (eventName == AnalyticsConstants.EventNames.SignIn.LoginSuccess)
      {
        AddValidValues(AnalyticsConstants.Variables.SignIn.AccountDetailsMSO, _accountService?.GetPartnerType(), values);
        AddValidValues(AnalyticsConstants.Variables.SignIn.BillingDivisionId, _accountService?.GetBillingDivisionID(), values);
        AddValidValues(AnalyticsConstants.Variables.SignIn.BillingId, _accountService?.GetBillingID(), values);
        AddValidValues(AnalyticsConstants.Variables.SignIn.BillingDivision, _accountService?.GetBillingDivision(), values);
        AddValidValues(AnalyticsConstants.Variables.SignIn.Agent, _accountService?.GetAgent(), values);
        AddValidValues(AnalyticsConstants.Variables.SignIn.Principle, _accountService?.GetPrinciple(), values);
        AddValidValues(AnalyticsConstants.Variables.SignIn.System, _accountService?.GetSystem(), values);
      }

      values.Add(AnalyticsConstants.Variables.Biometrics.OpType, isBiometricAuth ? AnalyticsConstants.Values.Biometrics.BiometricAuth : AnalyticsConstants.Values.Biometrics.ManualAuth);

      AnalyticsManager.Track(eventName, values);
    }

    private void TrackLoginError(AuthenticationStatusTypes? authStatus, bool isBiometricsLogin = false)
    {
      // A null status, as in SignIn's catch-all branch, is reported as the unknown error code.
      var values = new Dictionary<string, object> { { AnalyticsConstants.Variables.SignIn.ErrorCode, authStatus?.GetValue() ?? AnalyticsConstants.Values.SignIn.UnknownErrorCode } };
      values.Add(AnalyticsConstants.Variables.SignIn.UserText, UsernameTextFieldViewModel.TextValue);
      values.Add(AnalyticsConstants.Variables.Biometrics.OpType, isBiometricsLogin ? AnalyticsConstants.Values.Biometrics.BiometricAuth : AnalyticsConstants.Values.Biometrics.ManualAuth);

      AnalyticsManager.Track(AnalyticsConstants.EventNames.SignIn.LoginFailure, values);
    }

    /// <summary>
    /// Clears both fields and then signals the view.
    /// </summary>
    private void ClearTextFieldsOnLoginError()
    {
      UsernameTextFieldViewModel.OnClearText();
      PasswordTextFieldViewModel.OnClearText();
      OnSignInError?.Invoke();
    }

    /// <summary>
    /// A continue on the captcha alert is tracked as two events: the continue event with the
    /// captcha URL, then the common modal-cancel event.
    /// </summary>
    private void TrackCaptchaModalScreenConfirmDismissAction()
    {
      var values = new Dictionary<string, object>
      {
        { AnalyticsConstants.Variables.CaptchaModal.CaptchaUrl, _configurationManager?.CaptchaRequiredUrl },
      };
      AnalyticsManager?.Track(AnalyticsConstants.EventNames.CaptchRequiredModal.LeaveMelleRiaileToCaptchaContinue, values);
      AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, null);
    }

    private void TrackCaptchaModalScreenCancelDismissAction()
    {
      AnalyticsManager?.Track(AnalyticsConstants.EventNames.CaptchRequiredModal.LeaveMelleRiaileToCaptchaCancel,null);
      AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, null);
    }

    /// <summary>
    /// Face maps to Face; AndroidBiometrics and TouchID map to Touch; any other type gives an empty
    /// string.
    /// </summary>
    private string DetermineValuesForSignInBiometricsButton()
    {
      var biometricButton = LocalAuthenticationManager.GetLocalAuthenticationType();
      switch (biometricButton)
      {
        case LocalAuthenticationType.Face:
          return AnalyticsConstants.Values.Biometrics.Face;
        case LocalAuthenticationType.AndroidBiometrics:
        case LocalAuthenticationType.TouchID:
          return AnalyticsConstants.Values.Biometrics.Touch;
      }
      return string.Empty;
    }

    /// <summary>
    /// Same mapping as DetermineValuesForSignInBiometricsButton, but to the invalid-biometric
    /// values used by DeviceOwnerAuthenticationError.
    /// </summary>
    private string DetermineValuesForSignInBiometricsFailAction()
    {
      var biometricButton = LocalAuthenticationManager.GetLocalAuthenticationType();
      switch (biometricButton)
      {
        case LocalAuthenticationType.Face:
          return AnalyticsConstants.Values.Biometrics.InvalidFaceBiometric;
        case LocalAuthenticationType.AndroidBiometrics:
        case LocalAuthenticationType.TouchID:
          return AnalyticsConstants.Values.Biometrics.InvalidTouchBiometric;
      }
      return string.Empty;
    }

    /// <summary>
    /// Skips null or empty values so that missing account data adds no key.
    /// </summary>
    private void AddValidValues(string key, string value, Dictionary<string, object> dictionary)
    {
      if (!string.IsNullOrEmpty(value))
      {
        dictionary.Add(key, value);
      }
    }

    /// <summary>
    /// Stores the latest maintenance list on AccountManager, then acts only on a change of state.
    /// If the page was shown and is no longer listed, it is removed. If it is listed and not yet
    /// shown, it is shown. Two calls in a row that both report maintenance show the page once.
    /// </summary>
    public async Task CheckIfSignInIsUnderMaintenance()
    {
      var dynamicConfig = await DynamicConfigManager.GetDynamicConfig();
      // A missing config or nested config leaves the list null.
      AccountManager.PagesUnderMaintenance = dynamicConfig.TdcsConfig?.Config?.PagesUnderMaintenance;
      var pageUnderMaintenance = PageLoadUtil.DetermineIfPageIsUnderMaintenance(MaintenancePageKey.SignIn, AccountManager?.PagesUnderMaintenance);
      var _ctaURL = string.Empty;

      if (pageUnderMaintenance == null && _isMaintenancePageDisplayed)
      {
        PageLoadErrorViewModel?.OnRemoveMaintenancePage?.Invoke();
        _isMaintenancePageDisplayed = false;
      }
      if (pageUnderMaintenance != null && !_isMaintenancePageDisplayed)
      {
        OnPageErrorAlert(pageUnderMaintenance.Title, pageUnderMaintenance.Message, _ctaURL, PageLoadErrorType.maintenancePage);
        _isMaintenancePageDisplayed = true;
      }
    }

    private string DetermineNativeMessageDescriptionText()
    {
      // Face has no case of its own and takes the default title.
      switch(LocalAuthenticationManager.GetLocalAuthenticationType())
      {
        case LocalAuthenticationType.AndroidBiometrics: 
          return LocalizedStrings.SignIn_BiometricTitle_Biometrics;
        case LocalAuthenticationType.TouchID:
          return LocalizedStrings.SignIn_BiometricTitle_TouchID;
        default:
          return LocalizedStrings.SignIn_BiometricTitle;
      }
    }

    private string DetermineBiometricsButtonText()
    {
      // Both formats receive the OS-specific type name; only the AndroidBiometrics type uses the
      // Droid string.
      return LocalAuthenticationManager.GetLocalAuthenticationType() == LocalAuthenticationType.AndroidBiometrics
        ? string.Format(LocalizedStrings.SignIn_BiometricsButton_Droid, LocalAuthenticationManager.GetLocalAuthenticationTypeForOS())
          : string.Format(LocalizedStrings.SignIn_BiometricsButton, LocalAuthenticationManager.GetLocalAuthenticationTypeForOS());
    }

    public void DetermineAndDisableBiometrics(ApiClientAuthenticationException exception)
    {
      // Repeats SignIn's check so that any caller can pass any exception; other status types
      // change nothing.
      if(!_invalidStatusTypeFlagsForBiometrics.Contains(exception.StatusType))
      {
        return;
      }
      _localCredentialsManager.DeleteCredentials();
      LocalAuthenticationManager.EnrolledInBiometricsInApp = false;
      AlertHandler?.ShowAlert(BiometricsAlertOptionsUtil.GetDisableBiometricsOnApiClientAuthExceptionAlertOptions(LocalAuthenticationManager));
    }

    private void BiometricsChangedAlert()
    {
      var values = new Dictionary<string, object>
      {
        { AnalyticsConstants.Variables.Biometrics.ModalText, AnalyticsConstants.Values.Biometrics.BiometricsChanged },
      };

      AnalyticsManager.Track(AnalyticsConstants.EventNames.Biometrics.BiometricsChangeAlertModalView, values);
      AlertHandler?.ShowAlert(BiometricsAlertOptionsUtil.GetBiometricsChangedAlertOptions(AnalyticsManager, LocalAuthenticationManager));
    }

    private void BiometricsDisabledAlert()
    {
      // Old biometric state is cleared and the alert shown before the policy is checked again. If
      // the policy is off, the three bound properties are reset; setting SaveCredentials false
      // also deletes stored credentials.
      LocalAuthenticationManager.ClearOldBiometricsState();
      AlertHandler?.ShowAlert(BiometricsAlertOptionsUtil.GetBiometricsDisabledAlertOptions(AnalyticsManager));
      if (!LocalAuthenticationManager.HasBiometricAuthenticationPolicyEnabled(false))
      {
        BiometricsEnrolledInApp = false;
        SaveCredentials = false;
        BiometricsEnabledOnDevice = false;
      }
    }

    public void OnDisplayBiometricsDisabledAlert()
    {
      // Shows the alert at most once per flag raised by CheckForSavedCredentialsAndBiometrics.
      if(_displayBiometricsDisabledAlert)
      {
        BiometricsDisabledAlert();
        _displayBiometricsDisabledAlert = false;
      }
    }

    public void ShowDroidLockOutAlert()
    {
      // Only shows the lockout alert; no state changes here.
      AlertHandler?.ShowAlert(BiometricsAlertOptionsUtil.GetDroidLockOutAlertOptions(AnalyticsManager));
    }

    /// <summary>
    /// Unlike DeviceOwnerAuthenticationError, this path logs and shows an alert but tracks no
    /// failure event.
    /// </summary>
    public void DeviceOwnerAuthenticationUnknownError(string error)
    {
      Logger.Error(TAG, "DeviceOwnerAuthenticationUnknownError() : ", error);
      AlertHandler?.ShowAlert(BiometricsAlertOptionsUtil.GetDeviceOwnerAuthenticationUnknownError(AnalyticsManager));
    }

    /// <summary>
    /// Storage is allowed when nothing is stored yet. It is refused only when Remember me is off,
    /// the user is enrolled in biometrics and the typed username differs from the stored one. For
    /// example, stored "a", typed "b", Remember me off and enrolled gives false, so SetCredentials
    /// is skipped.
    /// </summary>
    private async Task<bool> CheckUsernameToStoreCredentials()
    {
      if (string.IsNullOrEmpty(await _localCredentialsManager.GetUsername()))
      {
        return true;
      }

      if (!SaveCredentials && LocalAuthenticationManager.EnrolledInBiometricsInApp && !_localCredentialsManager.CurrentAndStoredUsernameMatch)
      {
        return false;
      }
      return true;
    }
  }
}
