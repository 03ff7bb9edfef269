using System;
using System.Net.Http;

namespace ZenleTia.Mobile.Helpers
{
    /// <summary>
    /// EnsureSuccessStatusCode with a caller's handler for a failed status: a response that
    /// succeeded, or whose failure the handler took, is returned; otherwise it throws as the
    /// framework's method does.
    /// </summary>
    public static class HttpResponseMessageExtensions
    {
        public static HttpResponseMessage EnsureSuccessStatusCode(this HttpResponseMessage response, Action<HttpResponseMessage> onFailure)
        {
            if (response.IsSuccessStatusCode || onFailure == null)
                return response.EnsureSuccessStatusCode();

            onFailure(response);
            return response;
        }

        /// <summary>
        /// The handler says whether it took the failure.
        /// </summary>
        public static HttpResponseMessage EnsureSuccessStatusCode(this HttpResponseMessage response, Func<HttpResponseMessage, bool> onFailure)
        {
            if (response.IsSuccessStatusCode || onFailure == null || !onFailure(response))
                return response.EnsureSuccessStatusCode();

            return response;
        }
    }
}
