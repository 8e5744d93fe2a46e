/*
 * Holds a single billing address DTO with get, set and clear operations.
 */
using ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IBillingAddressManager
    {
        BillingAddressDTO GetBillingAddressDTO();
        void SetBillingAddress(BillingAddressDTO billingAddress);
        void ClearBillingAddress();
    }
}
