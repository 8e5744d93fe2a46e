/*
 * Adds an eligibility flag and reason text to the shared response fields.
 */
using ZalvaTo.Lib.Core.DTOs.Base;

namespace ZalvaTo.Lib.Core.DTOs
{
    public class PortingEligibilityDTO : BaseResponseDTO
    {
        public bool IsEligible { get; set; }

        public string Reason { get; set; }
    }
}
