/*
 * Binding converter turning a fraction into a rounded whole percentage.
 */
using System;
using ReactiveUI;
using Splat;

namespace ZalvaTo.Lib.Core.Converters
{
    using System;

    public class FloatToPercentageConverter : BaseConverter<float, int>
    {
        protected override int Convert(float fromValue, object conversionHint)
        {
            // Math.Round rounds halves to even: 0.125 gives 12.5, then 12.
            return (int)Math.Round((fromValue * 100));
        }
    }
}
