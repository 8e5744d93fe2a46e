/*
 * Wraps the bill-statement, historic-overview and orders repositories and adjusts some of their
 * results before returning them. Regular statements get their account lines sorted by name, and an
 * empty security code is replaced with localized not-available text. Plan-upgrade statements get
 * their charge items ordered by SortOrder. Historic overviews come from one repository DTO that
 * holds scheduled, past-due and paid lists. Callers can read one list by status, test whether
 * lists have entries, or look up one overview by statement id across all three lists.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.Lib.Core.Services
{
    public class BillingService : IBillingService
    {
        private readonly String TAG;

        private readonly IBillStatementRepository _billStatementRepository;
        private readonly IHistoricBillStatementOverviewRepository _historicBillStatementOverviewRepository;
        private readonly IOrdersRepository _ordersRepository;
        private readonly IDynamicConfigurationManager _dynamicConfigurationManager;

        /// <summary>
        /// Resolves every dependency from DependencyContainer when the service is built, so each
        /// interface must already be registered at that point; the readonly fields are never
        /// reassigned afterwards.
        /// </summary>
        public BillingService()
        {
            TAG = typeof(BillingService).Name;

            _billStatementRepository = DependencyContainer.Get<IBillStatementRepository>();
            _historicBillStatementOverviewRepository = DependencyContainer.Get<IHistoricBillStatementOverviewRepository>();
            _ordersRepository = DependencyContainer.Get<IOrdersRepository>();
            _dynamicConfigurationManager = DependencyContainer.Get<IDynamicConfigurationManager>();
        }
        /// <summary>
        /// Expects the repository to return a statement with a non-null AccountLines list, because
        /// both are dereferenced before the security-code check runs.
        /// </summary>
        public async Task<BillStatement> GetCurrentBillStatement()
        {
            var statement = await _billStatementRepository.GetCurrentBillStatement();

            statement.AccountLines = SortAccountLinesByName(statement.AccountLines);

            if (statement.AccountSecurityCode.IsNullOrEmpty())
            {
                statement.AccountSecurityCode = LocalizedStrings.NotAvailable;
            }

            return statement;
        }

        /// <summary>
        /// Applies the same name sort and security-code substitution as GetCurrentBillStatement,
        /// but to the statement fetched by id.
        /// </summary>
        public async Task<BillStatement> GetBillStatement(string statementId)
        {
            var statement = await _billStatementRepository.GetBillStatement(statementId);

            statement.AccountLines = SortAccountLinesByName(statement.AccountLines);

            if (statement.AccountSecurityCode.IsNullOrEmpty())
            {
                statement.AccountSecurityCode = LocalizedStrings.NotAvailable;
            }

            return statement;
        }



        public async Task<PlanUpgradeResponse> GetPlanUpgradeTransactionStatement(string statementId)
        {
            var statement = await _billStatementRepository.GetPlanUpgradeTransactionStatement(statementId);

            PlanUpgradeResponse response = statement;
            // OrderBy is stable, so charge items with equal SortOrder keep their repository order;
            // for example, SortOrder values 3, 1, 1 come out as 1, 1, 3.
            response.ChargeItems = response.ChargeItems.OrderBy(i => i.SortOrder).ToList();

            return statement;
        }

        /// <summary>
        /// Returns the repository task without awaiting it, so a failure appears only when the
        /// caller awaits the result.
        /// </summary>
        public Task MakeOneTimePayment(string deviceId, decimal amount)
        {
            var oneTimePayment = _billStatementRepository.MakeOneTimePayment(deviceId, amount);

            return oneTimePayment;
        }

        /// <summary>
        /// Chains two lookups: the activity summary's NextPayment.PriorStatementId is passed to
        /// GetHistoricalStatementOverview, so a blank id or an unmatched id yields null.
        /// </summary>
        public async Task<HistoricBillStatementOverview> GetRecentHistoricalStatementOverview()
        {
            var activitySummary = await GetActivitySummary();

            var historicalStatementOverview = await GetHistoricalStatementOverview(activitySummary.NextPayment.PriorStatementId);

            return historicalStatementOverview;
        }

        /// <summary>
        /// Returns null early for a null, empty or whitespace id, or when
        /// HasAnyHistoricalStatements finds every list empty. That check fetches the DTO up to
        /// three times before the fetch below.
        /// </summary>
        public async Task<HistoricBillStatementOverview> GetHistoricalStatementOverview(String statementId)
        {
            if (String.IsNullOrWhiteSpace(statementId) ||
                (!(await HasAnyHistoricalStatements())))
            {
                return null;
            }

            var historicBillStatementOverview = await _historicBillStatementOverviewRepository.GetHistoricBillStatementOverviewDTO();

            var historicalBillStatementOverviews = new List<HistoricBillStatementOverview>();

            // A null DTO or null list is skipped, which leaves the merged list empty or partial.
            // Lists are merged past-due first, then scheduled, then paid, so if an id appears in
            // two lists the past-due entry is found first.
            if (historicBillStatementOverview?.PastDueStatementOverviews != null &&
               (historicBillStatementOverview?.PastDueStatementOverviews.Count) > 0)
            {
                historicalBillStatementOverviews.AddRange(historicBillStatementOverview.PastDueStatementOverviews);
            }

            if (historicBillStatementOverview?.ScheduledStatementOverviews != null &&
                (historicBillStatementOverview?.ScheduledStatementOverviews.Count) > 0)
            {
                historicalBillStatementOverviews.AddRange(historicBillStatementOverview.ScheduledStatementOverviews);
            }

            if (historicBillStatementOverview?.PaidStatementOverviews != null &&
                (historicBillStatementOverview?.PaidStatementOverviews.Count) > 0)
            {
                historicalBillStatementOverviews.AddRange(historicBillStatementOverview.PaidStatementOverviews);
            }

            // Null is returned when no overview matches the id, even though the id passed the checks
            // above.
            var statementForStatementId = historicalBillStatementOverviews.Where(overview => overview.StatementId == statementId).FirstOrDefault();

            return statementForStatementId;
        }

        /// <summary>
        /// Maps Opened to the scheduled list, Overdue to past-due and Paid to paid; any other
        /// status gives null. For Opened and Paid with the flag on, the DTO's own list instances
        /// are returned rather than new lists.
        /// </summary>
        public async Task<IList<HistoricBillStatementOverview>> GetHistoricalBillStatementOverviews(StatementStatusType statementStatus)
        {
            var historicBillStatementOverview = await _historicBillStatementOverviewRepository.GetHistoricBillStatementOverviewDTO();

            IList<HistoricBillStatementOverview> statements;

            switch (statementStatus)
            {
                case StatementStatusType.Opened:
                    statements = historicBillStatementOverview?.ScheduledStatementOverviews;
                    break;
                case StatementStatusType.Overdue:
                    // Only the overdue list always drops plan-upgrade statements, whatever the
                    // feature flag says; a null PastDueStatementOverviews yields null here.
                    statements = historicBillStatementOverview?
                        .PastDueStatementOverviews
                        ?.Where(s => s.Type != StatementType.PlanUpgrade)
                        .ToList();
                    break;
                case StatementStatusType.Paid:
                    statements = historicBillStatementOverview?.PaidStatementOverviews;
                    break;
                default:
                    statements = null;
                    break;
            }

            // filter out plan switch statements if feature is toggled off
            var filteredStatements = _dynamicConfigurationManager.GetFeatureFlag(FeatureFlagType.PlanSwitchStatements) ?
                statements :
                statements?.Where(s => s.Type != StatementType.PlanUpgrade).ToList();

            // The result can be null for an unrecognized status or a missing DTO or list, so
            // callers must handle null as well as an empty list.
            return filteredStatements;
        }

        /// <summary>
        /// Counts statements of every type, plan upgrades included, so this can report true even
        /// when GetHistoricalBillStatementOverviews would filter that status down to an empty list.
        /// </summary>
        public async Task<bool> HasHistoricalStatements(StatementStatusType statementStatus)
        {
            var hasHistoricalStatements = false;

            var historicBillStatementOverview = await _historicBillStatementOverviewRepository.GetHistoricBillStatementOverviewDTO();

            switch (statementStatus)
            {
                case StatementStatusType.Opened:
                    // A null DTO or list makes the lifted comparison null > 0, which evaluates to
                    // false; an unrecognized status also leaves the result false.
                    hasHistoricalStatements = historicBillStatementOverview?.ScheduledStatementOverviews?.Count > 0;
                    break;
                case StatementStatusType.Overdue:
                    hasHistoricalStatements = historicBillStatementOverview?.PastDueStatementOverviews?.Count > 0;
                    break;
                case StatementStatusType.Paid:
                    hasHistoricalStatements = historicBillStatementOverview?.PaidStatementOverviews?.Count > 0;
                    break;
                default:
                    break;
            }

            return hasHistoricalStatements;
        }

        /// <summary>
        /// Tries Opened, then Paid, then Overdue, and stops at the first status that has entries;
        /// each try fetches the DTO from the repository again.
        /// </summary>
        public async Task<bool> HasAnyHistoricalStatements()
        {
            var overview = await HasHistoricalStatements(StatementStatusType.Opened);
            if (!overview)
            {
                overview = await HasHistoricalStatements(StatementStatusType.Paid);
            }
            if (!overview)
            {
                overview = await HasHistoricalStatements(StatementStatusType.Overdue);
            }
            if (overview)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Order and summary queries pass the repository task straight through with no extra
        /// processing.
        /// </summary>
        public Task<IList<OrderSummary>> GetAllOrders()
        {
            return _ordersRepository.GetAllOrders();
        }

        public Task<OrderDTO> GetOrderByOrderNumber(string orderNumber)
        {
            return _ordersRepository.GetOrderByOrderNumber(orderNumber);
        }

        public Task<ActivitySummaryDTO> GetActivitySummary()
        {
            return _billStatementRepository.GetActivitySummary();
        }

        /// <summary>
        /// Fetches a fresh activity summary on each call; an empty LineSummaries list yields false.
        /// </summary>
        public async Task<Boolean> HasActiveLines()
        {
            var activitySummary = await _billStatementRepository.GetActivitySummary();

            return activitySummary.LineSummaries.Any(line =>
            {
                return line.LineStatus == LineStatusType.Active;
            });
        }

        /// <summary>
        /// Matches LineId with ordinal string equality and returns null when no line matches.
        /// </summary>
        public async Task<LineSummary> GetLineSummary(String lineId)
        {
            var activitySummary = await _billStatementRepository.GetActivitySummary();

            var lineSummary = activitySummary.LineSummaries.FirstOrDefault(d => d.LineId == lineId);

            return lineSummary;
        }

        /// <summary>
        /// Like IsHGPEnabled, fetches the whole activity summary just to read one flag from it.
        /// </summary>
        public async Task<bool> IsStandAloneUser()
        {
            var activitySummary = await _billStatementRepository.GetActivitySummary();

            return activitySummary.StandaloneUser;
        }

        public async Task<bool> IsHGPEnabled()
        {
            var activitySummary = await _billStatementRepository.GetActivitySummary();

            return activitySummary.HgpEnabled;
        }

        /// <summary>
        /// Forwards to the repository's deprecated call, which takes no status and applies none of
        /// the filtering done elsewhere here.
        /// </summary>
        [Obsolete("GetHistoricBillStatementOverviews_Deprecated is deprecated. Please use GetHistoricBillStatementOverviews(StatementStatusType statementStatus) instead.")]
        public Task<IList<HistoricBillStatementOverview>> GetHistoricBillStatementOverviews_Deprecated()
        {
            return _historicBillStatementOverviewRepository.GetHistoricBillStatementOverviews_Deprecated();
        }

        /// <summary>
        /// Returns a new list sorted by Name with the default string comparer, which is
        /// culture-sensitive; a null list throws ArgumentNullException from OrderBy.
        /// </summary>
        private List<AccountLine> SortAccountLinesByName(List<AccountLine> accountLines)
        {
            return accountLines.OrderBy(line => line.Name).ToList();
        }
    }
}
