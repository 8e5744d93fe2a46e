/*
 * Model for an API error body: the JSON "message" field is read into an ApiErrorType through a
 * custom converter.
 */
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Exceptions
{
    public class ApiClientErrorMessage
    {
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        [JsonProperty("message")]
        public ApiErrorType ErrorType { get; set; }

        public ApiClientErrorMessage()
        {
        }
    }
}
