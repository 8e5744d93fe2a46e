/*
 * Exposes a device id and app version as read-only strings.
 */
using System;

namespace ZalvaTo.Lib.Core.Providers.Interfaces
{
    public interface IDeviceInformationProvider
    {
        String DeviceId { get; }
        String AppVersion { get; }
    }
}
