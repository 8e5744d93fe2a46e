/*
 * Formats a raw phone number string; the international flag defaults to false.
 */
using System;

namespace ZalvaTo.Lib.Core.Providers.Interfaces
{
    public interface IPhoneNumberFormatProvider
    {
        String Format(String raw, bool isInternational = false);
    }
}
