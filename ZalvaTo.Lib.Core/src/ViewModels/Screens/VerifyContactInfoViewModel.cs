/*
 * Drives a modal screen that sends a verification code to an email address or phone, then checks
 * the code the user types. NewInstance fills in the contact details and builds two section view
 * models around the private send, verify and resend handlers, so those sections call back into
 * this class. A successful send through the settings service hides the send section and switches
 * the analytics page id from the contact-info view to the enter-code view. Verify outcomes leave a
 * pending toast on the settings service, refresh the cache and close through Dismiss. An HTTP 423
 * reply also disables verification for the session.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstants;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens

{
  public class VerifyContactInfoViewModel : ScreenViewModel, IModalViewModel
  {
    private readonly ISettingsService _settingsService;

    /// <summary>
    /// Holds the analytics page id. It is recomputed after a successful send, so later screen
    /// tracking reports the enter-code page instead of the contact-info page.
    /// </summary>
    private string _localInitializedAnalyticsId;
    private string _verificationCodeSubText;
    private string _verificationCodeMessageText;
    private string _detailCardAccessibleDescription;
    private bool _hasSendVerificationSection;

    protected override string InitializedAnalyticsId => _localInitializedAnalyticsId;
    protected override bool HasOnlyPreloadedData => true;

    private readonly string TAG = typeof(VerifyContactInfoViewModel).Name;

    public VerifyContactInfoViewModel(
      ISettingsService settingsService)
    {
      _settingsService = settingsService;
      ScreenTitle = LocalizedStrings.VerifyContactInfo_Title;
      VerificationCodeMessageText = LocalizedStrings.Verification_Message;
      HasSendVerificationSection = true;
      // This has to run after HasSendVerificationSection is set to true. If it ran earlier, the
      // flag would still be false and the id would be the enter-code page view.
      _localInitializedAnalyticsId = DeterminePageViewForAnalytics();

    }

    /// <summary>
    /// The section view models are built here and not in the constructor because they take this
    /// instance's handlers and the chosen method. ContactInfoValue must also be set before the
    /// accessible description is composed from it.
    /// </summary>
    public static VerifyContactInfoViewModel NewInstance(ContactInfoVerificationMethod contactInfoMethod, string contactGuid, string contactInfoValue)
    {
      var viewModel = DependencyContainer.Get<VerifyContactInfoViewModel>();
      viewModel.ContactGuid = contactGuid;
      viewModel.ContactInfoMethod = contactInfoMethod;
      viewModel.ContactInfoValue = contactInfoValue;
      viewModel.SendVerficationCodeSectionViewModel = new SendVerificationCodeSectionViewModel(viewModel.SendVerificationCode, contactInfoMethod);
      viewModel.ValidateVerificationCodeSectionViewModel = new ValidateVerificationCodeSectionViewModel(viewModel.VerifyCode, viewModel.ResendCode);
      // Combines the initial message set in the constructor with the contact value, for example
      // the message text followed by a space and the address.
      viewModel.DetailCardAccessibleDescription = viewModel.VerificationCodeMessageText + " " + viewModel.ContactInfoValue;
      return viewModel;
    }

    public ContactInfoVerificationMethod ContactInfoMethod { get; set; }
    public ValidateVerificationCodeSectionViewModel ValidateVerificationCodeSectionViewModel { get; set; }
    public SendVerificationCodeSectionViewModel SendVerficationCodeSectionViewModel { get; set; }
    public Action OnGenericAlertDisplayed { get; set; }
    public Action Dismiss { get; set; }
    public Action OnVerifyCode { get; set; }
    public string ContactGuid { get; set; }
    public string ContactInfoValue { get; set; }
    public Action AccessibilityFocusToDetailsCard { get; set; }
    public string VerificationCodeSubText { get => _verificationCodeSubText; set => SetProperty(ref _verificationCodeSubText, value); }
    public string VerificationCodeMessageText { get => _verificationCodeMessageText; set => SetProperty(ref _verificationCodeMessageText, value); }
    public string DetailCardAccessibleDescription { get => _detailCardAccessibleDescription; set => SetProperty(ref _detailCardAccessibleDescription, value); }
    public bool HasSendVerificationSection { get => _hasSendVerificationSection; set => SetProperty(ref _hasSendVerificationSection, value); }

    /// <summary>
    /// Called from the send section on the first send. It passes true, so the enter-code page view
    /// is tracked instead of a toast being shown.
    /// </summary>
    private async Task SendVerificationCode()
    {
      var values = new Dictionary<string, object>() {
        { AnalyticsVariables.Common.CurrPageElemStrValue, DetermineValuesForButtonActions() }
      };
      AnalyticsManager.Track(AnalyticsEvents.ContactInfoVerification.SendVerificationCodeButtonAction, values);
      await SendVerificationCodeTask(true);
    }

    /// <summary>
    /// Called from the validate section. It clears any code already typed before requesting a new
    /// one, and it reports the new send with a toast rather than a page view.
    /// </summary>
    private async Task ResendCode()
    {
      var values = new Dictionary<string, object>() {
        { AnalyticsVariables.Common.CurrPageElemStrValue, DetermineValuesForButtonActions() }
      };
      AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.ResendVerificationCodeButtonAction, values);
      ValidateVerificationCodeSectionViewModel.VerificationCodeViewModel.TextValue = string.Empty;
      await SendVerificationCodeTask();
    }

    /// <summary>
    /// Requests a code for ContactGuid and then switches the screen into its enter-code state. On
    /// failure the screen stays in its current state and an alert is shown. A 423 reply takes the
    /// locked path through Handle423Error.
    /// </summary>
    private async Task SendVerificationCodeTask(bool trackScreenInit = false)
    {
      try
      {
        ProgressHUDHandler?.ShowProgressHUD(LocalizedStrings.VerifyCode_SendingMessage);
        // Email uses the screen's own method. For a phone, the channel (text or call) comes from
        // the current selection in the send section.
        var requestedMethod = ContactInfoMethod == ContactInfoVerificationMethod.EMAIL ? ContactInfoMethod.GetValue().ToString() : SendVerficationCodeSectionViewModel.CurrentSelectedMobileContactMethod.GetValue().ToString();
        await _settingsService.SendVerificationCode(ContactGuid, requestedMethod);
        // Hiding the send section also changes what DeterminePageViewForAnalytics and
        // DetermineValuesForPageView return, so it must come before the id is recomputed.
        HasSendVerificationSection = false;
        _localInitializedAnalyticsId = DeterminePageViewForAnalytics();

        VerificationCodeMessageText = LocalizedStrings.VerificationCode_SentMessage;
        VerificationCodeSubText = LocalizedStrings.VerificationCode_SubText;
        // The accessible description is rebuilt so it reads the sent message, the contact value
        // and the sub-text in that order.
        DetailCardAccessibleDescription = VerificationCodeMessageText + " " + ContactInfoValue + " " + VerificationCodeSubText;

        if (trackScreenInit)
        {
          TrackScreenInitialization();
        }
        else
        {
          ToastHandler.PresentToast(LocalizedStrings.VerificationCode_Sent_Toast_Text, ToastSeverity.DEFAULT);
          AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.ToastCodeSent);
        }
        ProgressHUDHandler?.DismissProgressHUD();
        // Moves accessibility focus to the details card so its updated text is announced.
        AccessibilityFocusToDetailsCard?.Invoke();
      }
      catch (ApiClientException apiClientException)
      {
        Logger.Error(TAG, $"SendVerificationCodeTask() - ApiClientException: ", apiClientException.HttpResponseMessage.ToString());
        // 423 is the HTTP Locked status. It is cast because the check compares the raw code.
        if (apiClientException.HttpResponseMessage.StatusCode == (HttpStatusCode)423)
        {
          Handle423Error();
        }
        else
        {
          AlertHandler?.ShowAlert(VerifyContactInfoAlertOptionsUtil.GetAlertOptionsForTimeOutOrUnknownExceptions(AnalyticsManager));
          AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.ModalViewUnableToSendCode);
        }
      }
      catch (Exception exception)
      {
        Logger.Error(TAG, $"SendVerificationCodeTask() Failed: ", exception);
        AlertHandler?.ShowAlert(VerifyContactInfoAlertOptionsUtil.GetAlertOptionsForTimeOutOrUnknownExceptions(AnalyticsManager));
        AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.ModalViewUnableToSendCode);
      }
      finally
      {
        ProgressHUDHandler?.DismissProgressHUD();
      }
    }

    /// <summary>
    /// Validates the typed code locally first. An invalid code only records an analytics error and
    /// returns without calling the service. On a service success the cache is refreshed and
    /// OnVerifyCode fires. A 400 reply gets its own alert, 423 goes to Handle423Error, and any
    /// other failure shows the generic unable-to-verify alert.
    /// </summary>
    private async Task VerifyCode()
    {
      var values = new Dictionary<string, object>() {
        { AnalyticsVariables.Common.CurrPageElemStrValue, DetermineValuesForButtonActions() }
      };
      AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.VerifyVerificationCodeButtonAction, values);
      if (!ValidateVerificationCodeSectionViewModel.VerificationCodeViewModel.Validate())
      {
        var errorString = $"{LocalizedStrings.VerificationCode_Title}: {LocalizedStrings.VerificationCode_Error}";
        var eventValues = new Dictionary<string, object>
        {
          { AnalyticsVariables.Common.AppErrorMessage, errorString }
        };
        AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.VerificationCodeAuthenticationError, eventValues);
        return;
      }
      // Set only after the service call and the cache refresh both finish, so the finally block
      // builds the success toast only when verification really went through.
      var isSuccess = false;
      try
      {
        ProgressHUDHandler?.ShowProgressHUD();
        await _settingsService.VerifyVerificationCode(ContactGuid, ValidateVerificationCodeSectionViewModel.VerificationCodeViewModel.TextValue);
        TriggerCacheRefresh(CacheRefreshType.ContactInfoVerificationChange);
        isSuccess = true;
        OnVerifyCode?.Invoke();
      }
      catch (ApiClientException apiClientException)
      {
        Logger.Error(TAG, $"VerifyCode() - ApiClientException: ", apiClientException.HttpResponseMessage.ToString());
        if (apiClientException.HttpResponseMessage.StatusCode == HttpStatusCode.BadRequest)
        {
          AlertHandler?.ShowAlert(VerifyContactInfoAlertOptionsUtil.GetAlertOptionsForApiClientException400(AnalyticsManager));
          AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.ModalViewUnableToVerifyCode);
        }
        else if (apiClientException.HttpResponseMessage.StatusCode == (HttpStatusCode)423)
        {
          Handle423Error();
        }
        else
        {
          OnGenericAlertDisplayed?.Invoke();
          GenerateGenericError();
        }
      }
      catch (Exception)
      {
        OnGenericAlertDisplayed?.Invoke();
        GenerateGenericError();
      }
      finally
      {
        // The success toast is stored on the settings service rather than shown here, and then the
        // modal closes. Dismiss is invoked without a null check, so the presenter must assign it
        // before a code can be verified.
        if (isSuccess)
        {
          var isEmailMethod = ContactInfoMethod == ContactInfoVerificationMethod.EMAIL;

          var currentToastModel = new ToastModel()
          {
            Message = isEmailMethod ? LocalizedStrings.Toast_SuccessfulVerification_EmailAddress : LocalizedStrings.Toast_SuccessfulVerification_PhoneNumber,
            AnalyticEvent = AnalyticsEvents.ContactInfoVerification.ToastVerified,
            AnalyticValues = new Dictionary<string, object>()
              {
                  { AnalyticsVariables.Common.CurrPageElemStrValue, isEmailMethod ? AnalyticsValues.ContactInfoVerification.VerifiedEmail : AnalyticsValues.ContactInfoVerification.VerifiedPhone }
              },
            Severity = ToastSeverity.SUCCESS
          };
          _settingsService.PendingToastModel = currentToastModel;

          Dismiss();
        }
        ProgressHUDHandler?.DismissProgressHUD();
      }
    }

    /// <summary>
    /// Fills the localized "unable to verify" message with the email-address or phone-number label.
    /// The alert receives SetErrorToastModelAndRefreshCache and Dismiss as its callbacks.
    /// </summary>
    private void GenerateGenericError()
    {
      var message = string.Format(LocalizedStrings.Alert_UnableToVerifyContactInfoMessage, DetermineVerificationType());

      AlertHandler?.ShowAlert(VerifyContactInfoAlertOptionsUtil.GetAlertOptionsForUnableToVerify(AnalyticsManager, SetErrorToastModelAndRefreshCache, Dismiss, message));

      AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.ModalViewUnableToVerify, new Dictionary<string, object>()
      {
        { AnalyticsVariables.Common.ModalText, ContactInfoMethod == ContactInfoVerificationMethod.EMAIL? AnalyticsValues.ContactInfoVerification.EmailAddress: AnalyticsValues.ContactInfoVerification.MobileNumber }
      });
    }

    private string DetermineVerificationType()
    {
      return ContactInfoMethod == ContactInfoVerificationMethod.EMAIL ? LocalizedStrings.EmailAddress : LocalizedStrings.PhoneNumber;
    }

    public override void TrackScreenInitialization()
    {
      var values = new Dictionary<string, object>()
      {
        {Variables.RenderingStatus, Values.RenderingStatus.NoRender},
        { AnalyticsVariables.Common.PageViewAdditionalInfo, DetermineValuesForPageView() }
      };

      // InitializedAnalyticsId reflects the current state. After a send it is the enter-code page
      // id.
      AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, values);

      // HasOnlyPreloadedData is always true here, so the rendered event is tracked right after
      // initialization.
      if (HasOnlyPreloadedData)
      {
        TrackScreenRendered();
      }
    }

    /// <summary>
    /// Adds the rendering status and the page info to the values the caller passed in.
    /// Dictionary.Add throws if the caller's dictionary already holds either key.
    /// </summary>
    public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
    {
      var renderStatus = hasError ? Values.RenderingStatus.Error : Values.RenderingStatus.Complete;
      values = values ?? new Dictionary<string, object>();

      values.Add(Variables.RenderingStatus, renderStatus);
      values.Add(AnalyticsVariables.Common.PageViewAdditionalInfo, DetermineValuesForPageView());
      AnalyticsManager?.Track(InitializedAnalyticsId, values);
    }

    private string DeterminePageViewForAnalytics()
    {
      return HasSendVerificationSection ? AnalyticsEvents.ContactInfoVerification.VerifyContactInfoPageView : AnalyticsEvents.ContactInfoVerification.EnterCodePageView;
    }

    /// <summary>
    /// Before a code is sent, this reports the contact type (email address or mobile number). After
    /// a send, it reports the delivery channel chosen by DetermineValuesForButtonActions.
    /// </summary>
    private string DetermineValuesForPageView()
    {
      if (!HasSendVerificationSection)
        return DetermineValuesForButtonActions();
      return ContactInfoMethod == ContactInfoVerificationMethod.EMAIL ? AnalyticsValues.ContactInfoVerification.EmailAddress : AnalyticsValues.ContactInfoVerification.MobileNumber;
    }

    /// <summary>
    /// Email always maps to Email. For a phone, TEXT maps to TextMessage and any other selection
    /// maps to PhoneCall.
    /// </summary>
    private string DetermineValuesForButtonActions()
    {
      if (ContactInfoMethod == ContactInfoVerificationMethod.EMAIL)
        return AnalyticsValues.ContactInfoVerification.Email;
      return SendVerficationCodeSectionViewModel.CurrentSelectedMobileContactMethod == ContactInfoVerificationMethod.TEXT ? AnalyticsValues.ContactInfoVerification.TextMessage : AnalyticsValues.ContactInfoVerification.PhoneCall;
    }

    /// <summary>
    /// Refreshes the cache and leaves an error toast pending on the settings service. It is used
    /// both by the 423 path and as the callback of the generic error alert.
    /// </summary>
    private void SetErrorToastModelAndRefreshCache()
    {
      TriggerCacheRefresh(CacheRefreshType.ContactInfoVerificationChange);
      _settingsService.PendingToastModel = new ToastModel()
      {
        Message = LocalizedStrings.Toast_UnableToVerifyContactInfo,
        AnalyticEvent = AnalyticsEvents.ContactInfoVerification.ToastNotVerified,
        AnalyticValues = new Dictionary<string, object>()
              {
                  { AnalyticsVariables.Common.CurrPageElemStrValue, ContactInfoMethod == ContactInfoVerificationMethod.EMAIL ? AnalyticsValues.ContactInfoVerification.NotVerifiedEmail : AnalyticsValues.ContactInfoVerification.NotVerifiedPhone }
              },
        Severity = ToastSeverity.ERROR
      };
    }

    private void Handle423Error()
    {
      // Sets the session-wide flag on the settings service before the alert is shown, so the flag
      // is in place however the user closes the alert.
      _settingsService.ContactInfoVerificationDisabledForSession = true;
      SetErrorToastModelAndRefreshCache();
      AlertHandler?.ShowAlert(VerifyContactInfoAlertOptionsUtil.GetAlertOptionsForApiClientException423(AnalyticsManager, Dismiss));
      AnalyticsManager?.Track(AnalyticsEvents.ContactInfoVerification.ModalViewMaxNumberOfAttempts, new Dictionary<string, object>()
      {
        { AnalyticsVariables.Common.ModalText, ContactInfoMethod == ContactInfoVerificationMethod.EMAIL? AnalyticsValues.ContactInfoVerification.EmailAddress: AnalyticsValues.ContactInfoVerification.MobileNumber }
      });
    }

    /// <summary>
    /// Modal contract: there is no save button. SaveValidate always reports false and CloseValidate
    /// always lets the modal close.
    /// </summary>
    public bool HasRightCTA => false;

    public  Action OnCloseDismissed => null;

    public  Action OnSaveDismissed => null;

    public  Task<bool> SaveValidate() => Task.FromResult(false);

    public  Task<bool> CloseValidate() => Task.FromResult(true);

    public  void TrackSaveSelected() { }

    public  void TrackCloseSelected() => AnalyticsManager?.Track(AnalyticsEvents.CommonActions.GenericCancelPageAction);

    public  void TrackModalDismissed() { }
  }
}
