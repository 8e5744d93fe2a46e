/*
 * Provides bill statement access: current and by-id statements and a plan upgrade transaction
 * statement. It also covers a one-time payment by device id with a decimal amount and an activity
 * summary, plus general and current-statement cache invalidation.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IBillStatementRepository
    {
        Task<BillStatement> GetCurrentBillStatement();

        Task<BillStatement> GetBillStatement(string statementId);

        Task<PlanUpgradeResponse> GetPlanUpgradeTransactionStatement(string statementId);

        Task MakeOneTimePayment(string deviceId, decimal amount);

        Task<ActivitySummaryDTO> GetActivitySummary();

        void InvalidateCache();

        void InvalidateCurrentBillStatementCache();
    }
}
