/*
 * Shares the list, add, update, OTMP and status calls of IMobilePaymentMethodRepository by name,
 * and adds the auto payment method, the default payment billing address, use-case selection and
 * filtering of unexpired remaining cards.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Services;

namespace ZalvaTo.Lib.Core.PCIInterfaces
{
    public interface IMobilePaymentMethodService
    {
        string ToastMessage { get; set; }

        Task<PaymentMethodDTO> GetAutoPaymentMethod();

        Task<List<PaymentMethodDTO>> GetPaymentMethods();

        /// <summary>
        /// Add and update also take EncryptedResults and an optional toast message defaulting to
        /// null, separate from the settable ToastMessage property.
        /// </summary>
        Task AddPaymentMethod(AddPaymentMethodDTO paymentMethod, EncryptedResults encryptedResults, string toastMessage = null);

        Task UpdatePaymentMethod(UpdatePaymentMethodDTO paymentMethod, EncryptedResults encryptedResults, string toastMessage = null);

        Task<OneTimePaymentResponse> MakeOTMP(OTMPBody input);

        /// <summary>
        /// DetermineUseCase and GetRemainingCardNotExpired are synchronous and work on a list and
        /// card passed in by the caller.
        /// </summary>
        OTMPUseCaseEnum DetermineUseCase(List<PaymentMethodDTO> fromList, PaymentMethodDTO forCard);

        IEnumerable<PaymentMethodDTO> GetRemainingCardNotExpired(List<PaymentMethodDTO> paymentMethodList, PaymentMethodDTO card);

        Task<OTMPStatus> GetOTMPStatus();

        Task<BillingAddressDTO> GetDefaultPaymentBillingAddress();
    }
}
