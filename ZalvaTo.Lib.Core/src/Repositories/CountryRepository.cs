/*
 * Looks up countries by name through the app client and unwraps the returned DTO into its
 * Countries list, without caching.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class CountryRepository : ICountryRepository
    {
        private readonly IAppClient _appClient;

        public CountryRepository(IAppClient appClient)
        {
            _appClient = appClient;
        }

        public async Task<IList<Country>> FindCountries(string countryName)
        {
            // A null DTO from the client would throw on the next line when Countries is read.
            CountriesDTO countries = await _appClient.FindCountries(countryName);
            return countries.Countries;
        }
    }
}
