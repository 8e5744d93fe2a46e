/*
 * Declares analytics tracking for generic events, screen initialization and API calls. Each
 * tracking call takes an optional name-to-value dictionary that defaults to null. Alongside these
 * sit an event raised when readiness changes, experiment tag updates from a TDCSConfig, and a
 * read-only visit id.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Handlers;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IAnalyticsManager
    {
        event AnalyticsReadyEventHandler ReadyStatusChanged;
        void Track(string name, Dictionary<string, object> values = null);
        void TrackScreenInitialization(string screenName, Dictionary<string, object> values = null);
        void TrackApi(string name, Dictionary<string, object> values = null);
        void UpdateExperimentTags(TDCSConfig tdcsConfig);
        string VisitId { get; }
    }
}
