/*
 * Keeps feedback alert history: separate calls record positive and negative alert displays.
 * Queries report review counts within the last year, whether a positive review was left, and the
 * latest display date. An asynchronous check feeds the Csat campaign flag.
 */
using System;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IAppFeedbackManager
    {
        bool ShouldAttemptToDisplayDynamicFeedbackAlert { get; set; }
        bool HasCsatCampaign { get; }
        void UpdatePositiveAlertDisplayHistory();
        void UpdateNegativeAlertDisplayHistory();
        int GetTotalNumberOfReviewsLeftWithinLastYear();
        bool PositiveReviewLeftWithinLastYear();
        DateTime GetMostRecentDisplayDate();
        Task CheckForCsatCampaign();
    }
}
