// Stands in for the Akavache package, which no registry here serves: a key-value cache kept on
// disk in the phone's storage (the folder that PHONE_STORAGE names), in a folder named
// ApplicationName, one JSON file a key holding the value and the time it was written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Akavache
{
    public static class BlobCache
    {
        static readonly string Storage = Environment.GetEnvironmentVariable("PHONE_STORAGE") ?? "phone-storage";
        static IBlobCache _localMachine;

        public static string ApplicationName { get; set; } = "Akavache";
        public static DateTimeKind? ForcedDateTimeKind { get; set; }

        public static IBlobCache LocalMachine
        {
            get { return _localMachine ?? (_localMachine = new DiskBlobCache(Path.Combine(Storage, ApplicationName))); }
        }

        /// <summary>
        /// Every write is on disk when its observable completes, so nothing is left to flush.
        /// </summary>
        public static IObservable<Unit> Shutdown()
        {
            return Observable.Return(Unit.Default);
        }
    }

    /// <summary>
    /// Only these five members exist in this stub; Akavache's own IBlobCache also has others, such
    /// as Flush and GetAllKeys.
    /// </summary>
    public interface IBlobCache
    {
        IObservable<Unit> Invalidate(string key);
        IObservable<Unit> InvalidateAll();
        IObservable<T> GetObject<T>(string key);
        /// <summary>
        /// Akavache's InsertObject also takes an optional absolute expiration. This one takes none,
        /// so a stored entry stays until it is invalidated.
        /// </summary>
        IObservable<Unit> InsertObject<T>(string key, T value);
        /// <summary>
        /// Akavache's GetAndFetchLatest also takes an absolute expiration, a flag that invalidates
        /// the entry when the fetch fails, and a predicate that checks the fetched value. None of
        /// these exist here.
        /// </summary>
        IObservable<T> GetAndFetchLatest<T>(string key, Func<IObservable<T>> fetchFunc, Func<DateTimeOffset, bool> fetchPredicate = null);
    }

    class DiskBlobCache : IBlobCache
    {
        readonly string _folder;
        readonly object _gate = new object();

        public DiskBlobCache(string folder)
        {
            _folder = folder;
        }

        JsonSerializerSettings JsonSettings
        {
            get
            {
                return new JsonSerializerSettings
                {
                    DateTimeZoneHandling = BlobCache.ForcedDateTimeKind == DateTimeKind.Utc ? DateTimeZoneHandling.Utc
                        : BlobCache.ForcedDateTimeKind == DateTimeKind.Local ? DateTimeZoneHandling.Local : DateTimeZoneHandling.RoundtripKind
                };
            }
        }

        string FileOf(string key)
        {
            var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key)));
            return Path.Combine(_folder, hash + ".json");
        }

        Entry Read(string key)
        {
            lock (_gate)
            {
                var file = FileOf(key);
                return File.Exists(file) ? JsonConvert.DeserializeObject<Entry>(File.ReadAllText(file), JsonSettings) : null;
            }
        }

        void Write<T>(string key, T value)
        {
            var json = JsonConvert.SerializeObject(new Entry { Key = key, Time = DateTimeOffset.Now, Value = value == null ? JValue.CreateNull() : JToken.FromObject(value, JsonSerializer.Create(JsonSettings)) }, JsonSettings);
            lock (_gate)
            {
                Directory.CreateDirectory(_folder);
                File.WriteAllText(FileOf(key), json);
            }
        }

        public IObservable<Unit> Invalidate(string key)
        {
            return Observable.Defer(() =>
            {
                lock (_gate)
                    File.Delete(FileOf(key));
                return Observable.Return(Unit.Default);
            });
        }

        public IObservable<Unit> InvalidateAll()
        {
            return Observable.Defer(() =>
            {
                lock (_gate)
                {
                    if (Directory.Exists(_folder))
                        Directory.Delete(_folder, true);
                }
                return Observable.Return(Unit.Default);
            });
        }

        public IObservable<T> GetObject<T>(string key)
        {
            return Observable.Defer(() =>
            {
                var entry = Read(key);
                return entry == null
                    ? Observable.Throw<T>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."))
                    : Observable.Return(entry.Value.ToObject<T>(JsonSerializer.Create(JsonSettings)));
            });
        }

        public IObservable<Unit> InsertObject<T>(string key, T value)
        {
            return Observable.Defer(() =>
            {
                Write(key, value);
                return Observable.Return(Unit.Default);
            });
        }

        /// <summary>
        /// Emits the cached value first when there is one; then, when there is none or the
        /// predicate (given the time the value was written) says it is stale, fetches, stores and
        /// emits the fresh value.
        /// </summary>
        public IObservable<T> GetAndFetchLatest<T>(string key, Func<IObservable<T>> fetchFunc, Func<DateTimeOffset, bool> fetchPredicate = null)
        {
            return Observable.Defer(() =>
            {
                var entry = Read(key);
                var cached = entry == null ? Observable.Empty<T>() : Observable.Return(entry.Value.ToObject<T>(JsonSerializer.Create(JsonSettings)));
                var stale = entry == null || fetchPredicate == null || fetchPredicate(entry.Time);
                var fetched = stale ? fetchFunc().Do(value => Write(key, value)) : Observable.Empty<T>();
                return cached.Concat(fetched);
            });
        }

        class Entry
        {
            public string Key { get; set; }
            public DateTimeOffset Time { get; set; }
            public JToken Value { get; set; }
        }
    }
}
