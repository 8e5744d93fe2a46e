/*
 * Runs a modal feedback form whose title, description, multiline text field and category drop-down
 * take their values and child view models one way from the view model. Each text edit runs
 * AfterTextChanged, which trims whitespace-only input, fails validation once the counter limit is
 * reached, refreshes the count label's accessibility description and enables or dims the save
 * button. Validation failures are announced through accessibility, and dismissal finishes the
 * hosting activity.
 */
using ReactiveUI;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using Android.OS;
using Android.Views;
using Android.Text;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.App.Droid.Extensions;
using AndroidX.Lifecycle;
using Google.Android.Material.TextField;
using Android.Util;
using ZalvaTo.App.Droid.Utils;
using System.Reactive.Linq;

namespace ZalvaTo.App.Droid.Fragments
{
    public class CustomerFeedbackFormFragment : ModalFragment<CustomerFeedbackFormViewModel>
    {
        private CustomerFeedbackDropDownView _feedbackDropDownView;
        private MultilineValidatableTextFieldView _multilineTextField;
        private BodyTextView _feedbackDescription;
        private Title2TextView _feedbackTitle;

        /// <summary>
        /// Alpha on the 0–255 scale that SetAlpha takes: 51 dims the save icon to 20% opacity while
        /// the text is invalid, and 255 makes it fully opaque.
        /// </summary>
        private const int _alphaValueInactive = 51;
        private const int _alphaValueActive = 255;

        protected override bool IsScreenDismissable => false;

        public static CustomerFeedbackFormFragment NewInstance()
        {
            return new CustomerFeedbackFormFragment();
        }

        protected override bool DisplaysUpArrow => true;
        protected override int FragmentLayout => Resource.Layout.fragment_customer_feedback_form;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _feedbackTitle, Resource.Id.feedback_title);
            view.FindView(ref _feedbackDescription, Resource.Id.feedback_description);
            view.FindView(ref _multilineTextField, Resource.Id.feedback_multiline_text_field);
            view.FindView(ref _feedbackDropDownView, Resource.Id.feedback_drop_down);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.ShareYourFeedbackTitle, v => v._feedbackTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.ShareYourFeedbackMessage, v => v._feedbackDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.CustomerFeedbackTextFieldViewModel, v => v._multilineTextField.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.FeedbackCategoryDropDownViewModel, v => v._feedbackDropDownView.ViewModel);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            _feedbackTitle.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _feedbackDescription.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Routes view-model validation failures to a spoken announcement of the text field's
            // failure message.
            ViewModel.OnFailedValidation = OnFailedValidation;
            // The form stays open on save until the thank-you alert is confirmed.
            ViewModel.OnDismiss = Activity.Finish;
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Hooks every edit so that validation, the count label description and the save button
            // all follow the typed text.
            _multilineTextField.TextInputWrapper.EditText.AfterTextChanged += AfterTextChanged;

            // Sets the description once at setup so it is already correct before the first edit.
            UpdateCountLabelContentDescription();
        }

        private void OnFailedValidation()
        {
            AccessibilityUtil.Announce(Context, ViewModel.CustomerFeedbackTextFieldViewModel.ValidationFailMessage);
        }

        private void UpdateCountLabelContentDescription()
        {
            // The count label can be null, so the description is only set when it exists.
            if (_multilineTextField.GetCountLabel() != null)
            {
                _multilineTextField.GetCountLabel().ContentDescription = ViewModel.CustomerFeedbackTextFieldViewModel.TextCountAccessibilityMessage;
            }
        }

        private void AfterTextChanged(object sender , AfterTextChangedEventArgs e)
        {
            // Only text that is null, empty or all whitespace goes to TrimText; text with any
            // visible character is left as typed.
            if (string.IsNullOrWhiteSpace(ViewModel.CustomerFeedbackTextFieldViewModel.TextValue))
            {
                ViewModel.CustomerFeedbackTextFieldViewModel.TrimText();
            }
            
            // Reaching the limit exactly already counts: with a counter maximum of 500, typing the
            // 500th character calls FailValidation.
            if (_multilineTextField.TextInputWrapper.EditText.Text.Length >= _multilineTextField.TextInputWrapper.CounterMaxLength)
            {
                ViewModel.FailValidation();
            }

            UpdateCountLabelContentDescription();
            // The button state is recomputed after every edit, not only when validity changes.
            SetButtonColorAndState();
        }

        private void SetButtonColorAndState()
        {
            // The null-conditional calls do nothing while _saveMenuButton is null, so the button
            // keeps its previous state.
            if (ViewModel.CustomerFeedbackTextFieldViewModel.IsTextValid)
            {
                _saveMenuButton?.SetEnabled(true);
                _saveMenuButton?.Icon.SetAlpha(_alphaValueActive);
            }
            else
            {
                _saveMenuButton?.SetEnabled(false);
                _saveMenuButton?.Icon.SetAlpha(_alphaValueInactive);
            }

        }
    }
}
