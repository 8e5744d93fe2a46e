/*
 * Android screen where the user verifies a contact value, such as a phone number, by sending a
 * code and then entering it. NewInstance packs the verification method, contact id and value into
 * the fragment arguments, RetrieveArguments reads them back into fields, and CreateViewModel
 * passes those fields to the view model, so arguments must be read before the view model is built.
 * SetupBindings mirrors view-model state and commands onto two sections, one for sending a code
 * and one for validating it. SetupActions hands the view model callbacks for moving accessibility
 * focus and for leaving the screen.
 */
using System.Linq.Expressions;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Activities;

namespace ZalvaTo.App.Droid.Fragments
{
    /// <summary>
    /// Screen fields are grouped by section: the details card at the top, then the send-code
    /// section, then the validate-code section.
    /// </summary>
    public class VerifyContactInfoFragment : BaseFragment<VerifyContactInfoViewModel>
    {
        private ContactInfoVerificationMethod _verificationMethod;
        private LinearLayout _verifyContactCardLayout;
        private BodyTextView _verifyContactCardTitle;
        private Title2TextView _verifyContactCardValue;
        private BodyTextView _verifyContactCardSubtext;

        private string _contactGuid;
        private string _contactValue;

        private LinearLayout _sendVerificationCodeLayout;
        private CardView _selectableGroupCard;
        private SelectableGroupView _verifyPhoneSelectableView;
        private SMAPrimaryButton _sendVerificationCodeButton;

        private LinearLayout _validateCodeLayout;
        private ValidatableTextFieldView _validateCodeField;
        private SMAPrimaryButton _validateCodeButton;
        private SMABorderlessButton _codeResendButton;

        internal static VerifyContactInfoFragment NewInstance(ContactInfoVerificationMethod verificationMethod, string contactGuid, string contactValue)
        {
            // Each key is the nameof of the field it fills, so RetrieveArguments reads under the
            // same strings. The enum is stored as its name text rather than as a number.
            var bundle = new Bundle()
                .PutArg(nameof(_verificationMethod), verificationMethod.ToString())
                .PutArg(nameof(_contactGuid), contactGuid)
                .PutArg(nameof(_contactValue), contactValue);
            return new VerifyContactInfoFragment { Arguments = bundle };
        }

        protected override void RetrieveArguments()
        {
            // These keys must match the ones written in NewInstance; because both sides use
            // nameof, renaming a field changes both sides together.
            _verificationMethod = Arguments.GetArg<ContactInfoVerificationMethod>(nameof(_verificationMethod));
            _contactGuid = Arguments.GetArg<string>(nameof(_contactGuid));
            _contactValue = Arguments.GetArg<string>(nameof(_contactValue));
        }

        protected override bool DisplaysUpArrow { get => true; }

        protected override int UpArrowResource => Resource.Drawable.icon_nav_close;

        /// <summary>
        /// This uses the fields set by RetrieveArguments. If it ran first, the view model would get
        /// the enum's default value and null strings.
        /// </summary>
        protected override VerifyContactInfoViewModel CreateViewModel() =>
            VerifyContactInfoViewModel.NewInstance(_verificationMethod, _contactGuid, _contactValue);

        protected override int FragmentLayout => Resource.Layout.fragment_verify_contact_info;

        /// <summary>
        /// Each id must exist in fragment_verify_contact_info, because the fields found here are
        /// dereferenced later in bindings and accessibility setup.
        /// </summary>
        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _verifyContactCardLayout, Resource.Id.verify_contact_card);
            view.FindView(ref _verifyContactCardTitle, Resource.Id.details_card_title);
            view.FindView(ref _verifyContactCardValue, Resource.Id.details_card_value);
            view.FindView(ref _verifyContactCardSubtext, Resource.Id.details_card_subtext);

            view.FindView(ref _sendVerificationCodeLayout, Resource.Id.send_verification_code_section_layout);
            view.FindView(ref _selectableGroupCard, Resource.Id.selectable_group_card);
            view.FindView(ref _verifyPhoneSelectableView, Resource.Id.send_code_type_selectable_view);
            view.FindView(ref _sendVerificationCodeButton, Resource.Id.send_verification_code_button);

            view.FindView(ref _validateCodeLayout, Resource.Id.validate_section_layout);
            view.FindView(ref _validateCodeField, Resource.Id.verification_code_field);
            view.FindView(ref _validateCodeButton, Resource.Id.verify_button);
            view.FindView(ref _codeResendButton, Resource.Id.validate_resend_button);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel,
                   vm => vm.DetailCardAccessibleDescription,
                   v => v._verifyContactCardLayout.ContentDescription);

            this.OneWayBind(ViewModel,
                vm => vm.VerificationCodeMessageText,
                v => v._verifyContactCardTitle.Text);

            this.OneWayBind(ViewModel,
                vm => vm.ContactInfoValue,
                v => v._verifyContactCardValue.Text);

            this.OneWayBind(ViewModel,
                vm => vm.VerificationCodeSubText,
                v => v._verifyContactCardSubtext.Text);

            // HasSendVerificationSection drives three visibilities. The subtext and the validate
            // layout use IsGoneConverter, while the send layout uses IsVisibleConverter. As the
            // flag changes, the screen swaps from the send step to the validate step.
            this.OneWayBind(ViewModel,
                vm => vm.HasSendVerificationSection,
                v => v._verifyContactCardSubtext.Visibility,
                new IsGoneConverter());

            // Send Verification Code Section
            this.OneWayBind(ViewModel,
                vm => vm.HasSendVerificationSection,
                v => v._sendVerificationCodeLayout.Visibility,
                new IsVisibleConverter());

            // The path runs through SendVerficationCodeSectionViewModel, so ReactiveUI rebinds if
            // that nested view model is replaced, not only when its property changes.
            this.OneWayBind(ViewModel,
                vm => vm.SendVerficationCodeSectionViewModel.MobileNumberVerificationSelectableViewModel,
                v => v._verifyPhoneSelectableView.ViewModel);

            this.OneWayBind(ViewModel,
                vm => vm.SendVerficationCodeSectionViewModel.HasContactTypeSelectableGroup,
                v => v._verifyPhoneSelectableView.Visibility,
                new IsVisibleConverter());

            this.OneWayBind(ViewModel,
                vm => vm.SendVerficationCodeSectionViewModel.SendVerificationCodeButtonText,
                v => v._sendVerificationCodeButton.Text);

            // BindCommand runs the command on click and ties the button's enabled state to the
            // command's CanExecute.
            this.BindCommand(ViewModel,
                vm => vm.SendVerficationCodeSectionViewModel.SendVerificationCodeCommand,
                v => v._sendVerificationCodeButton);

            this.OneWayBind(ViewModel,
              vm => vm.HasSendVerificationSection,
              v => v._validateCodeLayout.Visibility,
              new IsGoneConverter());

            // The field gets its own view model, so validation state for the entered code lives in
            // that child view model, not in this fragment.
            this.OneWayBind(ViewModel,
               vm => vm.ValidateVerificationCodeSectionViewModel.VerificationCodeViewModel,
               v => v._validateCodeField.ViewModel);


            // Validate Verification Code Section
            this.OneWayBind(ViewModel,
                vm => vm.ValidateVerificationCodeSectionViewModel.VerifyButtonText,
                v => v._validateCodeButton.Text);

            this.OneWayBind(ViewModel,
                vm => vm.ValidateVerificationCodeSectionViewModel.ResendCodeButtonText,
                v => v._codeResendButton.Text);

            this.BindCommand(ViewModel,
                vm => vm.ValidateVerificationCodeSectionViewModel.VerifyCodeCommand,
                v => v._validateCodeButton);

            this.BindCommand(ViewModel,
                vm => vm.ValidateVerificationCodeSectionViewModel.ResendCodeCommand,
                v => v._codeResendButton);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // The up arrow is drawn with the close icon, so its spoken label is set to the
            // localized Close text to match.
            SupportActionBar.SetHomeActionContentDescription(LocalizedStrings.Alert_Close);

            // The card is announced as one element using the ContentDescription bound from
            // DetailCardAccessibleDescription. Its three text children are excluded so screen
            // readers do not read the same content twice.
            _verifyContactCardLayout.ImportantForAccessibility = ImportantForAccessibility.Yes;

            _verifyContactCardTitle.ImportantForAccessibility = ImportantForAccessibility.No;
            _verifyContactCardValue.ImportantForAccessibility = ImportantForAccessibility.No;
            _verifyContactCardSubtext.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // These callbacks let the view model move focus and dismiss the screen without holding
            // view references. Until this method runs, they are not set by this class.
            ViewModel.AccessibilityFocusToDetailsCard = OnAccessibilityFocusToDetailsCard;
            ViewModel.ValidateVerificationCodeSectionViewModel.AccessibilityFocusToCodeEntry = OnAccessibilityFocusToCodeEntry;
            ViewModel.Dismiss = NavigateToSettingsHome;
        }

        private void OnAccessibilityFocusToDetailsCard()
        {
            // Focus waits briefly before landing on the whole details card rather than on one of
            // its children.
            AccessibilityUtil.Focus(_verifyContactCardLayout, delayTime: 450);
        }

        private void OnAccessibilityFocusToCodeEntry()
        {
            // Focus goes to the inner edit text rather than the wrapper view, with a longer delay
            // than the card uses.
            AccessibilityUtil.Focus(_validateCodeField.TextInputEditText, delayTime: 2000);
        }

        private void NavigateToSettingsHome()
        {
            // Dismissing does not pop this fragment. It starts DashboardActivity from the intent
            // that ReturnIntent builds for this context.
            StartActivity(DashboardActivity.ReturnIntent(Context));
        }
    }
}
