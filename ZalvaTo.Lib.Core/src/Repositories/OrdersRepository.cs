/*
 * Reads the order list and single orders through the session cache. The list uses the default
 * expiration and one fixed key, while each order number gets its own key with the short
 * expiration.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class OrdersRepository : IOrdersRepository
    {
        private const string OrdersKey = "OrdersRepository:Orders";
        private const string OrderByNumberKey = "OrdersRepository:OrderByNumber";

        private readonly ICacheProvider _sessionCache;
        private readonly IAppClient _appClient;

        public OrdersRepository(ICacheManager cacheManager, IAppClient appClient)
        {
            _sessionCache = cacheManager.SessionCache;
            _appClient = appClient;
        }

        public Task<IList<OrderSummary>> GetAllOrders()
        {
            return _sessionCache.GetOrFetchObject(
                OrdersKey,
                async () => {
                    OrderSummariesDTO orderSummariesDto = await _appClient.GetOrdersList();
                    // A null DTO from the client yields an empty list, which is what goes back to
                    // the cache. A DTO whose Orders is null still returns null.
                    if (orderSummariesDto == null) {
                        return new List<OrderSummary>();
                    }

                    return orderSummariesDto.Orders;
                },
                _sessionCache.CreateDefaultExpirationOffset?.Invoke()
            );
        }

        public Task<OrderDTO> GetOrderByOrderNumber(string orderNumber)
        {
            return _sessionCache.GetOrFetchObject(
                OrderByNumberKey + "_" + orderNumber,
                async () => await _appClient.GetOrderByOrderNumber(orderNumber),
                _sessionCache.CreateShortExpirationOffset?.Invoke()
            );
        }

        public void InvalidateCache()
        {
            // Clears cached single-order DTOs by type; the order summary list under OrdersKey is a
            // different type and is not removed here.
            _sessionCache.DeleteAll<OrderDTO>();
        }
    }
}
