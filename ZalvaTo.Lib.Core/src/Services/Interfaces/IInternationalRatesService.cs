/*
 * Returns the international rates for a country ID; the result is a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IInternationalRatesService
    {
        Task<IList<InternationalRates>> SearchInternationalRates(string countryId);
    }
}
