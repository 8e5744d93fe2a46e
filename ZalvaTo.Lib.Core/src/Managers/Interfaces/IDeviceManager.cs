/*
 * Describes the running device: whether it is a phone, client type, platform, app and OS versions,
 * and device name. It also provides methods that return an API key and a device id.
 */
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IDeviceManager
    {
        bool DeviceIsPhone { get; }
        ClientType ClientType { get; set; }
        DeviceOSType Platform { get; set; }
        string AppVersion { get; set; }
        string DeviceName { get; }
        string OSVersion { get; set; }
        string GetAPIKey();
        string GetDeviceId();
    }
}
