/*
 * A drop-down with a hint label over FeedbackCategoryItem values; both constructors only forward
 * to the base, with null attributes when created from code.
 */
using Android.Content;
using Android.Util;
using ZalvaTo.App.Droid.CustomViews;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Views
{
    public class CustomerFeedbackDropDownView : DropDownWithHintLabelView<FeedbackCategoryItem>
    {
        public CustomerFeedbackDropDownView(Context context) : base(context, null)
        {
        }

        public CustomerFeedbackDropDownView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
