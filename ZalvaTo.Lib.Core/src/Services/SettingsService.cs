/*
 * Wraps the settings repository for account settings, contact verification codes and marketing
 * offers. It also holds the toast that a settings change should show later. The session flag for
 * skipping contact-info verification lives in the repository, so every reader of the repository
 * sees the same value.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using System;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class SettingsService : ISettingsService
    {
        private readonly ISettingsRepository _settingsRepository = DependencyContainer.Get<ISettingsRepository>();

        #region Properties

        /// <summary>
        /// Identifies this class in log entries.
        /// </summary>
        private static readonly string TAG = typeof(SettingsService).Name;

        /// <summary>
        /// The most recent and pending Toast Message that was due to a Settings Change
        /// </summary>
        public string PendingToastMessage { get; set; }

        /// <summary>
        /// Set and read by callers; nothing in this class assigns it.
        /// </summary>
        public ToastModel PendingToastModel { get; set; }

        public bool ContactInfoVerificationDisabledForSession
        {
            get
            {
                return _settingsRepository.ContactInfoVerificationDisabledForSession;
            }

            set
            {
                _settingsRepository.ContactInfoVerificationDisabledForSession = value;
            }
        }

        #endregion

        #region Misc Methods

        /// <summary>
        /// The pending toast is recorded before the update task is even started. It therefore stays
        /// set even if the returned task later fails. Passing null clears any earlier toast.
        /// </summary>
        public Task UpdateAccountSettings(AccountSettings accountSettings, string pendingToast = null)
        {
            PendingToastMessage = pendingToast;
            // The repository receives the result of GetBaseAccountSettings, not the caller's
            // object itself.
            return _settingsRepository.UpdateAccountSettings(AccountSettingsUtil.GetBaseAccountSettings(accountSettings));
        }

        public Task<AccountSettings> GetAccountSettings()
        {
            return _settingsRepository.GetAccountSettings();
        }

        public Task SendVerificationCode(string contactGuid, string contactInfoMethodValue)
        {
            return _settingsRepository.SendVerificationCode(contactGuid, contactInfoMethodValue);
        }

        public Task VerifyVerificationCode(string contactGuid, string verificationCode)
        {
            return _settingsRepository.VerifyVerificationCode(contactGuid, verificationCode);
        }
        #endregion

        #region Marketing Special Offers

        public Task<MarketingSpecialOffers> GetMarketingSpecialOffers()
        {
            return _settingsRepository.GetMarketingSpecialOffers();
        }

        /// <summary>
        /// Returns true once the repository call completes. Any exception is logged under TAG and
        /// rethrown, so false is never returned.
        /// </summary>
        public async Task<bool> UpdateMarketingSpecialOffers(MarketingSpecialOffers marketingSpecialOffers)
        {
             try
            {
                await _settingsRepository.UpdateMarketingSpecialOffers(marketingSpecialOffers);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "UpdateMarketingSpecialOffers() Failed", ex);
                throw ex;
            }
        }

        #endregion
    }
}
