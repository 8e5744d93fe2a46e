/*
 * Provides payment method data access: list, add and update methods, make an OTMP and read its
 * status. It also offers two cache invalidations, one general and one for OTMP status only.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.DTOs;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.PCIInterfaces
{
    public interface IMobilePaymentMethodRepository
    {
        Task<List<PaymentMethodDTO>> GetPaymentMethods();

        Task AddPaymentMethod(AddPaymentMethodDTO paymentMethod);

        Task UpdatePaymentMethod(UpdatePaymentMethodDTO paymentMethod);

        Task<OneTimePaymentResponse> MakeOTMP(OTMPBody input);

        Task<OTMPStatus> GetOTMPStatus();

        void InvalidateCache();

        void InvalidateOTMPStatusCache();
    }
}
