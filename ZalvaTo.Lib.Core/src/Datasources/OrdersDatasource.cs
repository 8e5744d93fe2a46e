/*
 * Adapts a list of order summaries into cell view models; callers read Count and request a cell or
 * creation date per position. Each cell carries an "Order #" label, the full date and the dollar
 * total, with dividers at the first and last positions. Taps report the order number through the
 * supplied callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.Datasources
{
    public class OrdersDatasource
    {
        private readonly IList<OrderSummary> _orders;

        public OrdersDatasource(IList<OrderSummary> orders)
        {
            // Null input becomes an empty list, so Count returns 0 instead of throwing.
            _orders = orders ?? new List<OrderSummary>();
        }

        public int Count => _orders.Count;

        public DateTime? GetCreatedDate(int pos)
        {
            var order = _orders.ElementAt(pos);
            return order.CreatedDate;
        }

        public BaseViewModel GetCellViewModel(int position, Action<string, int> onOrderSelected)
        {
            var order = _orders[position];
            var topCellNeedsDivider = position == 0;
            var bottomCellNeedsDivider = position == _orders.Count - 1;
            var orderNumberString = $"Order #{order.OrderNumber}";
            var dateString = order.CreatedDate.ToFullDateString();
            var amountString = order.OrderTotal.ToAmountWithDollarSignString();

            // Taps report the order number and a one-based position; for example, index 2 reports
            // 3.
            var orderCell = new FourElementViewModel(orderNumberString,
                                                        dateString,
                                                        amountString,
                                                        topCellNeedsDivider,
                                                        bottomCellNeedsDivider)
            {
                OnElementSelected = () => onOrderSelected?.Invoke(order.OrderNumber, position + 1)
            };

            return orderCell;
        }
    }
}
