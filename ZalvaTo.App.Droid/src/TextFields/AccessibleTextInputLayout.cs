/*
 * Text input layout that mirrors its hint into the inner EditText's content description, so
 * accessibility services read the hint as the field's label.
 */
using Android.Content;
using Android.Util;

using Google.Android.Material.TextField;

namespace ZalvaTo.App.Droid.TextFields
{
	public class AccessibleTextInputLayout : TextInputLayout
	{
		#region Properties
		public new string Hint 
		{ 
			get => base.Hint;
			set
			{
				base.Hint = value;
				// Reads back through the getter after setting, so the description matches what
				// base.Hint now returns.
				EditText.ContentDescription = Hint;
			}
		}
		#endregion

		#region  Constructors
		public AccessibleTextInputLayout(Context context) : base(context)
		{
			Initialize();
		}

		public AccessibleTextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public AccessibleTextInputLayout(Context context, IAttributeSet attrs, int defStyle)
		  : base(context, attrs, defStyle)
		{
			Initialize();
		}
		#endregion

		#region Initializers
		private void Initialize()
		{
		}
		#endregion
	}
}
