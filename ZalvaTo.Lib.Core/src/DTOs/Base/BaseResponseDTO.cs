/*
 * Abstract base for JSON response payloads: Newtonsoft maps the txnId, timestamp, message and
 * systemErrorCode keys onto these four properties for every subclass.
 */
using System;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.DTOs.Base
{
    public abstract class BaseResponseDTO
    {
        [JsonProperty("txnId")]
        public string TxnId { get; set; }

        [JsonProperty("timestamp")]
        public DateTime Timestamp { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("systemErrorCode")]
        public string SystemErrorCode { get; set; }
    }
}
