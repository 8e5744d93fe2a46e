/*
 * A drop-down view for RecordLogPlanType values whose behaviour comes entirely from
 * BaseDropDownView. Its constructors only pass the context and attributes through.
 */
using Android.Content;
using Android.Util;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Views
{
    public class RecordLogDropDownView : BaseDropDownView<RecordLogPlanType>
    {
        public RecordLogDropDownView(Context context) : this(context, null) { }

        public RecordLogDropDownView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }
    }
}
