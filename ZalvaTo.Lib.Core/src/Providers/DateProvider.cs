/*
 * Supplies the current local date and time from the system clock.
 */
using System;
using ZalvaTo.Lib.Core.Providers.Interfaces;

namespace ZalvaTo.Lib.Core.Providers
{
    public class DateProvider : IDateProvider
    {
        public DateTime Today => DateTime.Today;

        public DateTime Now => DateTime.Now;
    }
}
