/*
 * Drives a verification screen that takes an IMEI entry after a username and password have been
 * supplied, then signs in with all four values. NewInstance resolves the view model from the
 * dependency container and stores the credentials, which the constructor does not take.
 * SignInCommand stays disabled until the IMEI field has text. When it runs, it validates the field
 * and calls IAccountService.SignIn behind a progress HUD. A failure becomes either a field error
 * plus OnFailedCPNIValidation or a generic alert.
 */
using System;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Helpers;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class CPNIViewModel : ScreenViewModel
    {
        private static readonly string TAG = typeof(CPNIViewModel).Name;

        private readonly string _cpniHelpArticleUrl;
        private readonly IAccountService _accountService;

        /// <summary>
        /// Passed to the text field as MaxEntryLength, which caps how many characters the IMEI
        /// entry accepts.
        /// </summary>
        private const int _imeiLengthLimit = 4;
        private string _username;
        private string _password;
        private bool _rememberMe;
        /// <summary>
        /// Emits true only while the IMEI text is non-null and non-empty, and SignInCommand uses it
        /// as its can-execute signal.
        /// </summary>
        private IObservable<bool> _canExecute;

        public static CPNIViewModel NewInstance(string username, string password, bool rememberMe)
        {
            // The container supplies the constructor dependencies, and the credential fields are
            // set on that instance afterwards. A view model resolved any other way passes null
            // credentials to SignIn.
            var viewModel = DependencyContainer.Get<CPNIViewModel>();
            viewModel._username = username;
            viewModel._password = password;
            viewModel._rememberMe = rememberMe;
            return viewModel;
        }

        public CPNIViewModel(IConfigurationManager configurationManager, IAccountService accountService)
        {
            _cpniHelpArticleUrl = configurationManager.CPNIHelpUrl;
            _accountService = accountService;

            IMEINumberViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.CPNI_IMEI,
                ErrorMessage = LocalizedStrings.CPNI_IMEIError,
                MaxEntryLength = _imeiLengthLimit
            });
            _canExecute = this.WhenAnyValue(ViewModel => ViewModel.IMEINumberViewModel.TextValue, (string text) => { return !String.IsNullOrEmpty(text); });
        }

        public ValidatableTextFieldViewModel IMEINumberViewModel { get; private set; }
        public string LogoImageName { get { return "albeto_logo"; } }
        public string LogoImageAccessibilityLabel { get { return LocalizedStrings.AppName; } }
        public string Instructions { get { return LocalizedStrings.CPNI_Instructions; } }
        public string LearnMoreText { get { return LocalizedStrings.LearnMore; } }
        public string InstructionsTitle { get { return LocalizedStrings.CPNI_Title; } }
        public string VerifyText { get { return LocalizedStrings.CPNI_Verify; } }

        public ReactiveCommand<Unit, Unit> LearnMoreCommand { get { return ReactiveCommand.Create(ShowCPNIArticle); } }
        public ReactiveCommand<Unit, Unit> SignInCommand { get { return ReactiveCommand.CreateFromTask(SignIn, _canExecute); } }

        public Action OnLearnMoreDismissed { get; set; }
        public Action OnFailedCPNIValidation { get; set; }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.CPNI.PageView;

        protected override bool HasOnlyPreloadedData => true;

        private void ShowCPNIArticle()
        {
            AnalyticsManager.Track(AnalyticsConstants.EventNames.CPNI.CPNILearnMoreClickAction, null);
            WebHandler.ShowNativeWebViewController(_cpniHelpArticleUrl);
        }

        private async Task SignIn()
        {
            // Field validation runs first. When it fails, ValidateLogin has already raised
            // OnFailedCPNIValidation, and no HUD or service call follows.
            if (ValidateLogin())
            {
                try
                {
                    // The HUD is shown inside the try, so the finally block dismisses it whether
                    // sign-in succeeds or throws.
                    ProgressHUDHandler?.ShowProgressHUD("");
                    AnalyticsManager.Track(AnalyticsConstants.EventNames.CPNI.CPNIVerifyButtonAction, null);

                    // The IMEI text goes in as the fourth argument beside the stored credentials.
                    // Any exception here lands in one of the two catch blocks below.
                    await _accountService.SignIn(_username, _password, _rememberMe, IMEINumberViewModel.TextValue);
                }
                catch (ApiClientAuthenticationException apiClientEx)
                {
                    // Authentication failures are caught ahead of the general handler. Only the
                    // InvalidIMIE status counts as a field error, and any other status gets the
                    // generic alert.
                    Logger.Error(TAG, "ApiClientAuthenticationException Status: ", apiClientEx.StatusType.ToString());

                    if (apiClientEx.StatusType.Equals(AuthenticationStatusTypes.InvalidIMIE))
                    {
                        AnalyticsManager.Track(AnalyticsConstants.EventNames.CPNI.CPNIErrorInvalidIMEI, null);
                        // For an invalid IMEI the entry is cleared and marked failed with a null
                        // argument. The screen is then told through the same callback used for
                        // local validation failures.
                        IMEINumberViewModel.OnClearText();
                        IMEINumberViewModel.FailValidation(null);
                        OnFailedCPNIValidation?.Invoke();
                    }
                    else
                    {
                        ShowErrorAlert();
                    }
                }
                catch (Exception genericEx)
                {
                    Logger.Error(TAG, "SignIn() Failed: ", genericEx);

                    ShowErrorAlert();
                }
                finally
                {
                    ProgressHUDHandler?.DismissProgressHUD();
                }
            } 
        }

        /// <summary>
        /// Returns the field's own validation result and raises OnFailedCPNIValidation when it is
        /// false.
        /// </summary>
        private bool ValidateLogin()
        {
            bool inputIsValid = IMEINumberViewModel.Validate();

            if (!inputIsValid)
            {
                OnFailedCPNIValidation?.Invoke();
            }

            return inputIsValid;
        }

        private void ShowErrorAlert()
        {
            var errorAlertOptions = new AlertOptions
            {
                Title = LocalizedStrings.CPNI_ErrorTitle,
                Message = LocalizedStrings.CPNI_ErrorMessage,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                AlertType = AlertType.Native
            };
            // Nothing is shown when no AlertHandler is set.
            AlertHandler?.ShowAlert(errorAlertOptions);
        }
    }
}
