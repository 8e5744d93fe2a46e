/*
 * A distinct ApiClientException subtype that callers can catch separately; it adds no state of its
 * own.
 */
using System.Net.Http;

namespace ZalvaTo.Lib.Core.Exceptions
{
    public class ApiBadRequestException : ApiClientException
    {
        public ApiBadRequestException(HttpResponseMessage response, ApiClientErrorMessage message = null) : base(response, message) { }
    }
}
