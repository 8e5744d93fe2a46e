/*
 * Converts a TextColorType by applying the matching theme-based text color to the TextView given
 * at construction. The result is that same view, changed in place.
 */
using Android.Widget;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Converters
{
    public class TextColorTypeConverter : BaseConverter<TextColorType, TextView>
    {
        readonly TextView _textView;
        public TextColorTypeConverter(TextView textView)
        {
            _textView = textView;
        }

        protected override TextView Convert(TextColorType fromValue, object conversionHint)
        {
            _textView.SetThemeBasedTextColorType(fromValue);
            return _textView;
        }
    }
}
