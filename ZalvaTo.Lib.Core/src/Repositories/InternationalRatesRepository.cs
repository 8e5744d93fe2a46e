/*
 * Looks up international rates for a country ID through the app client and returns the response
 * DTO's InternationalRates list, with no caching.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class InternationalRatesRepository : IInternationalRatesRepository
    {
        private readonly IAppClient _appClient;

        public InternationalRatesRepository(IAppClient appClient)
        {
            _appClient = appClient;
        }

        public async Task<IList<InternationalRates>> FindInternationalRates(string countryId)
        {
            // A null response would throw when its list is read on the next line.
            InternationRatesResponseDTO rates = await _appClient.FindInternationalRates(countryId);
            return rates.InternationalRates;
        }
    }
}
