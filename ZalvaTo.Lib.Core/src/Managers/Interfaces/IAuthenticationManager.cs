/*
 * Holds the signed-in session: token, token time, partner and customer type, billing and account
 * identifiers, a basic auth header, and a flag for whether headers were added. Methods remove the
 * session or force its removal, reset a timer, and report whether a sign-out should be forced.
 */
using System;
using System.Net.Http.Headers;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IAuthenticationManager
    {
        string Token { get; set; }
        string TokenTime { get; set; }
        string PartnerType { get; set; }
        bool IsAuthenticated { get; }
        bool IsHeadersAdded { get; set; }
        AuthenticationHeaderValue BasicAuthHeader { get; set; }

        String Agent { get; set; }
        String BillingDivision { get; set; }
        String BillingDivisionId { get; set; }
        String BillingId { get; set; }
        String Principle { get; set; }
        String System { get; set; }
        CustomerType CustomerType { get; set; }
        String AccountGuid { get; set; }

        /// <summary>
        /// Token lifecycle hooks are settable Action properties rather than events. Assigning with
        /// = replaces any delegate already set, while += combines them.
        /// </summary>
        Action TokenExpired { get; set; }

        Action OnTokenRemoved { get; set; }

        Action OnTokenCreated { get; set; }

        bool ShouldForceSignOut();

        void RemoveSession();

        void ForceRemoveSession();

        void ResetTimer();

        IAuthenticationHandler AuthenticationHandler { get; set; }
    }
}
