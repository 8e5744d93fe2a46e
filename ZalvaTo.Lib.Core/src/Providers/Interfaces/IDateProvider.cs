/*
 * Exposes today's date and the current time behind an interface.
 */
using System;

namespace ZalvaTo.Lib.Core.Providers.Interfaces
{
    public interface IDateProvider
    {
        DateTime Today { get; }
        DateTime Now { get; }
    }
}
