/*
 * Exception that holds only the HTTP response; it derives from Exception directly, so catching
 * ApiClientException does not catch it.
 */
using System;
using System.Net.Http;

namespace ZalvaTo.Lib.Core.Exceptions
{
    public class ApiClientUnauthorizedException : Exception
    {
        public ApiClientUnauthorizedException(HttpResponseMessage response)
        {
            HttpResponseMessage = response;
        }

        public HttpResponseMessage HttpResponseMessage { get; private set; }
    }
}
