/*
 * Finds international rates for a country id, returning a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IInternationalRatesRepository
    {
        Task<IList<InternationalRates>> FindInternationalRates(string countryId);
    }
}
