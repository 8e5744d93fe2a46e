/*
 * Binding converter that returns the negation of its bool input.
 */
namespace ZalvaTo.Lib.Core.Converters
{
    public class ReverseBoolConverter : BaseConverter<bool, bool>
    {
        protected override bool Convert(bool fromValue, object conversionHint)
        {
            return !fromValue;
        }
    }
}
