/*
 * Declares the asynchronous calls consumers make to the payment API for stored payment methods,
 * one-time payments, their status and a key.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.PCI.Core.Clients.Interfaces {
	public interface IPCIAppClient {
		Task<PaymentMethodsDTO> GetMobilePaymentMethods();
		Task PostMobilePaymentMethod(AddPaymentMethodDTO input);
		Task PutMobilePaymentMethod(UpdatePaymentMethodDTO input);
		Task<OneTimePaymentResponse> MakeOTMP(OTMPBody input);
		Task<PCIKeyDTO> GetKey();
		Task<OTMPStatus> GetOTMPStatus();
		
	}
}
