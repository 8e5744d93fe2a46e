/*
 * An API client exception whose status code is always 404 Not Found, optionally carrying the HTTP
 * response and an error message.
 */
using System.Net;
using System.Net.Http;

namespace ZalvaTo.Lib.Core.Exceptions
{
    public class ApiClientNotFoundException : ApiClientException
    {
        /// <summary>
        /// Chains to the parameterless constructor, so the 404 status is set before the response
        /// and message are stored.
        /// </summary>
        public ApiClientNotFoundException(HttpResponseMessage response, ApiClientErrorMessage message = null) : this()
        {
            HttpResponseMessage = response;
            ExceptionMessage = message;
        }

        public ApiClientNotFoundException() =>
            HttpStatusCode = HttpStatusCode.NotFound;
    }
}
