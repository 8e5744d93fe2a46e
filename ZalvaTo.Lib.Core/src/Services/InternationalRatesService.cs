/*
 * Passes a country id straight to the rates repository and hands back its task unawaited, so
 * results and errors come from the repository unchanged.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class InternationalRatesService : IInternationalRatesService
    {
        private readonly IInternationalRatesRepository _ratesRepository = DependencyContainer.Get<IInternationalRatesRepository>();

        public Task<IList<InternationalRates>> SearchInternationalRates(string countryId)
        {
            return _ratesRepository.FindInternationalRates(countryId);
        }
    }
}
