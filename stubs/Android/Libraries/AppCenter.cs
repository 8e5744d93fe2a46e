// Stand-in for Microsoft.AppCenter (AppCenter.Start, Analytics.TrackEvent, Crashes): keeps that it started and the tracked events in memory.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services) => Configured = true;
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        static readonly List<KeyValuePair<string, IDictionary<string, string>>> events = new List<KeyValuePair<string, IDictionary<string, string>>>();

        /// <summary>Every event tracked, oldest first, with its properties (null when none were given).</summary>
        public static IReadOnlyList<KeyValuePair<string, IDictionary<string, string>>> Events { get { lock (events) return events.ToArray(); } }

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (events) events.Add(new KeyValuePair<string, IDictionary<string, string>>(name, properties));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes { }
}
