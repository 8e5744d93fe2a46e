using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Cards on file for the account.
    /// </summary>
    public class PaymentMethodsDTO
    {
        [JsonProperty("paymentMethods")]
        public List<PaymentMethodDTO> PaymentMethods { get; set; }
    }
}
