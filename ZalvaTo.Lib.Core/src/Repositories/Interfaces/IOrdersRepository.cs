/*
 * Gets all orders as summaries and a single order by order number as an OrderDTO, with cache
 * invalidation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IOrdersRepository
    {
        Task<IList<OrderSummary>> GetAllOrders();

        Task<OrderDTO> GetOrderByOrderNumber(string orderNumber);

        void InvalidateCache();
    }
}
