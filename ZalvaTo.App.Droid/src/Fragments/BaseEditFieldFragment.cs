/*
 * Provides a modal screen for editing one validated text field, generic over the view model so
 * derived screens supply their own. Options arrive in the argument bundle, and the title and text
 * field view model are bound one-way. View model callbacks announce validation errors, move focus
 * back to the field and keep the save button in step with the field's validity.
 */
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Android.Views;
using Android.Text;
using ReactiveUI;
using System.Reactive.Disposables;

namespace ZalvaTo.App.Droid.Fragments
{
    public class BaseEditFieldFragment<TViewModel> : ModalFragment<TViewModel> where TViewModel : BaseEditFieldViewModel
    {
        protected EditFieldOptions EditOptions;
        protected ValidatableTextFieldView ValidatableTextField;

        protected override void RetrieveArguments()
        {
            // Read under the name "EditOptions", so whoever builds the arguments must store the
            // options under that exact key.
            EditOptions = Arguments.GetArg<EditFieldOptions>(nameof(EditOptions));
        }

        protected override int FragmentLayout => Resource.Layout.edit_field_fragment;

        protected override bool DisplaysUpArrow => true;

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref ValidatableTextField, Resource.Id.editValidatableTextField);
        }

        /// <summary>
        /// Write-only; it sets the input type of the inner EditText and goes through
        /// ValidatableTextField, so FindViews must have run first.
        /// </summary>
        public InputTypes SetValidatableTextFieldValue
        {
            set => ValidatableTextField.TextInputWrapper.EditText.InputType = value;
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.ScreenTitle, v => v.Title);
            this.OneWayBind(ViewModel, vm => vm.TextFieldViewModel, v => v.ValidatableTextField.ViewModel);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The wrapper's own error message is removed from accessibility, and errors are
            // announced through OnFailedValidation instead.
            ValidatableTextField.TextInputWrapper.RemoveErrorAccessibilityMessage();
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            ViewModel.OnFailedValidation = () =>
            {
                // The error is announced before focus moves to the field.
                ValidatableTextField.AnnounceErrorForPopulatedText();
                ValidatableTextField.TextInputWrapper.Focus(true);
            };

            ViewModel.TextFieldViewModel.OnTextChanged = () =>
            {
                // Checked on every text change, so the save button always follows the current
                // validity, also when the menu is prepared again.
                SaveButtonEnabled(ViewModel.TextFieldViewModel.IsTextValid);
            };
        }
    }
}
