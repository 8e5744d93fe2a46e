/*
 * Returns the countries that match a country-name search string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface ICountryService
    {
        Task<IList<Country>> SearchCountries(string countryName);
    }
}
