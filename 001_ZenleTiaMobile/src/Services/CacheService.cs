/*
 * Wraps Akavache's LocalMachine blob cache behind static helpers that turn a missing key into a
 * default value and swallow insert and remove errors.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using System.Security;
using System.Reactive.Threading.Tasks;

namespace ZenleTia.Mobile.Services
{
	public class CacheService
	{
		/// <summary>
		/// Runs before any static member is used, so the name and UTC date kind are set first. The
		/// RecentIds seeding is started but not awaited, so it may still be running when the first
		/// caller reads.
		/// </summary>
		static CacheService()
		{
		    Akavache.BlobCache.ApplicationName = "ZenleTia";
            Akavache.BlobCache.ForcedDateTimeKind = DateTimeKind.Utc;

            Task.Run(async () =>
		    {
		        var recentIds = await GetObject<List<string>>("RecentIds");
                if(recentIds == null)
                    await InsertObject("RecentIds", new List<string>());
            });

		}

		public CacheService()
		{
		}

		public static IBlobCache BlobCache
		{
			get { return Akavache.BlobCache.LocalMachine; }
		}

		public static async Task RemoveObject(string key)
		{
			try
			{
                await Akavache.BlobCache.LocalMachine.Invalidate(key);
			}
			catch
			{
                
			}
		}

		public static async Task<T> GetObject<T>(string key)
		{
			
			try
			{
                return await BlobCache.GetObject<T>(key);
			}
			catch (KeyNotFoundException)
			{
			    return default(T);
			}
		}

		public static async Task InsertObject<T>(string key, T value)
		{
		    try
		    {
                await BlobCache.InsertObject(key, value);
            }
            catch { }
		}

		public static void ShutDown()
		{
			// Blocks until Akavache's shutdown observable completes.
			Akavache.BlobCache.Shutdown().Wait();
		}

	}
}
