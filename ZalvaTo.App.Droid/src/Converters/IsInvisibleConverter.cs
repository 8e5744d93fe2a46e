/*
 * Maps a bool to visibility: true shows the view, and false makes it Invisible, which hides it but
 * keeps its layout space.
 */
using Android.Views;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.App.Droid.Converters
{
    public class IsInvisibleConverter : BaseConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool fromValue, object conversionHint = null)
        {
            if (fromValue == false)
            {
                return ViewStates.Invisible;
            }
            return ViewStates.Visible;
        }
    }
}
