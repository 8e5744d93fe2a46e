/*
 * Keeps the state that decides when to ask the user for app feedback, all stored through
 * ILocalStorageManager under fixed keys. That state is two JSON lists of dates when a positive or
 * negative feedback alert was recorded, a flag allowing a dynamic feedback alert, a CSAT-campaign
 * flag and the date a CSAT was last seen. The history lists are read and rewritten whole on each
 * update and filtered to the last year when queried. CheckForCsatCampaign refreshes the campaign
 * flag from ICampaignsService, and the alert flag cannot be turned on for a day the CSAT was
 * already seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Services;
using ZalvaTo.Lib.Core.Services.Interfaces;

namespace ZalvaTo.Lib.Core.Managers
{
    /// <summary>
    /// Manager for the AppFeedbackManager. This class acts as a wrapper around all app feedback related storage
    /// and only public methods here should be used to interact with app feedback storage. If direct access to
    /// ILocalStorageManager is unavoidable, the appropriate logic should be added as a method here and call that method
    /// from within AppFeedbackManager.
    /// </summary>
    /// <seealso cref="IAppFeedbackManager" />
    public class AppFeedbackManager : IAppFeedbackManager
    {
        /// <summary>
        /// Storage keys; renaming any of them leaves values saved under the old name unread.
        /// </summary>
        private static readonly string _positiveAlertDisplayHistoryKey = "PositiveAlertDisplayHistory";
        private static readonly string _negativeAlertDisplayHistoryKey = "NegativeAlertDisplayHistory";
        private static readonly string _shouldAttemptToDisplayDynamicFeedbackAlertKey = "ShouldAttemptToDisplayDynamicFeedbackAlert";
        private static readonly string _shouldShowCsatKey = "shouldShowCsat";
        /// <summary>
        /// Read here as a date string to parse; nothing in this class writes it.
        /// </summary>
        private static readonly string _csatLastDateKey = "LastSeenCsatDate";

        private ILocalStorageManager _localStorageManager;

        private IDateProvider _dateProvider;

        /// <summary>
        /// Log tag passed to Logger.Error.
        /// </summary>
        private readonly string TAG = typeof(AppFeedbackManager).Name;

        public AppFeedbackManager(ILocalStorageManager localStorageManager, IDateProvider dateProvider)
        {
            _localStorageManager = localStorageManager;
            _dateProvider = dateProvider;
        }

        public bool ShouldAttemptToDisplayDynamicFeedbackAlert
        {
            get
            {
                return _localStorageManager.GetBoolean(_shouldAttemptToDisplayDynamicFeedbackAlertKey, false);
            }

            set
            {
                // Copy of the requested value, which can be overridden below before it is stored.
                var value2 = value;

                DateTime lastDateSeen;

                // When the stored CSAT date is missing or does not parse, the requested value is
                // stored unchanged.
                if (DateTime.TryParse(_localStorageManager.GetString(_csatLastDateKey), out lastDateSeen))
                {

                    // Only local calendar days are compared: a CSAT seen at 23:00 blocks a request
                    // at 08:00 the same day but not one at 00:05 the next day. A blocked request
                    // is still written, as false, rather than skipped.
                    if (lastDateSeen.Date == DateTime.Now.Date)
                    {
                        value2 = false;
                    }
                }

                _localStorageManager.PutBoolean(_shouldAttemptToDisplayDynamicFeedbackAlertKey, value2);
            }
        }

        public bool HasCsatCampaign
        {
            get
            {
                return _localStorageManager.GetBoolean(_shouldShowCsatKey, false);
            }
        }

        /// <summary>
        /// Sum of both histories after GetDatesWithinLastYear filters them. For example, two
        /// positive dates and one negative date inside the year give 3, while older dates stay
        /// stored but are not counted.
        /// </summary>
        public int GetTotalNumberOfReviewsLeftWithinLastYear()
        {
            var previousPositiveDates = GetAlertDisplayHistory(_positiveAlertDisplayHistoryKey).GetDatesWithinLastYear();
            var previousNegativeDates = GetAlertDisplayHistory(_negativeAlertDisplayHistoryKey).GetDatesWithinLastYear();
            return previousPositiveDates.Count + previousNegativeDates.Count;
        }

        public bool PositiveReviewLeftWithinLastYear()
        {
            return GetAlertDisplayHistory(_positiveAlertDisplayHistoryKey).GetDatesWithinLastYear().Count >= 1;
        }

        /// <summary>
        /// Read-modify-write of the whole list: the history is loaded, the current time is appended
        /// and the full list is serialized back, so the stored JSON grows by one date per call.
        /// </summary>
        public void UpdateNegativeAlertDisplayHistory()
        {
            var negativeDisplayDates = GetAlertDisplayHistory(_negativeAlertDisplayHistoryKey);
            negativeDisplayDates.Add(DateTime.Now);

            string newValue = JsonConvert.SerializeObject(negativeDisplayDates);
            _localStorageManager.PutString(_negativeAlertDisplayHistoryKey, newValue);
        }

        /// <summary>
        /// Same read, append and write sequence as the negative history, under the positive key.
        /// </summary>
        public void UpdatePositiveAlertDisplayHistory()
        {
            var positiveAlertDisplayHistory = GetAlertDisplayHistory(_positiveAlertDisplayHistoryKey);
            positiveAlertDisplayHistory.Add(DateTime.Now);

            string newValue = JsonConvert.SerializeObject(positiveAlertDisplayHistory);
            _localStorageManager.PutString(_positiveAlertDisplayHistoryKey, newValue);
        }

        public DateTime GetMostRecentDisplayDate()
        {
            var positiveDates = GetAlertDisplayHistory(_positiveAlertDisplayHistoryKey).GetDatesWithinLastYear();
            var negativeDates = GetAlertDisplayHistory(_negativeAlertDisplayHistoryKey).GetDatesWithinLastYear();

            // MinValue stands for no display within the last year and is what comes back when both
            // filtered lists are empty.
            DateTime mostRecentDisplayDate = DateTime.MinValue;

            //use if statements since Max() throws an exception if empty.
            if (negativeDates.Any())
            {
                mostRecentDisplayDate = negativeDates.Max();
            }
            // The positive date replaces the negative one only when strictly later. For example, a
            // negative maximum on day 10 and a positive maximum on day 12 give day 12.
            if (positiveDates.Any() && positiveDates.Max() > mostRecentDisplayDate)
            {
                mostRecentDisplayDate = positiveDates.Max();
            }

            return mostRecentDisplayDate;
        }

        /// <summary>
        /// Null or empty stored text yields a new empty list, so first use needs no seeding. Stored
        /// text that is not a JSON date array makes DeserializeObject throw, and that exception
        /// reaches the caller.
        /// </summary>
        private List<DateTime> GetAlertDisplayHistory(string key)
        {
            string deserializedAlertDisplayHistory = _localStorageManager.GetString(key);
            if (!string.IsNullOrEmpty(deserializedAlertDisplayHistory))
            {
                return JsonConvert.DeserializeObject<List<DateTime>>(deserializedAlertDisplayHistory);
            }
            return new List<DateTime>();
        }

        public async Task CheckForCsatCampaign()
        {
            try
            {
                CampaignsDTO campaigns = await DependencyContainer.Get<ICampaignsService>().GetCampaigns();
                if (campaigns != null)
                {
                    // True when at least one campaign has the CSAT id; several such campaigns give
                    // the same result.
                    bool shouldShowCsatCampaign = campaigns.Campaigns.Where(campaign => campaign.CampaignId == CampaignType.CSAT).Any();

                    _localStorageManager.PutBoolean(_shouldShowCsatKey, shouldShowCsatCampaign);
                    return;
                }

                // A null response stores false, so a true value from an earlier check does not
                // survive.
                _localStorageManager.PutBoolean(_shouldShowCsatKey, false);
            }
            catch (Exception e)
            {
                // Any failure, including a null Campaigns list inside a non-null response, is only
                // logged and leaves the stored flag as it was before.
                Logger.Error(TAG, "CheckForCsatCampaign", e);
            }
        }
    }
}
