using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers
{
    /// <summary>
    /// Manager class for the BillingAddressManager. This class acts as a wrapper around all PaymentAddress related storage
    /// and only public methods here should be used to interact with Payment Address storage.
    /// </summary>
    /// <seealso cref="IBillingAddressManager" />
    public class BillingAddressManager : IBillingAddressManager
    {
        /// <summary>
        /// Held only in memory; null until set or after clearing, and lost when the app process
        /// ends.
        /// </summary>
        BillingAddressDTO BillingAddress;

        /// <inheritdoc/>
        public BillingAddressDTO GetBillingAddressDTO()
        {
            return BillingAddress;
        }

        /// <inheritdoc/>
        public void SetBillingAddress(BillingAddressDTO billingAddress)
        {
            BillingAddress = billingAddress;
        }

        /// <inheritdoc/>
        public void ClearBillingAddress()
        {
            BillingAddress = null;
        }
    }
}
