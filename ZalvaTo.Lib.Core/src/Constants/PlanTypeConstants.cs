/*
 * Maps each plan type to one of three group tags, BTG, UTD or SWAP, and answers queries by
 * filtering that map on the tag. Every query builds a fresh dictionary through SupportedPlanTypes,
 * so no state is shared and callers may change the returned collections freely.
 */
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Constants
{
    public static class PlanTypeConstants
    {
        /// <summary>
        /// Tags are compared with case-sensitive ordinal Equals, so a value must match these
        /// strings exactly.
        /// </summary>
        private static readonly string _btg = "BTG";
        private static readonly string _utd = "UTD";
        private static readonly string _swap = "SWAP";
        
        public static List<PlanType> GetAllBTGPlanTypes()
        {
            var supportedTypes = SupportedPlanTypes();
            
            // With the current map this yields four types: P4GSP001, BTGSP002, BTGSP003 and
            // BTGTB001.
            return supportedTypes.Where(item => item.Value.Equals(_btg)).Select(item => item.Key).ToList(); 
        }

        public static List<PlanType> GetAllUTDPlanTypes()
        {
            var supportedTypes = SupportedPlanTypes();
            
            return supportedTypes.Where(item => item.Value.Equals(_utd)).Select(item => item.Key).ToList(); 
        }
        
        public static List<PlanType> GetAvailablePlanTypes()
        {
            var supportedTypes = SupportedPlanTypes();
            
            // Every entry in the map carries one of the three tags, so this currently returns all
            // eleven keys, SWAP001 included.
            return supportedTypes.Where(item => item.Value.Equals(_utd) || item.Value.Equals(_btg) || item.Value.Equals(_swap)).Select(item => item.Key).ToList(); 
        }

        /// <summary>
        /// A plan type left out of this map appears in none of the lists above.
        /// </summary>
        public static Dictionary<PlanType, string> SupportedPlanTypes()
        {
            return new Dictionary<PlanType, string>()
            {
                { PlanType.P4GSP001, _btg },
                { PlanType.BTGSP002, _btg },
                { PlanType.UNLSP001, _utd },
                { PlanType.BTGSP003, _btg },
                { PlanType.UNLSP002, _utd },
                { PlanType.UNLSP004, _utd },
                { PlanType.UNLSP5G1, _utd },
                { PlanType.BTGTB001, _btg },
                { PlanType.UNLTB001, _utd },
                { PlanType.UNLTB002, _utd },
                { PlanType.SWAP001, _swap}
            };
        }
    }
}
