/*
 * Wraps a list of PlanInfo models under default JSON property naming.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    public class PlansDTO
    {
        public List<PlanInfo> Plans { get; set; }
    }
}
