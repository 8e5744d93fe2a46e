/*
 * Signs a user in against the authentication repository and stores the result in the
 * authentication and configuration managers. Authenticate has three outcomes. A non-compliant
 * status goes to the handler and returns normally with nothing stored. A response
 * AuthenticationUtil accepts copies the token and account fields, restarts the timer, then signals
 * OnTokenCreated. Anything else throws. GetSELRANIASession reads a separate token without storing
 * it.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;

namespace ZalvaTo.Lib.Core.Services
{
    public class AuthenticationService : IAuthenticationService
	{
        private readonly IAuthenticationManager _authenticationManager = DependencyContainer.Get<IAuthenticationManager>();
        private readonly IAuthenticationRepository _authenticationRepository = DependencyContainer.Get<IAuthenticationRepository>();
        private readonly IConfigurationManager _configurationManager = DependencyContainer.Get<IConfigurationManager>();

        public async Task Authenticate(string username, string password, bool rememberMe, string imeiNumber)
        {

            Authentication authentication = await _authenticationRepository.CreateAuthentication(username, password, imeiNumber);

            if(authentication.Status == AuthenticationStatusTypes.NotCompliant)
            {
                _authenticationManager.AuthenticationHandler?.OnFailedCompliance(username, password, rememberMe);
                // Returning instead of throwing lets callers continue normally, with no new token
                // set by this call.
                return;
            }

            if (AuthenticationUtil.IsSuccessfulAuthentication(authentication))
            {
                _authenticationManager.Token = authentication.Token;
                _authenticationManager.ResetTimer();
                _authenticationManager.PartnerType = authentication.PartnerType;
                _authenticationManager.BillingDivisionId = authentication.BillingDivisionId;
                _authenticationManager.BillingDivision = authentication.BillingDivision;
                _authenticationManager.BillingId = authentication.BillingId;
                _authenticationManager.System = authentication.System;
                _authenticationManager.Agent = authentication.Agent;
                _authenticationManager.Principle = authentication.Principle;
                _authenticationManager.CustomerType = authentication.CustomerType;
                // Customer type is written to both managers, so code reading either sees the same
                // value.
                _configurationManager.CustomerType = authentication.CustomerType;
                _authenticationManager.AccountGuid = authentication.AccountGuid;

                // Invoked only after every field above is set, so subscribers see the complete
                // account data.
                _authenticationManager.OnTokenCreated?.Invoke();
                return;
            }

            // Any status the util rejects, other than NotCompliant, ends here. The exception
            // carries that status, with Error used when none is available.
            throw new ApiClientAuthenticationException(authentication?.Status ?? AuthenticationStatusTypes.Error);
        }

        /// <summary>
        /// Returns only the token from the SELRANIA session response.
        /// </summary>
        public async Task<string> GetSELRANIASession()
        {
            // Unlike Authenticate, nothing from this response is stored in the managers.
            var authentication = await _authenticationRepository.GetSELRANIASession();

            return authentication.Token;
        }
	}
}
