/*
 * Searches countries by name asynchronously, returning a list of Country models.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface ICountryRepository
    {
        Task<IList<Country>> FindCountries(string countryName);
    }
}
