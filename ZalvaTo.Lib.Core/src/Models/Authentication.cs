/*
 * Result of signing in: an enum-named status plus the token, user, billing and account identifiers
 * returned for the session.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Enums;
using Newtonsoft.Json.Converters;

namespace ZalvaTo.Lib.Core.Models
{
    public class Authentication
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public AuthenticationStatusTypes Status { get; set; }

        public string Username { get; set; }
        public string Token { get; set; }
        public string Agent { get; set; }
        public string BillingDivision { get; set; }
        public string BillingDivisionId { get; set; }
        public string BillingId { get; set; }
        public string PartnerType { get; set; }
        public string Principle { get; set; }
        public string System { get; set; }
        /// <summary>
        /// No converter on this enum, so Json.NET writes it as a number, unlike Status above.
        /// </summary>
        public CustomerType CustomerType { get; set; }
        public string AccountGuid { get; set; }
    }
}
