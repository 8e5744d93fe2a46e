/*
 * Single-line username field built on ValidatableInputField that keeps the typed text in Username
 * and rejects an empty value.
 */
using Android.Content;
using Android.Text;
using Android.Util;

namespace ZalvaTo.App.Droid.TextFields
{
	public sealed class UsernameField : ValidatableInputField
	{
		#region Properties
		public string Username { get; set; }
		#endregion

		#region Constructors
		public UsernameField(Context context) : base(context)
		{
		}

		public UsernameField(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public UsernameField(Context context, IAttributeSet attrs, int defStyle)
		  : base(context, attrs, defStyle)
		{
		}
		#endregion

		#region UI Updaters
		public override void TextChanged(object sender, TextChangedEventArgs e)
		{
			// The text is compared against the stored copy, which starts empty. On a change,
			// errors are cleared and validation runs without display, updating only IsValid.
			if (string.Compare(Username, _editText.Text) != 0)
			{
				ClearError();
				Username = _editText.Text;
				Validate(false);
			}
		}

		protected override void EditingStarted()
		{
		}

		protected override void EditingEnded()
		{
		}
		#endregion

		#region Initializers
		protected override void Initialize()
		{
			base.Initialize();
			Username = "";
			_editLayout.Hint = "Username";
			_editText.SetSingleLine(true);
		}
		#endregion

		#region Validation
		protected override string[] ValidationLogic()
		{
			if (string.IsNullOrEmpty(Username))
			{
				// Shown only when Validate is called with showError true; the silent call in
				// TextChanged just marks the field invalid.
				return new[] { "Invalid Username" };
			}
			return new string[0];
		}
		#endregion
	}
}
