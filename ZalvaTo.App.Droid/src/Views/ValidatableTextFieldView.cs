/*
 * Android input field for a ValidatableTextFieldViewModel. It binds the view model's placeholder,
 * error message, error flag and enabled state one way onto the Material input layout, and binds
 * the text both ways. The view model moves focus and the caret through delegates that this view
 * assigns to it. Focus events come back through OnFocusChange, which may clear the text, shows or
 * hides the hint, may validate and then notifies the view model's listener.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Google.Android.Material.TextField;
using Java.Lang;
using ZalvaTo.App.Droid.Components.TextFields;
using ZalvaTo.App.Droid.Converters;

namespace ZalvaTo.App.Droid.Views
{
    public class ValidatableTextFieldView : BaseLinearLayout<ValidatableTextFieldViewModel>, View.IOnFocusChangeListener
    {
        // View controls
        public SMAInputLayout TextInputWrapper;
        public SMAInputEditText TextInputEditText;

        public ValidatableTextFieldView(Context context) : base(context)
        {
            // Passing true attaches the inflated controls to this layout as its children.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_validatable_text_field, this, true);
        }

        public ValidatableTextFieldView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.view_validatable_text_field, this, true);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            // Assign view controls
            view.FindView(ref TextInputWrapper, Resource.Id.validatableTextFieldWrapper);
            // The bindings and setup code below dereference these fields, so they depend on this
            // lookup having filled them.
            view.FindView(ref TextInputEditText, Resource.Id.validatableTextFieldEdit);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // BINDINGS
            this.OneWayBind(ViewModel, vm => vm.PlaceholderText, v => v.TextInputWrapper.Hint);
            // The converter turns the string message into the character sequence type that
            // ErrorFormatted holds. It is built with the wrapper's ErrorFormatted value at the
            // moment the bindings are set up.
            this.OneWayBind(ViewModel, vm => vm.ValidationFailMessage, v => v.TextInputWrapper.ErrorFormatted, new StringToICharSequenceConverter(TextInputWrapper.ErrorFormatted));
            this.OneWayBind(ViewModel, vm => vm.HasFailedValidation, v => v.TextInputWrapper.ErrorEnabled);
            this.OneWayBind(ViewModel, vm => vm.IsEnabled, v => v.TextInputWrapper.Enabled);
            // This binding is two-way: typing updates TextValue, and a change to TextValue from
            // the view model rewrites the edit text.
            this.Bind(ViewModel, vm => vm.TextValue, v => v.TextInputEditText.Text);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model can request focus or cursor moves by invoking these delegates without
            // holding a reference to any Android view.
            ViewModel.OnUpdateScreenFocus = UpdateScreenFocus;
            ViewModel.OnSetTextfieldCursorFocusToEnd = SetTextfieldCursorFocusToEnd;
            // Registering this view as the listener routes the edit text's focus changes to
            // OnFocusChange below.
            TextInputEditText.OnFocusChangeListener = this;
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // set filter for max character length
            if (ViewModel.MaxEntryLength > 0)
            {
                // A MaxEntryLength of zero or less installs no filter, so length is unlimited. For
                // example, 10 installs a filter that rejects any character beyond the tenth.
                // SetFilters replaces whatever filter array the edit text already had.
                TextInputWrapper.EditText.SetFilters(new IInputFilter[] 
                {
                    new InputFilterLengthFilter(ViewModel.MaxEntryLength)
                });
            }

            TextInputWrapper.EditText.InputType = TextFieldTypeUtil.DetermineTextFieldType(ViewModel.TextFieldInputType);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // same with the descendance setting but this is needed for old android devices according to Google for it both to work
            TextInputWrapper.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        public void AnnounceErrorForPopulatedText()
        {
            // Nothing is announced for an empty field.
            if (!string.IsNullOrEmpty(TextInputWrapper.EditText.Text))
            {
                AnnounceForAccessibility(ViewModel.ValidationFailMessage);
            }
        }

        // updates Accessibility focus point on screen
        private void UpdateScreenFocus()
        {
            TextInputWrapper.RequestFocus();
        }

        private void SetTextfieldCursorFocusToEnd()
        {
            // Placing the selection at Length() puts the caret after the last character. For "abc"
            // the index is 3.
            TextInputWrapper.EditText.SetSelection(TextInputWrapper.EditText.Length());
        }


        /************************************************************/
        /*                    IOnFocusChangeListener                */
        /************************************************************/

        public void OnFocusChange(View v, bool hasFocus)
        {
            // On gaining focus, the possible text deletion happens before the hint is shown and
            // before listeners are told.
            if (hasFocus)
            {
                // if the textfield is selected after displaying a validation error then delete the text inside
                ViewModel.PotentiallyDeleteTextValueOnFirstFocus();
                TextInputEditText.Hint = ViewModel.HintTextMessage;

                ViewModel.OnFocusChanged?.Invoke(ViewModel, true);
            }
            else
            {
                // Clearing the hint on blur means the hint text only appears while the field has
                // focus.
                TextInputEditText.Hint = string.Empty;

                // if specified, validate after focus has been removed from the textfield
                if (ViewModel.AutomaticValidation)
                {
                    // Validation runs before OnFocusChanged is invoked, so that listener is called
                    // after validation has happened.
                    ViewModel.Validate();
                }

                ViewModel.OnFocusChanged?.Invoke(ViewModel, false);
            }
        }
    }
}
