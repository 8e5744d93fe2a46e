/*
 * Settings contract for account settings, contact verification codes and marketing offers. It also
 * holds state that is shared across screens.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface ISettingsService
    {
        /// <summary>
        /// Takes a toast message along with the settings.
        /// </summary>
        Task UpdateAccountSettings(AccountSettings accountSettings, string toastMessage);
        Task<AccountSettings> GetAccountSettings();
        /// <summary>
        /// The pending toast text and model are settable, so one screen can leave a message for a
        /// later screen to show.
        /// </summary>
        string PendingToastMessage { get; set; }
        ToastModel PendingToastModel { get; set; }

        Task SendVerificationCode(string contactGuid, string contactInfoMethodValue);
        Task VerifyVerificationCode(string contactGuid, string verificationCode);

        Task<MarketingSpecialOffers> GetMarketingSpecialOffers();
        Task<bool> UpdateMarketingSpecialOffers(MarketingSpecialOffers marketingSpecialOffers);

        /// <summary>
        /// A settable flag that turns off contact-info verification for the current session.
        /// </summary>
        bool ContactInfoVerificationDisabledForSession { get; set; }
    }
}
