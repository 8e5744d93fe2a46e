/*
 * Names the tier codes as shared static strings, with None as null and ValidTiers listing the
 * tiers counted as valid.
 */
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Constants
{
    public class SMPPTierConstants
    {
        public SMPPTierConstants() { }

        public static readonly string Tier12 = "SMPP12";
        public static readonly string Tier1 = "SMPP1";
        public static readonly string Tier2 = "SMPP2";
        public static readonly string Tier3 = "SMPP3";
        public static readonly string Tier4 = "SMPP4";

        public static readonly string None = null;

        /// <summary>
        /// Tier12 is not in this list, and although the field is readonly, the list itself can
        /// still be changed by any caller.
        /// </summary>
        public static readonly List<string> ValidTiers = new List<string>()
        {
            Tier1,
            Tier2,
            Tier3,
            Tier4,
        };
    }
}
