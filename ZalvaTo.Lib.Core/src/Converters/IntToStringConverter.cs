/*
 * Binding converter that renders an int with its culture-sensitive ToString.
 */
namespace ZalvaTo.Lib.Core.Converters
{
    public class IntToStringConverter : BaseConverter<int, string>
    {
        protected override string Convert(int fromValue, object conversionHint)
        {
            return fromValue.ToString();
        }
    }
}
