/*
 * Adds a PATCH extension to HttpClient. It builds a request that carries the given content to the
 * URI and hands it to SendAsync, so the client's headers and handlers still apply.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Extensions
{
    public static class HttpClientExtensions
    {
        /// <summary>
        /// Method name given to HttpMethod for each request that PatchAsync builds.
        /// </summary>
        private static string Patch = "PATCH";

        public static Task<HttpResponseMessage> PatchAsync(this HttpClient client, Uri uri, HttpContent content)
        {
            var request = new HttpRequestMessage(new HttpMethod(Patch), uri)
            {
                Content = content
            };
            // The task is returned without being awaited, so exceptions and the response come
            // through it to the caller.
            return client.SendAsync(request);
        }
    }

}
