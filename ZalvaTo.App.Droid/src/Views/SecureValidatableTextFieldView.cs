/*
 * Displays a password text field bound to a ValidatableTextFieldViewModel, with the text masked
 * and a visibility toggle button. The view model's text, placeholder, error message, error state
 * and enabled flag flow into the Material input layout through bindings, and the text also flows
 * back. The view hands the view model callbacks for focus, length limit and cursor placement.
 * Focus changes drive the hint, optional validation and a focus event, and taps on the toggle
 * (real or via accessibility) report the requested visibility back to the view model.
 */
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Content.Res;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Google.Android.Material.TextField;
using ReactiveUI;
using ZalvaTo.App.Droid.AccessibilityDelegates;
using ZalvaTo.App.Droid.Components.TextFields;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Internals = Google.Android.Material.Internal;

namespace ZalvaTo.App.Droid.Views;

public class SecureValidatableTextFieldView : BaseLinearLayout<ValidatableTextFieldViewModel>, 
  View.IOnTouchListener, 
  View.IOnFocusChangeListener, 
  IAccessibilityDelegate
{
  /// <summary>
  /// Password toggle button inside the input layout, looked up by id in FindViews; it may be
  /// absent, which the null-conditional calls in SetupControls allow for.
  /// </summary>
  private Internals.CheckableImageButton _checkableImageButton;

  public SMAPasswordInputLayout TextInputWrapper;
  public SMAInputEditText TextInputEditText;

  public SecureValidatableTextFieldView(Context context) : base(context)
  {
    LayoutInflater.From(context).Inflate(Resource.Layout.text_field_view_secure, this);
  }

  public SecureValidatableTextFieldView(Context context, IAttributeSet attrs) : base(
    context, attrs)
  {
    LayoutInflater.From(context).Inflate(Resource.Layout.text_field_view_secure, this);
  }

  protected override void FindViews(View view)
  {
    base.FindViews(view);

    view.FindView(ref TextInputWrapper, Resource.Id.textInputWrapper);
    view.FindView(ref TextInputEditText, Resource.Id.textInputEditText);
    view.FindView(ref _checkableImageButton, Resource.Id.text_input_password_toggle);
  }

  protected override void SetupBindings()
  {
    base.SetupBindings();

    this.OneWayBind(ViewModel, vm => vm.PlaceholderText, v => v.TextInputWrapper.Hint);
    // The error text is bound to ErrorFormatted as a char sequence through the converter, while
    // ErrorEnabled below controls whether it shows.
    this.OneWayBind(ViewModel, vm => vm.ValidationFailMessage, v => v.TextInputWrapper.ErrorFormatted, new StringToICharSequenceConverter(TextInputWrapper.ErrorFormatted));
    this.OneWayBind(ViewModel, vm => vm.HasFailedValidation, v => v.TextInputWrapper.ErrorEnabled);
    this.OneWayBind(ViewModel, vm => vm.IsEnabled, v => v.TextInputWrapper.Enabled);
    this.Bind(ViewModel, vm => vm.TextValue, v => v.TextInputWrapper.EditText.Text);
  }

  protected override void StyleControls()
  {
    base.StyleControls();

    TextInputWrapper.SetPasswordVisibilityToggleTintList(new ColorStateList(
      new[]
      {
        new int[] { Android.Resource.Attribute.StateEnabled }
      }, new[]
      {
        ContextCompat.GetColor(Context, Resource.Color.colorBodyCopy)
      }
    ));
    // The input type comes from the view model, and the transformation method set next masks the
    // characters shown.
    TextInputWrapper.EditText.InputType = TextFieldTypeUtil.DetermineTextFieldType(ViewModel.TextFieldInputType);
    TextInputWrapper.EditText.TransformationMethod = PasswordTransformationMethod.Instance;
    // Places the cursor after any text already present, so editing continues at the end.
    TextInputWrapper.EditText.SetSelection(TextInputWrapper.EditText.Text.Length);
  }

  protected override void SetupActions()
  {
    base.SetupActions();

    // These callbacks let the view model ask the view to take focus, reapply the length limit or
    // move the cursor, without holding the Android views itself.
    ViewModel.OnUpdateScreenFocus = UpdateScreenFocus;
    ViewModel.OnMaxTextLength = MaxTextLength;
    ViewModel.OnSetTextfieldCursorFocusToEnd = SetTextfieldCursorFocusToEnd;

    TextInputEditText.OnFocusChangeListener = this;
  }

  protected override void SetupControls()
  {
    base.SetupControls();

    _checkableImageButton?.SetOnTouchListener(this);
    _checkableImageButton?.SetAccessibilityDelegate(
      new ClickEventAccessibilityDelegate(this)
    );

    // A limit of zero or less installs no filter; SetFilters replaces the field's whole filter
    // list with the single length filter.
    if (ViewModel.MaxEntryLength > 0)
    {
      TextInputWrapper.EditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(ViewModel.MaxEntryLength) });
    }
  }

  protected override void SetupAccessibility()
  {
    base.SetupAccessibility();
    // Hides the wrapper layout from accessibility services.
    TextInputWrapper.ImportantForAccessibility = ImportantForAccessibility.No;
  }

  public void AnnounceErrorForPopulatedText()
  {
    // Announces the validation message only when the field holds text; an empty field announces
    // nothing.
    if (!string.IsNullOrEmpty(TextInputWrapper.EditText.Text))
    {
      AnnounceForAccessibility(ViewModel.ValidationFailMessage);
    }
  }

  /// <summary>
  /// Sets the Text Field focus.
  /// </summary>
  private void UpdateScreenFocus()
  {
    TextInputWrapper.RequestFocus();
  }

  private void SetTextfieldCursorFocusToEnd()
  {
    TextInputWrapper.EditText.SetSelection(TextInputWrapper.EditText.Length());
  }

  public void OnFocusChange(View v, bool hasFocus)
  {
    // On gaining focus, the view model may clear the text first, then the hint is shown and
    // listeners are told focus was gained.
    if (hasFocus)
    {
      // Clears text, when focused, if that's desired
      ViewModel.PotentiallyDeleteTextValueOnFirstFocus();
      
      TextInputEditText.Hint = ViewModel.HintTextMessage;

      // emit that we have gained focus
      ViewModel.OnFocusChanged?.Invoke(ViewModel, true);
    }
    else
    {
      // On losing focus, the hint is cleared and, if automatic validation is on, validation runs
      // before listeners get the focus-lost event, so they see the result.
      TextInputEditText.Hint = string.Empty;
      if (ViewModel.AutomaticValidation)
      {
        ViewModel.Validate();
      }
      ViewModel.OnFocusChanged?.Invoke(ViewModel, false);
    }
  }

  public void MaxTextLength()
  {
    if (ViewModel.MaxEntryLength > 0)
    {
      TextInputWrapper.EditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(ViewModel.MaxEntryLength) });
    }
  }

  public bool OnTouch(View v, MotionEvent e)
  {
    // Reacts to a finger lift, or to action value 255, which equals MotionEventActions.Mask, the
    // action of the synthetic event from OnViewClickedViaAccessibility.
    if (e.Action == MotionEventActions.Up || (int)e.Action == 255)
    {
      ViewModel.ShowOrHidePassword(!_checkableImageButton.Checked);
    }

    // Returning false leaves the event for the button's own handling, so the value passed above is
    // the opposite of the button's state before that handling.
    return false;
  }

  public void OnViewClickedViaAccessibility(View view)
  {
    // Sends a synthetic touch with the Mask action at the current uptime, so an accessibility
    // click goes through OnTouch like a real tap.
    view.DispatchTouchEvent(MotionEvent.Obtain(Android.OS.SystemClock.UptimeMillis(), Android.OS.SystemClock.UptimeMillis(), MotionEventActions.Mask, 0, 0, MetaKeyStates.None));
  }
}
