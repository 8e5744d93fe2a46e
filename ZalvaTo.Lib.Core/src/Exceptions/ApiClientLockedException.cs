/*
 * ApiClientException subtype for the locked case, with no state beyond the response and error
 * message.
 */
using System.Net.Http;

namespace ZalvaTo.Lib.Core.Exceptions
{
    public class ApiClientLockedException : ApiClientException
    {
        public ApiClientLockedException(HttpResponseMessage response, ApiClientErrorMessage message = null) : base(response, message) { }
    }
}
