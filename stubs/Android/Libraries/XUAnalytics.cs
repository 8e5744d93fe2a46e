// Stand-in for the XUAnalytics tracker (XUAnalytics.Core, XUAnalytics.Connector.Android): keeps tags and tracked events in memory and raises its events as the tracker does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using XUAnalytics.Core.Data.Enums;
using XUAnalytics.Core.Data.EventHandlers;
using XUAnalytics.Core.Data.Models;
using XUAnalytics.Core.Data.Tracking;

namespace XUAnalytics.Core.Data.Enums
{
    public enum DomainType { Adfx }
    public enum EnvironmentType { Prod, Staging, Test }
    public enum ErrorHandling { Silent, DebugExceptionThrow }
    public enum ValidationType { None, TypeScope }
    public enum TagType { AppVersion, ApplicationId, ResourceType, DeviceId, AppLibraryVersion, EnvironmentName, ExperimentIds, ExperimentVariantId }
    public enum ResourceSource { Mobile }
    public enum DispatchType { Api, Track, Exception, Fatal }
    public enum TrackedObjectType { Event }
    public enum AnalyticsStatus { NotInitialized, Ready }
    public enum ConnectionResult { Success, Failure }
    public enum PropertyType { VisitId }
}

namespace XUAnalytics.Core.Data.Models
{
    public class Tag
    {
        public Tag(TagType type, object value) { Type = type; Value = value; }
        public TagType Type { get; }
        public object Value { get; }
    }

    public class TrackedObject
    {
        public TrackedObject(TrackedObjectType objectType, object payload) { ObjectType = objectType; Payload = payload; }
        public TrackedObjectType ObjectType { get; }
        public object Payload { get; }
    }

    public class EventCase
    {
        public EventCase(string name) { Name = name; }
        public string Name { get; }
    }

    public class DeviceInfo
    {
        public string Platform { get; set; }
        public string Uuid { get; set; }
        public string OperatingSystem { get; set; }
    }
}

namespace XUAnalytics.Core.Data.Tracking
{
    public class TrackerEvent
    {
        public TrackerEvent(string name, Dictionary<string, object> options, IDictionary<TagType, object> tags)
        {
            Name = name;
            EventCase = new EventCase(name);
            Options = options;
            Tags = new Dictionary<TagType, object>(tags);
        }
        public string Name { get; }
        public EventCase EventCase { get; }
        public Dictionary<string, object> Options { get; }
        public Dictionary<TagType, object> Tags { get; }
        public override string ToString() => Name + " {" + string.Join(", ", Options.Select(o => o.Key + ": " + o.Value)) + "}";
    }
}

namespace XUAnalytics.Core.Data.EventHandlers
{
    public class PropertyEventArgs : EventArgs
    {
        public PropertyEventArgs(PropertyType propertyType, object value) { PropertyType = propertyType; Value = value; }
        public PropertyType PropertyType { get; }
        public object Value { get; }
    }

    public class DispatchEventArgs : EventArgs
    {
        public DispatchEventArgs(DispatchType dispatchType, object dispatchedEvent) { DispatchType = dispatchType; DispatchedEvent = dispatchedEvent; }
        public DispatchType DispatchType { get; }
        public object DispatchedEvent { get; }
    }

    public class StatusEventArgs : EventArgs
    {
        public StatusEventArgs(AnalyticsStatus status) { AnalyticsStatus = status; }
        public AnalyticsStatus AnalyticsStatus { get; }
    }

    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(ConnectionResult result) { ConnectionResult = result; }
        public ConnectionResult ConnectionResult { get; }
        public override string ToString() => "ConnectionResult: " + ConnectionResult;
    }
}

namespace XUAnalytics.Core.Data
{
    public static class Analytics
    {
        static readonly object Gate = new object();
        static readonly Dictionary<TagType, object> tags = new Dictionary<TagType, object>();
        static readonly List<TrackerEvent> tracked = new List<TrackerEvent>();

        public static event EventHandler<PropertyEventArgs> PropertyChanged;
        public static event EventHandler<DispatchEventArgs> Dispatched;
        public static event EventHandler<StatusEventArgs> StatusChanged;
        public static event EventHandler<ConnectionEventArgs> ConnectionChanged;

        public static AnalyticsStatus Status { get; private set; }
        public static ErrorHandling ErrorHandling { get; private set; }

        /// <summary>Everything tracked since start, oldest first.</summary>
        public static IReadOnlyList<TrackerEvent> Tracked { get { lock (Gate) return tracked.ToList(); } }
        public static IReadOnlyDictionary<TagType, object> Tags { get { lock (Gate) return new Dictionary<TagType, object>(tags); } }

        public static void Initialize(DomainType domain, EnvironmentType environment, ErrorHandling errorHandling, ValidationType validation, Connector.Android.Connector connector, params Tag[] baseTags)
        {
            lock (Gate)
            {
                ErrorHandling = errorHandling;
                foreach (var tag in baseTags ?? new Tag[0]) tags[tag.Type] = tag.Value;
                Status = AnalyticsStatus.Ready;
            }
            var visitId = Guid.NewGuid().ToString();
            // The connector connects once an activity of the app is in front, then the tracker reports.
            connector.WhenInFront(() => Raise(() =>
            {
                ConnectionChanged?.Invoke(null, new ConnectionEventArgs(ConnectionResult.Success));
                PropertyChanged?.Invoke(null, new PropertyEventArgs(PropertyType.VisitId, visitId));
                StatusChanged?.Invoke(null, new StatusEventArgs(AnalyticsStatus.Ready));
            }));
        }

        public static void Track(string name, Dictionary<string, object> values)
        {
            if (Status != AnalyticsStatus.Ready)
            {
                if (ErrorHandling == ErrorHandling.DebugExceptionThrow) throw new InvalidOperationException("Analytics.Initialize has not been called.");
                return;
            }
            TrackerEvent trackerEvent;
            lock (Gate)
            {
                // An event carries no empty values.
                trackerEvent = new TrackerEvent(name, (values ?? new Dictionary<string, object>()).Where(v => v.Value != null).ToDictionary(v => v.Key, v => v.Value), tags);
                tracked.Add(trackerEvent);
            }
            var trackedObject = new TrackedObject(TrackedObjectType.Event, trackerEvent);
            Raise(() => Dispatched?.Invoke(trackedObject, new DispatchEventArgs(DispatchType.Track, trackedObject)));
        }

        public static void SetTagValue(TagType type, object value)
        {
            lock (Gate) tags[type] = value;
        }

        public static DeviceInfo GetDevice()
        {
            lock (Gate)
                return new DeviceInfo
                {
                    Platform = "Android",
                    Uuid = tags.TryGetValue(TagType.DeviceId, out var id) ? id?.ToString() : null,
                    OperatingSystem = "Android " + global::Android.OS.Build.VERSION.Release,
                };
        }

        /// <summary>The tracker reports from its own thread: on the caller's loop when it has one.</summary>
        static void Raise(Action action)
        {
            var context = SynchronizationContext.Current;
            if (context != null) context.Post(_ => action(), null);
            else ThreadPool.QueueUserWorkItem(_ => action());
        }
    }
}

namespace XUAnalytics.Connector.Android
{
    public class Connector
    {
        public Connector(global::Android.App.Application application) { Application = application; }
        public global::Android.App.Application Application { get; }

        internal void WhenInFront(Action connected)
        {
            if (Application == null) connected();
            else Application.RegisterActivityLifecycleCallbacks(new FirstResumed { Connected = connected });
        }

        sealed class FirstResumed : Java.Lang.Object, global::Android.App.Application.IActivityLifecycleCallbacks
        {
            public Action Connected;
            public void OnActivityResumed(global::Android.App.Activity activity) { var c = Connected; Connected = null; c?.Invoke(); }
            public void OnActivityCreated(global::Android.App.Activity activity, global::Android.OS.Bundle savedInstanceState) { }
            public void OnActivityDestroyed(global::Android.App.Activity activity) { }
            public void OnActivityPaused(global::Android.App.Activity activity) { }
            public void OnActivitySaveInstanceState(global::Android.App.Activity activity, global::Android.OS.Bundle outState) { }
            public void OnActivityStarted(global::Android.App.Activity activity) { }
            public void OnActivityStopped(global::Android.App.Activity activity) { }
        }
    }
}
