/*
 * Base for ReactiveUI binding converters: subclasses supply only the typed Convert step, and
 * affinity is a flat 100 for any type pair.
 */
using System;
using ReactiveUI;
using Splat;

namespace ZalvaTo.Lib.Core.Converters
{
    using System;

    public abstract class BaseConverter<TFrom, TTo> : IBindingTypeConverter, IEnableLogger
    {
        public int GetAffinityForObjects(Type fromType, Type toType)
        {
            return 100;
        }

        protected abstract TTo Convert(TFrom fromValue, object conversionHint);

        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            // The cast is unchecked, so an input of the wrong type throws; otherwise success is
            // always reported.
            result = this.Convert((TFrom)from, conversionHint);
            return true;
        }
    }
}
