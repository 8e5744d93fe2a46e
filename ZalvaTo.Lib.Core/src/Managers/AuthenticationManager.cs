/*
 * Holds the signed-in state. The token and its time live in memory, while account identity values
 * are read from and written to the session cache under fixed keys on every access. An inactivity
 * timer, started and restarted by ResetTimer, removes the session when it elapses and then
 * notifies AuthenticationHandler and the TokenExpired callback. RemoveSession and
 * ForceRemoveSession clear the token; the forced variant also sets a one-shot flag that
 * ShouldForceSignOut reports once and then clears.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Timers;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers
{
    public class AuthenticationManager : IAuthenticationManager
    {
        private const string PartnerTypeKey = "AuthenticationManager:PartnerType";
        private const string BillingDivisionIdKey = "AuthenticationManager:BillingDivisionId";
        private const string BillingDivisionKey = "AuthenticationManager:BillingDivision";
        private const string BillingIdKey = "AuthenticationManager:BillingId";
        private const string PrincipleKey = "AuthenticationManager:Principle";
        private const string SystemKey = "AuthenticationManager:System";
        private const string AgentKey = "AuthenticationManager:Agent";
        private const string CustomerTypeKey = "AuthenticationManager:CustomerType";
        private const string AccountGuidKey = "AuthenticationManager:AccountGuid";

        private readonly ICacheProvider _sessionCache;
        /// <summary>
        /// A System.Timers.Timer created stopped, so no expiry can happen until ResetTimer is first
        /// called.
        /// </summary>
        private readonly Timer InactivityTimer;
        /// <summary>
        /// Tracks if session is forcefully removed. This should only be used to check if authenicated when app is entering foreground, do not use to check authentication if a token still remains
        /// </summary>
        private bool _sessionWasForceRemoved = false;

        public System.Action TokenExpired { get; set; }
        public System.Action OnTokenRemoved { get; set; }
        public System.Action OnTokenCreated { get; set; }
        public string Token { get; set; }
        public string TokenTime { get; set; }

        /// <summary>
        /// These identity properties go to the session cache on every get and set and keep no local
        /// copy. RemoveSession does not touch them, so they keep their values after the token is
        /// cleared.
        /// </summary>
        public string PartnerType
        {
            get => _sessionCache.GetObject<string>(PartnerTypeKey);
            set => _sessionCache.InsertObject(PartnerTypeKey, value);
        }

        public string Agent
        {
            get => _sessionCache.GetObject<string>(AgentKey);
            set => _sessionCache.InsertObject(AgentKey, value);
        }

        public string BillingDivision
        {
            get => _sessionCache.GetObject<string>(BillingDivisionKey);
            set => _sessionCache.InsertObject(BillingDivisionKey, value);
        }

        public string BillingDivisionId
        {
            get => _sessionCache.GetObject<string>(BillingDivisionIdKey);
            set => _sessionCache.InsertObject(BillingDivisionIdKey, value);
        }

        public string BillingId
        {
            get => _sessionCache.GetObject<string>(BillingIdKey);
            set => _sessionCache.InsertObject(BillingIdKey, value);
        }

        public string Principle
        {
            get => _sessionCache.GetObject<string>(PrincipleKey);
            set => _sessionCache.InsertObject(PrincipleKey, value);
        }

        public string System
        {
            get => _sessionCache.GetObject<string>(SystemKey);
            set => _sessionCache.InsertObject(SystemKey, value);
        }

        public CustomerType CustomerType
        {
            get => _sessionCache.GetObject<CustomerType>(CustomerTypeKey);
            set => _sessionCache.InsertObject(CustomerTypeKey, value);
        }

        public string AccountGuid
        {
            get => _sessionCache.GetObject<string>(AccountGuidKey);
            set => _sessionCache.InsertObject(AccountGuidKey, value);
        }

        /// <summary>
        /// Depends only on Token; the cached identity values play no part.
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                return Token != null;
            }
        }

        public IAuthenticationHandler AuthenticationHandler { get; set; }

        public bool IsHeadersAdded { get; set; }

        AuthenticationHeaderValue IAuthenticationManager.BasicAuthHeader { get; set; }

        /// <summary>
        /// Read-once: the flag is cleared on every call, so only the first call after a forced
        /// removal can return true, and only while no new token has been set.
        /// </summary>
        public bool ShouldForceSignOut()
        {
            bool shouldForceSignOut = !IsAuthenticated && _sessionWasForceRemoved;

            //Since we are returning ForceRemoveSession, reset it back to its default value
            _sessionWasForceRemoved = false;

            return shouldForceSignOut;
        }

        /// <summary>
        /// OnTokenRemoved runs after Token is null, so it sees IsAuthenticated as false. It runs
        /// before IsHeadersAdded is reset, so it still sees the old header state.
        /// </summary>
        public void RemoveSession()
        {
            Token = null;
            OnTokenRemoved?.Invoke();
            IsHeadersAdded = false;
        }

        /// <summary>
        /// The flag is set after RemoveSession returns, so OnTokenRemoved cannot yet tell a forced
        /// removal from a normal one.
        /// </summary>
        public void ForceRemoveSession()
        {
            RemoveSession();

            _sessionWasForceRemoved = true;
        }

        /// <summary>
        /// Stopping before starting restarts the countdown from the full interval, so each call
        /// pushes expiry back. For example, with a Timeout of 600000 the session ends ten minutes
        /// after the last call.
        /// </summary>
        public void ResetTimer()
        {
            InactivityTimer.Stop();
            InactivityTimer.Enabled = true;
            InactivityTimer.Start();
        }

        public AuthenticationManager(ICacheManager cacheManager, IConfigurationManager configManager)
        {
            _sessionCache = cacheManager.SessionCache;
            InactivityTimer = new Timer();
            // Timeout is converted to a double and used as milliseconds, the unit of
            // Timer.Interval.
            InactivityTimer.Interval = Convert.ToDouble(configManager.Timeout);
            InactivityTimer.Elapsed += OnTimedEvent;
        }

        /// <summary>
        /// Raised on a thread-pool thread because no SynchronizingObject is set, so the callbacks
        /// below do not run on the UI thread. The timer is stopped first so it fires once per
        /// ResetTimer. AuthenticationHandler must be set by then, or the call to it throws before
        /// TokenExpired is invoked.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            InactivityTimer.Stop();
            InactivityTimer.Enabled = false;
            RemoveSession();
            AuthenticationHandler.OnTokenExpired();
            TokenExpired?.Invoke();
        }
    }
}
