/*
 * Password entry field built on ValidatableInputField. It masks input, keeps the typed text in
 * Password and treats an empty value as invalid.
 */
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Util;

namespace ZalvaTo.App.Droid.TextFields
{
	public sealed class PasswordField : ValidatableInputField
	{
		#region Properties
		public string Password { get; set; }
		#endregion

		#region Constructors
		public PasswordField(Context context) : base(context)
		{
		}

		public PasswordField(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public PasswordField(Context context, IAttributeSet attrs, int defStyle)
		  : base(context, attrs, defStyle)
		{
		}
		#endregion

		#region UI Updaters
		public override void TextChanged(object sender, TextChangedEventArgs e)
		{
			// Acts only when the text differs from the stored copy. Validation then runs without
			// showing errors, so only IsValid and ValidationChanged react while typing.
			if (string.Compare(Password, _editText.Text) != 0)
			{
				ClearError();
				Password = _editText.Text;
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
			// base.Initialize must run first because it creates _editLayout and _editText. This
			// method itself runs from the base constructor, before this class's constructor
			// bodies.
			base.Initialize();
			Password = "";
			_editLayout.Hint = "Password";
			_editText.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
			_editText.TransformationMethod = PasswordTransformationMethod.Instance;
			_editLayout.PasswordVisibilityToggleEnabled = false;
		}
		#endregion

		#region Validation
		protected override string[] ValidationLogic()
		{
			if (string.IsNullOrEmpty(Password))
			{
				return new[] { "Password required" };
			}
			return new string[0];
		}
		#endregion
	}
}
