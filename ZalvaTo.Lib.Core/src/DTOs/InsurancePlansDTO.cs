using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Protection plans offered for a device OS and plan.
    /// </summary>
    public class InsurancePlansDTO
    {
        [JsonProperty("insurancePlans")]
        public List<SMPPInfo> InsurancePlans { get; set; }
    }

    /// <summary>
    /// The name AppClient returns for the same payload.
    /// </summary>
    public class InsurancePlanDTO : InsurancePlansDTO { }
}
