/*
 * Turns a string into an ICharSequence for Android views by wrapping it in a new SpannableString
 * on each conversion; null and empty input both produce an empty one.
 */
using Android.Text;
using Java.Lang;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.App.Droid.Converters
{
    public class StringToICharSequenceConverter : BaseConverter<string, ICharSequence>
    {
        private ICharSequence _spannableString;

        public StringToICharSequenceConverter(ICharSequence spannableString)
        {
            _spannableString = spannableString;
        }
        protected override ICharSequence Convert(string fromValue, object conversionHint)
        {
            if(!string.IsNullOrEmpty(fromValue))
            {
                // The field is replaced on every call, so the object returned is always the one
                // built by this call.
                _spannableString = new SpannableString(fromValue);
            }
            else
            {
                _spannableString = new SpannableString(string.Empty);
            }
            return _spannableString;
        }
    }
}
