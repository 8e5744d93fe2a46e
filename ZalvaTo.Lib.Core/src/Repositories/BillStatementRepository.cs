/*
 * Serves bill statements, plan-upgrade statements, the current bill and the account activity
 * summary through the session cache, and forwards one-time payments uncached to the app client.
 * Statement-specific reads build a key from the statement ID, while the current bill and the
 * activity summary each sit under one fixed key. The activity summary is filtered before it goes
 * back to the cache, so the cached copy already lacks deactivated, canceled and prospect lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class BillStatementRepository : IBillStatementRepository
    {
        private const string CurrentBillStatementKey = "BillStatementRepository:CurrentBillStatement";
        private const string BillStatementKeyFormat = "BillStatementRepository:BillStatement:{0}";
        private const string CurrentBillingKey = "BillStatementRepository:Billing";
        private const string ActivitySummaryKey = "BillingStatementRepository:AccountActivity";
        private const string PlanUpgradeTransactionStatementKey = "BillingStatementRepository:PlanUpgradeTransactionStatement:{0}";

        private readonly ICacheProvider _sessionCache;
        private readonly IAppClient _appClient;

        public BillStatementRepository(ICacheManager cacheManager, IAppClient appClient)
        {
            _sessionCache = cacheManager.SessionCache;
            _appClient = appClient;
        }

        public Task<BillStatement> GetBillStatement(string statementId)
        {
            // With statement ID "123" the key is "BillStatementRepository:BillStatement:123", so
            // each statement gets its own entry.
            string key = string.Format(BillStatementKeyFormat, statementId);

            return _sessionCache.GetOrFetchObject(
                key,
                async () => await _appClient.GetBillStatement(statementId),
                _sessionCache.CreateDefaultExpirationOffset?.Invoke()                
            );
        }

        public Task<PlanUpgradeResponse> GetPlanUpgradeTransactionStatement(string statementId)
        {
            string key = string.Format(PlanUpgradeTransactionStatementKey, statementId);

            return _sessionCache.GetOrFetchObject(
            key,
            async () => await _appClient.GetPlanUpgradeTransactionStatement(statementId),
            _sessionCache.CreateDefaultExpirationOffset?.Invoke()
            );
        }
        public Task<BillStatement> GetCurrentBillStatement()
        {
            return _sessionCache.GetOrFetchObject(
                CurrentBillStatementKey,
                async () => await _appClient.GetCurrentBillStatement(),
                _sessionCache.CreateDefaultExpirationOffset?.Invoke()
            );
        }

        public Task MakeOneTimePayment(string deviceId, decimal amount)
        {
            return _appClient.MakeOneTimePayment(deviceId, amount);
        }

        public Task<ActivitySummaryDTO> GetActivitySummary()
        {
            return _sessionCache.GetOrFetchObject(
                ActivitySummaryKey,
                async () =>
                {
                    ActivitySummaryDTO dto = await _appClient.GetActivitySummary();
                    // Filtering happens inside the fetch lambda, before the DTO is handed back to
                    // the cache. A null DTO from the client would throw here.
                    dto.LineSummaries = GetValidLinesSummaries(dto.LineSummaries);
                    return dto;
                },
                _sessionCache.CreateDefaultExpirationOffset?.Invoke()
            );
        }

        /// <summary>
        /// Keeps only lines whose status is not Deactivated, Canceled or Prospect, and returns a
        /// new list. A null input makes LINQ's Where throw ArgumentNullException.
        /// </summary>
        public List<LineSummary> GetValidLinesSummaries(List<LineSummary> summaries)
        {
            return summaries.Where(summary =>
                summary.LineStatus != LineStatusType.Deactivated &&
                summary.LineStatus != LineStatusType.Canceled &&
                summary.LineStatus != LineStatusType.Prospect
            ).ToList();
        }

        public void InvalidateCache()
        {
            // Removes the activity summary and the current statement by key, then every cached
            // BillStatement by type. PlanUpgradeResponse entries are not touched.
            _sessionCache.Delete<ActivitySummaryDTO>(ActivitySummaryKey);

            _sessionCache.Delete<BillStatement>(CurrentBillStatementKey);
            _sessionCache.DeleteAll<BillStatement>();
        }

        public void InvalidateCurrentBillStatementCache()
        {
            // Drops only the current statement, leaving per-ID statements and the activity summary
            // cached.
            _sessionCache.Delete<BillStatement>(CurrentBillStatementKey);
        }
    }
}
