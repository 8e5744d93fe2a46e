/*
 * Wraps one AnalyticsDeviceData value for an analytics-ready notification; only the constructor
 * sets it.
 */
using ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Events
{    
    public class AnalyticsReadyEventArgs
    {
        public AnalyticsDeviceData DeviceData { get; private set; }
        
        public AnalyticsReadyEventArgs(
            AnalyticsDeviceData deviceData)
        {
            DeviceData = deviceData;
        }
    }
}
