/*
 * Wraps JSON calls to the app's backend. Each method reads the host from AppSettingsService,
 * creates and disposes its own HttpClient, and sends the request. It then passes the response to
 * an EnsureSuccessStatusCode extension along with an optional caller callback, and turns the reply
 * into T. Bodies go out through the ToJson extension as UTF-8 application/json, and replies come
 * back through FromJson, except in the multipart upload, which uses JsonUtils. The POST methods
 * rewrap a WebException as HttpRequestException, while the GET methods let exceptions pass through
 * as thrown.
 */
using System;
using System.Threading.Tasks;

using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;
using System.Text;
using FFImageLoading;
using System.Net;
using ZenleTia.To;
using ZenleTia.Mobile.Services;

namespace ZenleTia.Mobile.Helpers
{
    public static class HttpUtility
    {
        public static async Task<T> PostAsync<T>(string resourceAddress, object body = null, Action<HttpResponseMessage> customErrorExpectedResponse = null)
        {
            try
            {
                // Read on every call, so a changed endpoint setting takes effect on the next
                // request; new Uri throws if the value is null or not an absolute URI.
                var baseAddress = AppSettingsService.Instance.EndpointHost;

                // A relative resourceAddress is resolved against this base by URI rules: a base
                // ending in /api with resource items resolves to /items on the host, so the base
                // needs a trailing slash to keep its last segment.
                using (var httpClient = new HttpClient() { BaseAddress = new Uri(baseAddress) })
                {
                    HttpResponseMessage response;
                    // A null body sends a POST with no content at all rather than a JSON null.
                    if (body != null)
                    {
                        var content = new StringContent(body.ToJson(), Encoding.UTF8, "application/json");
                        response = await httpClient.PostAsync(resourceAddress, content);
                    }
                    else
                        response = await httpClient.PostAsync(resourceAddress, null);


                    var result = await response.EnsureSuccessStatusCode(customErrorExpectedResponse).Content.ReadAsStringAsync();

                    return result.FromJson<T>();
                }
            }
            catch (WebException webException)
            {
                // Keeps the WebException as InnerException, so callers can handle one exception
                // type yet still inspect the transport cause.
                throw new HttpRequestException("HTTPRequest error", webException);
            }
        }

        public static async Task<T> GetAsync<T>(string resourceAddress, Action<HttpResponseMessage> customErrorExpectedResponse = null, bool renegotiate = false)
        {
            var baseAddress = AppSettingsService.Instance.EndpointHost;

            using (var httpClient = new HttpClient() { BaseAddress = new Uri(baseAddress) })
            {

                var response = await httpClient.GetAsync(resourceAddress);

                var result = await response.EnsureSuccessStatusCode(customErrorExpectedResponse).Content.ReadAsStringAsync();

                return result.FromJson<T>();
            }
        }
        public static async Task<T> PostAuthAsync<T>(string resourceAddress, object body = null, Func<HttpResponseMessage, bool> customErrorExpectedResponse = null,
            bool renegotiate = true)
        {
            
            
            try
            {
                var baseAddress = AppSettingsService.Instance.EndpointHost;

                using (var httpClient = new HttpClient() { BaseAddress = new Uri(baseAddress) })
                {
                    HttpResponseMessage response;
                    if (body != null)
                    {
                        var content = new StringContent(body.ToJson(), Encoding.UTF8, "application/json");
                        response = await httpClient.PostAsync(resourceAddress, content);
                    }
                    else
                        response = await httpClient.PostAsync(resourceAddress, null);

                    // Because the callback here is a Func returning bool, this call binds to a
                    // different EnsureSuccessStatusCode overload than PostAsync uses.
                    var result = await response.EnsureSuccessStatusCode(customErrorExpectedResponse).Content.ReadAsStringAsync();

                    return result.FromJson<T>();
                }
            }
            catch (WebException webException)
            {
                throw new HttpRequestException("HTTPRequest error", webException);
            }
        }

        public static async Task<T> GetAuthAsync<T>(string resourceAddress, Action<HttpResponseMessage> customErrorExpectedResponse = null,
            bool renegotiate = true)
        {            
            var baseAddress = AppSettingsService.Instance.EndpointHost;

            using (var httpClient = new HttpClient() { BaseAddress = new Uri(baseAddress) })
            {

                var response = await httpClient.GetAsync(resourceAddress);

                var result = await response.EnsureSuccessStatusCode(customErrorExpectedResponse).Content.ReadAsStringAsync();

                return result.FromJson<T>();
            }
        }       

        public static async Task<T> PostUploadAuthAsync<T>(string resourceAddress, string filename, string contentType, bool uploadFromCamera,
           string comment, Stream stream)        
        {
           
            var baseAddress = AppSettingsService.Instance.EndpointHost;

            using (var httpClient = new HttpClient() { BaseAddress = new Uri(baseAddress) })
            {
                // Builds a one-part multipart form that holds the file stream and carries its
                // metadata as headers on that part; a null comment becomes an empty X-Comment, and
                // the camera flag is sent as 1 or 0.
                var multiPartContent = new MultipartFormDataContent();
                var streamContent = new StreamContent(stream);
                // HttpHeaders.Add validates values, so a malformed contentType throws
                // FormatException here, before any request is sent.
                streamContent.Headers.Add("Content-Type", contentType);
                // The filename serves as both the form field name and the file name.
                streamContent.Headers.Add("Content-Disposition", $"form-data; name=\"{filename}\"; filename=\"{filename}\"");
                streamContent.Headers.Add("X-Comment", comment ?? "");
                streamContent.Headers.Add("X-UploadFromCamera", uploadFromCamera ? "1" : "0");
                multiPartContent.Add(streamContent, filename, filename);

                var response = await httpClient.PostAsync(resourceAddress, multiPartContent);

                // Uses the standard HttpResponseMessage check, which throws HttpRequestException
                // for any non-2xx status; no custom callback applies here.
                response.EnsureSuccessStatusCode();
                
                return JsonUtils.DefaultJsonDeserialize<T>(await response.Content.ReadAsStringAsync());
            }
        }
    }
}
