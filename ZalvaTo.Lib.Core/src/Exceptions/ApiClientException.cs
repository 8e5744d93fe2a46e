/*
 * Base exception for failed API calls, holding the HTTP response, the optional parsed error body
 * and the status code as an int; the subclasses pass their arguments straight to the response
 * constructor.
 */
using System;
using System.Net;
using System.Net.Http;

namespace ZalvaTo.Lib.Core.Exceptions
{
    public class ApiClientException : Exception
    {
        public ApiClientException() {}

        public ApiClientException(HttpResponseMessage response, ApiClientErrorMessage message = null)
        {
            HttpResponseMessage = response;
            ExceptionMessage = message;
            // Reads response.StatusCode, so a null response throws here; a 404 response, for
            // example, gives StatusCode 404.
            StatusCode = (int)response.StatusCode;
        }

        public HttpResponseMessage HttpResponseMessage { get; protected set; }

        public ApiClientErrorMessage ExceptionMessage { get; protected set; }

        public HttpStatusCode HttpStatusCode { get; protected set; }

        public int StatusCode { get; protected set; }
    }
}
