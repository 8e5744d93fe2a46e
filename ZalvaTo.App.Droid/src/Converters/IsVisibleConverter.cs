/*
 * Maps a bool to visibility: true shows the view, and false makes it Gone, which hides it and
 * gives up its layout space.
 */
using Android.Views;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.App.Droid.Converters
{
    public class IsVisibleConverter : BaseConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool fromValue, object conversionHint = null)
        {
            if (fromValue == false)
            {
                return ViewStates.Gone;
            }
            return ViewStates.Visible;
        }
    }
}
