/*
 * Provides historic bill statement overview access with cache invalidation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IHistoricBillStatementOverviewRepository
    {
        Task<Lib.Core.DTOs.HistoricBillStatementOverviewDTO> GetHistoricBillStatementOverviewDTO();

        void InvalidateCache();

        /// <summary>
        /// The obsolete form returns a list of models, while GetHistoricBillStatementOverviewDTO,
        /// which callers are pointed to, returns a single DTO.
        /// </summary>
        [Obsolete("GetHistoricBillStatementOverviews_Deprecated is deprecated. Please use GetHistoricBillStatementOverviewDTO instead.")]
        Task<IList<HistoricBillStatementOverview>> GetHistoricBillStatementOverviews_Deprecated();
    }
}
