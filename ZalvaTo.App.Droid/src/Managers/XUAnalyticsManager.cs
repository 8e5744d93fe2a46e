/*
 * Bridges the app's analytics interface to a static third-party tracker. The constructor builds
 * base tags, attaches four handlers to the tracker's static events and then initializes it, so any
 * event raised from inside Initialize already has a handler. Track, TrackScreenInitialization and
 * TrackApi all funnel into one guarded call. Data flows back through the handlers: PropertyChanged
 * updates VisitId, StatusChanged builds device data and raises ReadyStatusChanged, Dispatched
 * writes a debug log, and ConnectionChanged logs failures. VisitId and three scratch fields are
 * the state these handlers share across calls.
 */
using System;
using Android.Widget;
using XAnalytics = XUAnalytics.Core.Data.Analytics;
using XUAnalytics.Core.Data.Enums;
using XUAnalytics.Core.Data.Models;

using System.Net.Http;
using System.Collections.Generic;
using ZalvaTo.App.Droid.Managers.Interfaces;
using System.Text;
using ZalvaTo.Lib.Core.Handlers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Events;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Configurations;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Managers
{
    /// <summary>
    /// Wraps the static XUAnalytics tracker. Its event handlers are attached to static events, so
    /// each new instance adds another set of subscriptions.
    /// </summary>
    public class XUAnalyticsManager : IAnalyticsManager
    {
        /// <summary>
        /// Read once in the constructor for the version tag and again each time the Ready status
        /// arrives.
        /// </summary>
        private readonly IAppVersionManager AppVersionManager;

        /// <summary>
        /// Raised only from AnalyticsStatusChanged. A subscriber attached after the Ready status
        /// has already been handled gets nothing until the tracker reports Ready again.
        /// </summary>
        public event AnalyticsReadyEventHandler ReadyStatusChanged;
        private readonly string TAG = nameof(XUAnalyticsManager);


        /// <summary>
        /// Null until the tracker reports a VisitId property change. Because the setter is public,
        /// any outside value is overwritten at the next report.
        /// </summary>
        public string VisitId { get; set; }
       
        /// <summary>
        /// Written only by OnAnalyticsDispatched, and each dispatch overwrites just the fields its
        /// case touches. For example, after a Fatal dispatch and then an Api dispatch, message
        /// holds the Api text while exception still holds the earlier Fatal one.
        /// </summary>
        TrackedObject trackedObject;
        string message;
        Exception exception;

        /// <summary>
        /// Maps app configuration environments to tracker environments. An environment missing from
        /// this table makes the constructor throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<Lib.Core.Configurations.AnalyticsEnvironment, EnvironmentType> AnalyticsEnvToXUEnvLookup =
            new Dictionary<AnalyticsEnvironment, EnvironmentType>
            {
                { Lib.Core.Configurations.AnalyticsEnvironment.Prod, EnvironmentType.Prod },
                { Lib.Core.Configurations.AnalyticsEnvironment.Stage, EnvironmentType.Staging },
                { Lib.Core.Configurations.AnalyticsEnvironment.QA, EnvironmentType.Test },
            };

        /// <summary>
        /// deviceManager and configurationManager are read only here and are not kept.
        /// applicationManager.Application is handed to the Android connector.
        /// </summary>
        public XUAnalyticsManager(IApplicationManager applicationManager, IConfigurationManager configurationManager, IAppVersionManager appVersionManager, IDeviceManager deviceManager)
        {
            AppVersionManager = appVersionManager;

            // Base tags attached to every event: app version, device, environment and fixed
            // application identifiers.
            Tag [] tags = {
                new Tag(TagType.AppVersion, AppVersionManager.CurrentAppVersion),
                new Tag(TagType.ApplicationId, "MelleRiaile"),
                new Tag(TagType.ResourceType, ResourceSource.Mobile),
                new Tag(TagType.DeviceId, deviceManager.GetDeviceId()),
                new Tag(TagType.AppLibraryVersion, "1.1210"),
                new Tag(TagType.EnvironmentName, configurationManager.EnvironmentName.ToString())
                };

            // Subscriptions are added to static events and never removed in this class, so they
            // keep this instance reachable from the tracker.
            XAnalytics.PropertyChanged += Analytics_PropertyChanged;
            XAnalytics.Dispatched += OnAnalyticsDispatched;
            XAnalytics.StatusChanged += AnalyticsStatusChanged;
            XAnalytics.ConnectionChanged += Analytics_ConnectionChanged;
            // DebugExceptionThrow lets the library throw on errors, which is why Track wraps calls
            // in try/catch.
            XAnalytics.Initialize(
                DomainType.Adfx,
                AnalyticsEnvToXUEnvLookup[configurationManager.AnalyticsEnvironment],
                ErrorHandling.DebugExceptionThrow,
                ValidationType.TypeScope,
                new XUAnalytics.Connector.Android.Connector(applicationManager.Application),
                tags);
            // Reached only if Initialize returns normally. The constructor has no try/catch, so an
            // exception from Initialize or from the environment lookup propagates to whoever
            // creates the manager.
            Logger.Debug(TAG, "Initialized XUAnalyticsManager");
        }

        public void Track(string name, Dictionary<string, object> values = null)
        {
            // Every exception is caught and logged, and the method returns void, so callers can
            // never tell that tracking failed.
            try
            {
                // A null values argument is replaced with an empty dictionary before calling the
                // tracker.
                XAnalytics.Track(name, values ?? new Dictionary<string, object>());
            }
            catch (System.Exception ex)
            {
                Logger.Error(TAG, "Track() Failed: ", ex);
            }
        }

        /// <summary>
        /// values is passed through as given. A null is turned into an empty dictionary inside
        /// Track.
        /// </summary>
        public void TrackScreenInitialization(string screenName, Dictionary<string, object> values)
        {
            // Screens with no name are not tracked.
            if (!string.IsNullOrEmpty(screenName))
            {
                Track(screenName, values);
            }
        }

        /// <summary>
        /// Behaves exactly like Track. The separate name exists only on the caller side.
        /// </summary>
        public void TrackApi(string name, Dictionary<string, object> values = null)
        {
            Track(name, values);
        }

        public void UpdateExperimentTags(TDCSConfig tdcsConfig)
        {
            // Null-conditional chain. A missing config or payload sets the experiment tags to
            // null.
            XUAnalytics.Core.Data.Analytics.SetTagValue(TagType.ExperimentIds, tdcsConfig?.Config?.DePayload?.ExperimentUuids);
            // The two tags are resolved independently. A payload with ExperimentUuids set but
            // VariantUuids null sets the first tag and clears the second.
            XUAnalytics.Core.Data.Analytics.SetTagValue(TagType.ExperimentVariantId, tdcsConfig?.Config?.DePayload?.VariantUuids);
        }

        private void Analytics_PropertyChanged(object sender, XUAnalytics.Core.Data.EventHandlers.PropertyEventArgs e)
        {
            // Any other property type is ignored.
            if (e.PropertyType == PropertyType.VisitId)
            {
                // Keeps the tracker's current visit id available to other code.
                VisitId = e.Value.ToString();
            }
        }

        /// <summary>
        /// Debug logging of every dispatched item. The shared fields hold the last dispatched value
        /// between calls.
        /// </summary>
        private void OnAnalyticsDispatched(object sender, XUAnalytics.Core.Data.EventHandlers.DispatchEventArgs e)
        {
            Logger.Debug(TAG, "****************************************");

            StringBuilder builder = new StringBuilder();
            // Stamps the log entry with the local DateTime.Now rather than a tracker timestamp,
            // followed by the sender's ToString text.
            builder.AppendLine(" XUAnalytics dispatched: " + String.Format("{0}: {1}", DateTime.Now, sender));
            builder.AppendLine(" Dispatch Type: " + e.DispatchType.ToString());

            switch (e.DispatchType)
            {
                case DispatchType.Api:
                    // Api dispatches are expected to carry a plain string.
                    message = (string)e.DispatchedEvent;
                    builder.AppendLine(message);
                    break;
                case DispatchType.Track:
                    if (e.DispatchedEvent is TrackedObject)
                    {
                        trackedObject = (TrackedObject)e.DispatchedEvent;
                        message = trackedObject?.ObjectType.ToString();
                        builder.AppendLine(" ObjectType: " + message);
                        if (trackedObject != null)
                        {
                            builder.AppendLine(" TrackedObject Payload: " + trackedObject.Payload.ToString());
                        }
                        if (trackedObject?.ObjectType == XUAnalytics.Core.Data.Enums.TrackedObjectType.Event)
                        {
                            // Payload is cast directly. A payload of another type would throw
                            // InvalidCastException inside this handler.
                            XUAnalytics.Core.Data.Tracking.TrackerEvent trackerEvent = (XUAnalytics.Core.Data.Tracking.TrackerEvent)trackedObject?.Payload;
                            EventCase eventCase = trackerEvent?.EventCase;
                            if (trackerEvent != null && eventCase != null)
                            {
                                Dictionary<string, object> dynamicValues = new Dictionary<string, object>();
                                // dynamicValues ends up referring to the event's own Options
                                // dictionary, so the loop reads the options in place.
                                dynamicValues = trackerEvent.Options;

                                builder.AppendLine(" Event Type: " + trackerEvent.Name.ToString());
                                builder.AppendLine(" Event Case Name: " + eventCase.Name.ToString());
                                // Each option is written on its own line as "key : value".
                                foreach (var keyValuePair in dynamicValues)
                                {
                                    builder.AppendLine(" Dynamic Values: " + keyValuePair.Key.ToString() + " : " + keyValuePair.Value.ToString());
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-TrackedObject track dispatches are cast to string.
                        message = (string)e.DispatchedEvent;
                        builder.AppendLine(message);
                    }
                    break;
                case DispatchType.Exception:
                case DispatchType.Fatal:
                    // Exception and Fatal dispatches share this path. A null payload casts to null
                    // and skips the block, so only the header lines are logged.
                    exception = (Exception)e.DispatchedEvent;
                    if (exception != null)
                    {
                        builder.AppendLine("Exception: " + exception.Message);
                        builder.AppendLine("StackTrace:");
                        // Indents each continuation line of the stack trace with a tab so it nests
                        // under the header in the log.
                        builder.AppendLine(exception.StackTrace.Replace("\n", "\n\t"));
                    }
                    break;
                default:
                    break;
            }

            Logger.Debug(TAG, builder.ToString());
            Logger.Debug(TAG, "****************************************");
        }

        private void AnalyticsStatusChanged(object sender, XUAnalytics.Core.Data.EventHandlers.StatusEventArgs e)
        {
            // Only the Ready status is acted on. Other statuses are ignored.
            if (e.AnalyticsStatus == AnalyticsStatus.Ready)
            {                
                Logger.Debug(TAG, "XUAnalyticsManager Ready");
                var analyticsDevice = XAnalytics.GetDevice();
                // Only a platform string exactly equal to "iOS" maps to iOS; every other value
                // maps to Android. OSVersion takes the second space-separated token, so "Android
                // 13" yields "13".
                AnalyticsDeviceData deviceData = new AnalyticsDeviceData
                {
                    AppVersion = AppVersionManager.CurrentAppVersion,
                    Platform = analyticsDevice.Platform == "iOS" ? DeviceOSType.IOS : DeviceOSType.Android,
                    ClientType = analyticsDevice.Platform == "iOS" ? ClientType.IOS : ClientType.Android,
                    DeviceId = analyticsDevice.Uuid,
                    OSVersion = analyticsDevice.OperatingSystem.Split(' ')[1]
                };

                // With no subscribers the invoke is skipped. The device data is passed along
                // without being stored on this instance.
                ReadyStatusChanged?.Invoke(new AnalyticsReadyEventArgs(deviceData));
            }
        }

        private void Analytics_ConnectionChanged(object sender, XUAnalytics.Core.Data.EventHandlers.ConnectionEventArgs e)
        {
            try
            {
                // A connection failure is logged, then thrown and caught inside the same method.
                // Nothing propagates back to the tracker.
                if (e.ConnectionResult == ConnectionResult.Failure)
                {
                    // The event arguments' ToString text is logged before the exception is thrown.
                    Logger.Error(TAG, "ConnectionResult Failure", e.ToString());
                    throw new HttpRequestException();
                }
            }
            catch (System.Exception ex)
            {
                // This catch also receives the HttpRequestException thrown above, so each
                // connection failure produces two error entries: one with the event text and one
                // with the exception text.
                Logger.Error(TAG, "Analytics_ConnectionChanged Error", ex.ToString());
            }
        }
    }
}
