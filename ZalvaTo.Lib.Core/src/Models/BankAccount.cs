/*
 * Bank account details used for automatic payment; the account type is a free string, not an enum.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaTo.Lib.Core.Models
{
    public class BankAccount
    {
        public string RoutingNumber { get; set; }

        public string AccountNumber { get; set; }

        public string AccountType { get; set; }
    }
}
