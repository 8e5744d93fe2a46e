/*
 * Names a page under maintenance by its MaintenancePageKey member name, along with the title and
 * message to show.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class PagesUnderMaintenance
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MaintenancePageKey PageName { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
