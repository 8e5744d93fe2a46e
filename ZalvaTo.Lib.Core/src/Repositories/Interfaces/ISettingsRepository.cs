/*
 * Account settings access: updates take BaseAccountSettings while reads return AccountSettings. It
 * sends and verifies codes by contact guid, gets and updates marketing offers, and invalidates the
 * cache. A settable flag turns off contact verification for the session.
 */
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface ISettingsRepository
    {
        Task UpdateAccountSettings(BaseAccountSettings accountSettings);

        Task<AccountSettings> GetAccountSettings();

        void InvalidateCache();

        Task SendVerificationCode(String contactGuid, String contactInfoMethodValue);

        Task VerifyVerificationCode(String contactGuid, String verificationCode);

        Task<MarketingSpecialOffers> GetMarketingSpecialOffers();

        Task UpdateMarketingSpecialOffers(MarketingSpecialOffers marketingSpecialOffers);

        bool ContactInfoVerificationDisabledForSession { get; set; }
    }
}
