/*
 * Base for HTTP services that share one authenticated client, rooted at the configured endpoint
 * host plus a per-service segment, with Akavache-backed caching keyed by the runtime class name.
 * Task-based calls swallow any exception and give back the type's default value instead.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Akavache;
using System.Reactive.Linq;
using System.Net.Http.Headers;
using ZenleTia.Mobile.Services.Helpers;

namespace ZenleTia.Mobile.Services
{
    public class BaseService
    {
        private string _className;

        public BaseService(string segment)
        {
            Client = new HttpClient(new AuthenticatedHttpClientHandler(GetToken))
            {
                BaseAddress = new Uri($"{AppSettingsService.Instance.EndpointHost}/{segment}"),
            };

            _className = GetType().Name;
        }

        protected HttpClient Client { get; private set; }

        public Task<string> GetToken()
        {
            return Task.FromResult(AccountService.Instance.AuthenticationToken);
        }

        protected string BuildKey(string methodName, params object[] args)
        {
            var className = GetType().Name;
            // In a subclass FooService, BuildKey("Get", 5, "a") gives "FooService.Get:5:a"; with
            // no args the key ends in a colon.
            return $"{className}.{methodName}:{string.Join(":", args)}";
        }

        protected IObservable<T> ManagedCall<T>(string key, Func<IObservable<T>> func, TimeSpan? expiration = null, bool forceRefresh = false)
        {
            var cacheKey = $"{_className}.{key}";

            if (forceRefresh)
                CacheService.BlobCache.Invalidate(cacheKey).Subscribe();

            // Akavache emits any cached value, then refetches when the entry is older than
            // expiration, five minutes by default, so an entry saved six minutes ago is refetched.
            return CacheService.BlobCache.GetAndFetchLatest(cacheKey, func, dateOffset => (DateTimeOffset.Now - dateOffset) > (expiration ?? DefaultTimeSpan));
        }

        protected async Task<T> ManagedCall<T>(string key, Func<Task<T>> func, TimeSpan? expiration = null)
        {
            try
            {
                return await func();
            }
            catch (Exception)
            {
            }

            // Reached only when func throws, so callers get null or zero instead of an error.
            return default(T);
        }

        protected async Task ManagedCall(Func<Task> func)
        {
            try
            {
                await func();
            }
            catch (Exception)
            {
            }
        }

        protected static TimeSpan DefaultTimeSpan = new TimeSpan(0, 5, 0);
    }
}
