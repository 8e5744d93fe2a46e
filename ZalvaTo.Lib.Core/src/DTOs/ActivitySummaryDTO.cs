/*
 * Newtonsoft maps each JSON key named in JsonProperty onto its property. A key the payload lacks
 * leaves that property at its type default, so the lists and nested models read as null and the
 * numbers as zero.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Account activity: balances, next payment, current bill cycle, lines and orders.
    /// </summary>
    public class ActivitySummaryDTO
    {
        [JsonProperty("accountBalanceSummary")]
        public AccountBalanceSummary AccountBalanceSummary { get; set; }

        [JsonProperty("nextPayment")]
        public NextPayment NextPayment { get; set; }

        /// <summary>
        /// Both service period bounds are non-nullable, so a payload without them leaves
        /// DateTime.MinValue rather than null.
        /// </summary>
        [JsonProperty("servicePeriodFrom")]
        public DateTime ServicePeriodFrom { get; set; }

        [JsonProperty("servicePeriodThru")]
        public DateTime ServicePeriodThru { get; set; }

        [JsonProperty("daysRemaining")]
        public int DaysRemaining { get; set; }

        [JsonProperty("statementTotal")]
        public decimal StatementTotal { get; set; }

        [JsonProperty("standaloneUser")]
        public bool StandaloneUser { get; set; }

        [JsonProperty("hgpEnabled")]
        public bool HgpEnabled { get; set; }

        /// <summary>
        /// LineSummaries and OrdersSummaries are separate lists; the JSON key for orders is
        /// "ordersSummaries", with the s on orders.
        /// </summary>
        [JsonProperty("lineSummaries")]
        public List<LineSummary> LineSummaries { get; set; }

        [JsonProperty("ordersSummaries")]
        public List<Order> OrdersSummaries { get; set; }
    }
}
