using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalvaTo.PCI.Core.Services
{
	/// <summary>
	/// Service class for handling mobile payment methods.
	/// </summary>
	public class MobilePaymentMethodService : IMobilePaymentMethodService
	{
		private readonly IMobilePaymentMethodRepository _repo;
		public string ToastMessage { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="MobilePaymentMethodService" /> class.
		/// </summary>
		/// <param name="repository"> The repository of type <see cref="IMobilePaymentMethodRepository"/>.</param>
		public MobilePaymentMethodService(IMobilePaymentMethodRepository repository) {
			_repo = repository;
		}

		/// <summary>
		/// Gets list of mobile payment methods.
		/// </summary>
		/// <returns>Returns the <see cref="List{PaymentMethodDTO}"/> model.</returns>
		public async Task<List<PaymentMethodDTO>> GetPaymentMethods() {
			// OrderBy on the negated flag puts default cards first, since false sorts before true;
			// the sort is stable, so other cards keep the repository order.
			return (await _repo.GetPaymentMethods()).OrderBy(paymentMethod => !paymentMethod.IsDefault).ToList();
		}

		/// <summary>
		/// Post new payment method.
		/// </summary>
		/// <param name="paymentMethod">The payment method to post of type <see cref="AddPaymentMethodDTO"/>.</param>
		/// <returns>Returns a task representing the post.</returns>
		public Task AddPaymentMethod(AddPaymentMethodDTO paymentMethod, EncryptedResults encryptedResults, string toastMessage = null) {
			// The encrypted fields are copied onto the caller's DTO, so the object passed in is
			// changed as well as posted.
			paymentMethod.EncryptedCardNumber = encryptedResults.EncryptedCardNumber;
			paymentMethod.EncryptedCvv = encryptedResults.EncryptedCvv;
			paymentMethod.CryptCard = encryptedResults.CryptCard;

			paymentMethod.KeyID = encryptedResults.KeyID;
			paymentMethod.KeyPhase = encryptedResults.KeyPhase;

			// The toast text is stored on this singleton before the request starts, so a later
			// call replaces it for every reader.
			ToastMessage = toastMessage;
			return _repo.AddPaymentMethod(paymentMethod);
		}

		/// <summary>
		/// Updates existing payment method.
		/// </summary>
		/// <param name="paymentMethod">The payment method to update of type <see cref="UpdatePaymentMethodDTO"/>.</param>
		/// <returns>Returns a task representing the update.</returns>
		public Task UpdatePaymentMethod(UpdatePaymentMethodDTO paymentMethod, EncryptedResults encryptedResults, string toastMessage = null) {
			// A null encryptedResults means the card data is unchanged, so the server is told no
			// new token is needed and the DTO's existing encrypted fields are sent as they are.
			if (encryptedResults != null) {
				paymentMethod.RequiresNewToken = true;
				paymentMethod.EncryptedCardNumber = encryptedResults.EncryptedCardNumber;
				paymentMethod.EncryptedCvv = encryptedResults.EncryptedCvv;
				paymentMethod.CryptCard = encryptedResults.CryptCard;
				paymentMethod.KeyID = encryptedResults.KeyID;
				paymentMethod.KeyPhase = encryptedResults.KeyPhase;
				// BillingAddress must not be null when new card data is given, or this line
				// throws.
				paymentMethod.BillingAddress.Country = "US";
			} else {
				paymentMethod.RequiresNewToken = false;
			}

			ToastMessage = toastMessage;
			return _repo.UpdatePaymentMethod(paymentMethod);
		}

		/// <summary>
		/// Makes a one time mobile payment.
		/// </summary>
		/// <param name="input">The input to used post otmp of type <see cref="OTMPBody"/>.</param>
		/// <returns>Returns the <see cref="OneTimePaymentResponse"/> model.</returns>
		public Task<OneTimePaymentResponse> MakeOTMP(OTMPBody input) {
			return _repo.MakeOTMP(input);
		}

		/// <summary>
		/// Gets the cards in the list that are not expired, excluding the card passed in.
		/// </summary>
		/// <returns>Returns the <see cref="List{PaymentMethodDTO}"/> that is useful to the view model.</returns>
		public IEnumerable<PaymentMethodDTO> GetRemainingCardNotExpired(List<PaymentMethodDTO> paymentMethodList, PaymentMethodDTO card) {
			// Evaluated lazily: changes to the list before enumeration show in the result, and a
			// null card throws only on enumeration.
			return paymentMethodList.Where(x => !x.Expired && x.PaymentMethodId != card.PaymentMethodId);
		}

		public OTMPUseCaseEnum DetermineUseCase(List<PaymentMethodDTO> paymentMethodList, PaymentMethodDTO card) {
			// Both arguments are required because every rule below reads card.IsDefault or
			// compares ids against it.
			if (paymentMethodList == null || card == null) throw new ArgumentNullException();
			// otmpCount includes the card itself, so a value of 2 means one other card.
			var otmpCount = paymentMethodList.Count();
			bool onlyACard = otmpCount <= 1;
			var expiredList = new List<PaymentMethodDTO>();
			foreach (var paymentMethod in paymentMethodList) {
				if (paymentMethod.Expired && paymentMethod.PaymentMethodId != card.PaymentMethodId) {
					expiredList.Add(paymentMethod);
				}
			}

			var nonExpiredList = new List<PaymentMethodDTO>();
			foreach (var paymentMethod in paymentMethodList) {
				if (!paymentMethod.Expired && paymentMethod.PaymentMethodId != card.PaymentMethodId) {
					nonExpiredList.Add(paymentMethod);
				}
			}

			// The order of checks matters: all other cards expired wins even when the card is the
			// default.
			if (expiredList.Count() >= 1 && nonExpiredList.Count() == 0) {
				return OTMPUseCaseEnum.DeleteOnlyMopRemainingIsExpired;
			}

			// Example: default card plus one other unexpired card gives a count of 2 and one
			// non-expired entry, which is handled before the general default case below.
			if (card.IsDefault && otmpCount == 2 && nonExpiredList.Count() == 1) {
				return OTMPUseCaseEnum.DeleteAutoPayWithOneMOP;
			}

			if (card.IsDefault && otmpCount >= 2) {
				return OTMPUseCaseEnum.DeleteAutoPayWithMultipleMOP;
			}

			// With one card or none and the card not default, this is reached before the
			// non-default rule.
			if (onlyACard) {
				return OTMPUseCaseEnum.DeleteOnlyMOP;
			}

			if (!card.IsDefault) {
				return OTMPUseCaseEnum.DeleteMopRemainingNonExpired;
			}

			// Unreachable given the checks above, since a default card with a count under 2 falls
			// into DeleteOnlyMOP.
			throw new Exception("Use case could not be determined");
		}

		/// <summary>
		/// Gets the user's list of OTMPs that failed to be posted.
		/// </summary>
		/// <returns>Returns the <see cref="OTMPStatus"/> model.</returns>
		public Task<OTMPStatus> GetOTMPStatus() {
			return _repo.GetOTMPStatus();
		}

		public async Task<PaymentMethodDTO> GetAutoPaymentMethod()
		{
			// The cached list holds only available methods, so the Available test here repeats the
			// filter.
			var methods = await _repo.GetPaymentMethods();
			return methods.FirstOrDefault(dto => {
				return dto.Available && dto.IsDefault;
			});
		}

		public async Task<BillingAddressDTO> GetDefaultPaymentBillingAddress()
		{
			var paymentMethods = await _repo.GetPaymentMethods();
			// Returns null when no default available method exists or it has no billing address.
			return paymentMethods.Where(paymentMethod => 
				paymentMethod.IsDefault && paymentMethod.Available)
			.FirstOrDefault()?.BillingAddress;
		}
	}
}
