/*
 * Loads a user's profile and copies its account fields into the shared account manager, so other
 * code reads them from there. Only in the dev_mock environment are two display flags also copied
 * onto the mock account manager. Accepting terms updates the repository first, then the shared
 * flag, and then notifies the account handler.
 */
using ZalvaTo.Lib.Core.Configurations;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class ProfileService : IProfileService
    {
        private readonly IAccountManager _accountManager = DependencyContainer.Get<IAccountManager>();
        private readonly IMockAccountManager _mockAccountManager = DependencyContainer.Get<IMockAccountManager>();
        private readonly IConfigurationManager _configurationManager = DependencyContainer.Get<IConfigurationManager>();
        private readonly IProfileRepository _profileRepository = DependencyContainer.Get<IProfileRepository>();

        public async Task<Profile> GetProfile(string username)
        {
            // This assumes the repository returns a non-null profile; the property reads below
            // would throw on null.
            Profile profile = await _profileRepository.GetProfile(username);

            _accountManager.HasAcceptedTermsAndConditions = profile.TermsAndConditionsAccepted;
            _accountManager.DisplayName = profile.FirstName;
            _accountManager.AccountNumber = profile.AccountNumber;
            _accountManager.MobileAccountNumber = profile.MobileAccountNumber;
            _accountManager.AccountStatus = profile.AccountStatus;

            // The mock-only flags are copied only when the configured environment is dev_mock. In
            // every other environment the mock manager keeps its previous values.
            if (_configurationManager.EnvironmentName.Equals(EnvironmentName.dev_mock))
            {
                _mockAccountManager.ConnectionManagerForceDisplay = profile.ConnectionManagerForceDisplay;
                _mockAccountManager.DynamicFeedbackForceHide = profile.DynamicFeedbackForceHide;
            }

            return profile;
        }

        public async Task UpdateTermsAndConditions(bool hasAcceptedTermsAndConditions)
        {
            // The repository update is awaited first, so if it throws, the local flag and the
            // handler notification are skipped.
            await _profileRepository.UpdateTermsAndConditions(hasAcceptedTermsAndConditions);
            _accountManager.HasAcceptedTermsAndConditions = hasAcceptedTermsAndConditions;
            _accountManager.AccountHandler?.OnAcceptedTermsAndConditions();
        }
    }
}
