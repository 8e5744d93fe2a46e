using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Device facts the analytics library reports once it is ready.
    /// </summary>
    public class AnalyticsDeviceData
    {
        public string AppVersion { get; set; }

        public DeviceOSType Platform { get; set; }

        public ClientType ClientType { get; set; }

        public string DeviceId { get; set; }

        public string OSVersion { get; set; }
    }
}
