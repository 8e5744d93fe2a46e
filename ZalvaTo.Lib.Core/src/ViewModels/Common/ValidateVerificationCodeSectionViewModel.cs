using System;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    /// <summary>
    /// Validate verification code section view model.
    /// </summary>
    public class ValidateVerificationCodeSectionViewModel : BaseViewModel
    {
        private static readonly string TAG = typeof(ValidateVerificationCodeSectionViewModel).Name;
        private ValidatableTextFieldViewModel _verificationCodeViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateVerificationCodeSectionViewModel"/> class.
        /// </summary>
        public ValidateVerificationCodeSectionViewModel(Func<Task> VerifyCode, Func<Task> ResendCode)
        {
            // No AutomaticValidation is set here, so errors appear only once Validate is called.
            VerificationCodeViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions()
            {
                Placeholder = LocalizedStrings.VerificationCode_Title,
                ErrorMessage = LocalizedStrings.VerificationCode_Error,
                TextFieldValidationType = TextInputValidationType.ContactInfoVerificationCode,
                TextFieldInputType = TextFieldInputType.PhoneNumber,
            });

            VerifyButtonText = LocalizedStrings.Settings_VerifyButton;
            ResendCodeButtonText = LocalizedStrings.Resend_Code_Button;
            // VerifyCode is awaited inside the command, so the command stays busy while it runs
            // and its failures reach the command's error stream.
            VerifyCodeCommand = ReactiveCommand.CreateFromTask(VerifyCode);
            // The same applies to ResendCode: the returned Task is awaited, so its failures
            // are seen by the command.
            ResendCodeCommand = ReactiveCommand.CreateFromTask(ResendCode);
            // Both callbacks show their own alerts; anything that still escapes is logged here
            // rather than reaching ReactiveUI's default handler, which would end the app.
            VerifyCodeCommand.ThrownExceptions.Subscribe(ex => Logger.Error(TAG, "VerifyCode() Failed: ", ex));
            ResendCodeCommand.ThrownExceptions.Subscribe(ex => Logger.Error(TAG, "ResendCode() Failed: ", ex));
        }

        /// <summary>
        /// Verify Code Command.
        /// </summary>
        public ReactiveCommand<Unit, Unit> VerifyCodeCommand { get; set; }

        /// <summary>
        /// Resend Code Command.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ResendCodeCommand { get; set; }

        /// <summary>
        /// Unset text field action
        /// </summary>
        public Action AccessibilityFocusToCodeEntry { get; set; }

        /// <summary>
        /// Gets or sets VerifyButtonText.
        /// </summary>
        public string VerifyButtonText { get; set; }

        /// <summary>
        /// Gets or sets ResendCodeButtonText.
        /// </summary>
        public string ResendCodeButtonText { get; set; }

        /// <summary>
        /// Gets or sets the verification code view model.
        /// </summary>
        public ValidatableTextFieldViewModel VerificationCodeViewModel
        {
            get
            {
                return _verificationCodeViewModel;
            }

            set
            {
                SetProperty(ref _verificationCodeViewModel, value);
            }
        }

        /// <summary>
        /// validates the verification code.
        /// </summary>
        public bool Validate()
        {
            bool verificationTextfieldPassedValidation = VerificationCodeViewModel.Validate();
            // On failure, focus is handed to the view so screen readers land on the code entry
            // that shows the error.
            if (!verificationTextfieldPassedValidation)
            {
                // Does nothing when the view has not set the action; the validation result is
                // still returned.
                this.AccessibilityFocusToCodeEntry?.Invoke();
            }

            return verificationTextfieldPassedValidation;
        }
    }
}
