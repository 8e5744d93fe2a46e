/*
 * Abstract input row that inflates the input_text_field layout, adds it as a child and wires the
 * inner edit text's text and focus events to subclass hooks. Validate gathers error strings from
 * the subclass's ValidationLogic through the ErrorValidation delegate and can show them on the
 * layout. It also sets IsValid, which raises ValidationChanged only when the value flips.
 * Subclasses override Initialize and must call the base first.
 */
using System;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;

namespace ZalvaTo.App.Droid.TextFields
{
	public abstract class ValidatableInputField : RelativeLayout
	{
		#region Private Fields
		private bool _isValid;
		#endregion

		#region Protected Fields
		/// <summary>
		/// True only while UpdateText assigns the text. TextChanged fires synchronously during that
		/// assignment, so handlers can read it to tell code edits from typing.
		/// </summary>
		protected bool _programmaticChange;
		protected RelativeLayout _container;
		protected AccessibleTextInputLayout _editLayout;
		public TextInputEditText _editText;
		protected Func<string[]> ErrorValidation;
		#endregion

		#region Events
		public EventHandler ValidationChanged;
		#endregion

		#region Properties
		/// <summary>
		/// _isValid starts false, so a first invalid result raises nothing, while a first valid one
		/// raises ValidationChanged with null event args.
		/// </summary>
		public bool IsValid
		{
			get => _isValid;
			private set
			{
				if (_isValid != value)
				{
					_isValid = value;
					if (ValidationChanged != null)
					{
						ValidationChanged(this, null);
					}
				}
			}
		}
		#endregion

		#region Constructors
		public ValidatableInputField(Context context) : base(context)
		{
			Initialize();
		}

		public ValidatableInputField(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public ValidatableInputField(Context context, IAttributeSet attrs, int defStyle)
		  : base(context, attrs, defStyle)
		{
			Initialize();
		}
		#endregion

		#region Event Handlers
		public abstract void TextChanged(object sender, TextChangedEventArgs e);

		protected void Text_FocusChange(object sender, View.FocusChangeEventArgs e)
		{
			if (!e.HasFocus)
			{
				EditingEnded();
				return;
			}
			EditingStarted();
		}
		#endregion

		#region Initializers
		protected virtual void Initialize()
		{
			LayoutInflater service = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
			// Inflated with no parent and then added explicitly. This runs from the constructor,
			// so subclass overrides execute before their own constructor bodies run.
			_container = service.Inflate(Resource.Layout.input_text_field, null) as RelativeLayout;
			_editLayout = _container.FindViewById<AccessibleTextInputLayout>(Resource.Id.container_text_input_layout);
			_editText = _container.FindViewById<TextInputEditText>(Resource.Id.container_text_input_edit_text);
			AddView(_container);
			_editText.TextChanged += TextChanged;
			_editText.FocusChange += Text_FocusChange;
			ErrorValidation = ValidationLogic;
		}
		#endregion

		#region UI Updaters
		protected void UpdateText(string newText)
		{
			_programmaticChange = true;
			_editText.Text = newText;
			_programmaticChange = false;
		}

		protected void ClearError()
		{
			_editLayout.ErrorEnabled = false;
			_editLayout.Error = string.Empty;
		}
		#endregion

		#region Public Functions
		public string[] Validate(bool showError = true)
		{
			var error = GenerateErrorStrings();
			var isValid = error.Length == 0;
			if (showError)
			{
				// Errors are joined with commas, e.g. ["a","b"] shows "a,b". An empty array sets
				// an empty error and disables it.
				_editLayout.Error = string.Join(",", error);
				_editLayout.ErrorEnabled = !isValid;
			}
			IsValid = isValid;
			return error;
		}
		#endregion

		#region Private Functions

		protected virtual string[] GenerateErrorStrings()
		{
			return ErrorValidation();
		}

		protected abstract void EditingStarted();
		protected abstract void EditingEnded();
		protected abstract string[] ValidationLogic();
		#endregion
	}
}
