/*
 * A drop-down over Int32 values built on BaseDropDownView; both constructors only forward to the
 * base, with null attributes when created from code.
 */
using System;
using Android.Content;
using Android.Util;

namespace ZalvaTo.App.Droid.Views
{
    public class DataNotificationsDropDownView : BaseDropDownView<Int32>
    {
        public DataNotificationsDropDownView(Context context) : base(context, null)
        {
        }

        public DataNotificationsDropDownView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
