/*
 * Maps a bool to view visibility in inverted form: false shows the view, and true hides it as
 * Gone, so it takes no layout space.
 */
using Android.Views;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.App.Droid.Converters
{
    public class IsGoneConverter : BaseConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool fromValue, object conversionHint = null)
        {
            if (fromValue == false)
            {
                return ViewStates.Visible;
            }

            return ViewStates.Gone;
        }
    }
}
