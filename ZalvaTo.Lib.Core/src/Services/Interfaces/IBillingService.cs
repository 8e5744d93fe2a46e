/*
 * Billing contract covering current and past statements, payments, orders, activity and line
 * summaries, and account-state checks such as active lines or stand-alone status. Each call is
 * asynchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
   public interface IBillingService
   {
        Task<BillStatement> GetCurrentBillStatement();

        Task<BillStatement> GetBillStatement(string statementId);

        Task<PlanUpgradeResponse> GetPlanUpgradeTransactionStatement(string statementId);

        /// <summary>
        /// Takes the device ID and the amount to pay as a decimal.
        /// </summary>
        Task MakeOneTimePayment(string deviceId, decimal amount);

        Task<IList<OrderSummary>> GetAllOrders();

        Task<OrderDTO> GetOrderByOrderNumber(string orderNumber);

        Task<ActivitySummaryDTO> GetActivitySummary();

        Task<LineSummary> GetLineSummary(string lineId);

        Task<bool> HasActiveLines();

        /// <summary>
        /// Takes a statement-status filter, whereas HasAnyHistoricalStatements takes no filter.
        /// </summary>
        Task<bool> HasHistoricalStatements(StatementStatusType statementStatus);

        Task<bool> HasAnyHistoricalStatements();

        Task<IList<HistoricBillStatementOverview>> GetHistoricalBillStatementOverviews(StatementStatusType statementStatus);

        Task<HistoricBillStatementOverview> GetHistoricalStatementOverview(string statementId);

        Task<HistoricBillStatementOverview> GetRecentHistoricalStatementOverview();

        Task<bool> IsStandAloneUser();

        Task<bool> IsHGPEnabled();

        /// <summary>
        /// Obsolete, so every caller gets a compiler warning that points to the status-filtered
        /// GetHistoricalBillStatementOverviews.
        /// </summary>
        [System.Obsolete("GetHistoricBillStatementOverviews_Deprecated is deprecated. Please use GetHistoricBillStatementOverviews(StatementStatusType statementStatus) instead.")]
        Task<IList<HistoricBillStatementOverview>> GetHistoricBillStatementOverviews_Deprecated();
   }
}
