/*
 * Supplies a CultureInfo through one get-only property.
 */
using System.Globalization;

namespace ZalvaTo.Lib.Core.Providers.Interfaces
{
    public interface ICultureInfoProvider
    {
        CultureInfo CultureInfo { get; }
    }
}
