/*
 * Turns a list of historic bill statements into cell view models for a UI list; callers read
 * Count, then ask for each position's cell or statement date. Each cell shows the full date and
 * the dollar-formatted balance. It gets edge dividers at the first and last positions, and it
 * reports taps through the callback passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.Datasources
{
    public class BillingHistoryDatasource
    {
        private readonly IList<HistoricBillStatementOverview> _statementOverviews;

        public BillingHistoryDatasource(IList<HistoricBillStatementOverview> statementOverviews)
        {
            // A null list becomes empty, so Count returns 0 rather than throwing.
            _statementOverviews = statementOverviews ?? new List<HistoricBillStatementOverview>();
        }

        public int Count => _statementOverviews.Count;

        public DateTime? GetStatementDate(int pos)
        {
            var statementOverview = _statementOverviews.ElementAt(pos);
            return statementOverview.Date;
        }

        public BaseViewModel GetCellViewModel(int position, Action<HistoricBillStatementOverview, int> onStatementDateSelected)
        {
            var statementOverview = _statementOverviews[position];
            // With a single statement, both divider flags are true.
            var topCellNeedsDivider = position == 0;
            var bottomCellNeedsDivider = position == _statementOverviews.Count - 1;
            var amountString = statementOverview.Balance.ToAmountWithDollarSignString();

            // The tap reports a one-based position: tapping index 0 passes 1 to the callback.
            var statementCell = new SingleElementViewModel(statementOverview.Date.ToFullDateString(),
                                                           amountString,
                                                           topCellNeedsDivider,
                                                           bottomCellNeedsDivider)
            {
                OnElementSelected = () => onStatementDateSelected?.Invoke(statementOverview, position + 1)
            };

            return statementCell;
        }
    }
}
