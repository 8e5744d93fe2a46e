/*
 * Pairs a line id with the task that yields its activation details, so callers await the task
 * rather than reading a finished value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.DTOs;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Models
{
    public class ActivationDashboardDeviceDetailsModel
    {
        public string LineId { get; set; }
        public Task <ActivationDetailsDTO> DeviceActivationDetailsTask { get; set; }
    }
}
