/*
 * Turns an activity summary and a reference date into a dictionary of billing analytics values,
 * keyed by analytics variable names, for the caller to send on.
 */
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class AccountSummaryUtil
    {
        /// <summary>
        /// Builds the billing analytics payload, or returns null when there is no summary.
        /// </summary>
        public static Dictionary<string, object> CreateAccountActivityAnalyticsData(this ActivitySummaryDTO activitySummary, DateTime date)
        {
            if(activitySummary is null)
            {
                return null;
            }

            return new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.Billing.StartDate, activitySummary.ServicePeriodFrom },
                { AnalyticsConstants.Variables.Billing.EndDate, activitySummary.ServicePeriodThru },
                { AnalyticsConstants.Variables.Billing.Progress, DateUtil.CalculateElapsedDays(activitySummary.ServicePeriodFrom, date)},
                { AnalyticsConstants.Variables.Billing.RecentCharges, Convert.ToDouble(activitySummary.StatementTotal)}

            };
        }
    }
}
