/*
 * Forwards country searches by name to the country repository, which is resolved from
 * DependencyContainer when the service is constructed; no filtering or sorting happens here.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;

namespace ZalvaTo.Lib.Core.Services
{
    public class CountryService : ICountryService
    {
        private readonly ICountryRepository _countryRepository;

        public CountryService()
        {
            _countryRepository = DependencyContainer.Get<ICountryRepository>();
        }

        public Task<IList<Country>> SearchCountries(string countryName)
        {
            return _countryRepository.FindCountries(countryName);
        }
    }
}
