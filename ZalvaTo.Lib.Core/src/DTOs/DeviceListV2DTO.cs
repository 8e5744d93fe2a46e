using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Devices on the account, with activation details when asked for.
    /// </summary>
    public class DeviceListV2DTO
    {
        [JsonProperty("devices")]
        public List<DeviceV2> Devices { get; set; }
    }

    /// <summary>
    /// The name AppClient returns for the same payload.
    /// </summary>
    public class DevicesDTO : DeviceListV2DTO { }
}
