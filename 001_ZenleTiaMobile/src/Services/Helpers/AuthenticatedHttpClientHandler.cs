/*
 * The token delegate is called again for every request, so a token that is obtained or cleared
 * after the client is built takes effect on the next call.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace ZenleTia.Mobile.Services.Helpers
{
    /// <summary>
    /// Puts "Authorization: Bearer TOKEN" on each request while there is a token.
    /// </summary>
    public class AuthenticatedHttpClientHandler : HttpClientHandler
    {
        readonly Func<Task<string>> _getToken;

        public AuthenticatedHttpClientHandler(Func<Task<string>> getToken)
        {
            _getToken = getToken;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var token = await _getToken();
            // When the token is null or empty, the request's headers are left as they are.
            if (!string.IsNullOrEmpty(token))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            return await base.SendAsync(request, cancellationToken);
        }
    }
}
