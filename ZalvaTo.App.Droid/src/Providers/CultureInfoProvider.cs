/*
 * Supplies a CultureInfo built from the language of the device's default Java locale, falling back
 * to English on failure.
 */
using ZalvaTo.Lib.Core.Providers.Interfaces;
using Java.Util;
using System;
using System.Globalization;
using System.Linq;

namespace ZalvaTo.App.Droid.Providers
{
    public class CultureInfoProvider : ICultureInfoProvider
    {
        private const string DefaultLocale = "en";

        public CultureInfo CultureInfo
        {
            get
            {
                try
                {
                    // Keeps the part before the first underscore, so a Locale.Default of "en_US"
                    // becomes "en".
                    return new CultureInfo(Locale.Default.ToString().Split('_').First());
                }
                catch (Exception e)
                {
                    Console.WriteLine($"{this.GetType().Name} - {e.Message}");
                    return new CultureInfo(DefaultLocale);
                }
            }
        }
    }
}
