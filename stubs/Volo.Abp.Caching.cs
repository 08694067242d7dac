// Stand-in for Volo.Abp.Caching (ABP's typed distributed cache), which NuGet does not serve here.
// It hands on to Microsoft.Extensions.Caching.Memory and keeps the items themselves.
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;

namespace Volo.Abp.Caching
{
    public interface IDistributedCache<TCacheItem> where TCacheItem : class
    {
        /// <summary>
        /// The cached item of the key; on a miss, what the factory returns, kept unless it is null.
        /// </summary>
        Task<TCacheItem> GetOrAddAsync(string key, Func<Task<TCacheItem>> factory);
    }

    public class DistributedCache<TCacheItem> : IDistributedCache<TCacheItem> where TCacheItem : class
    {
        private readonly IMemoryCache _memoryCache;

        public DistributedCache(IMemoryCache memoryCache)
        {
            _memoryCache = memoryCache;
        }

        public async Task<TCacheItem> GetOrAddAsync(string key, Func<Task<TCacheItem>> factory)
        {
            var cacheKey = typeof(TCacheItem).FullName + ":" + key;
            if (_memoryCache.TryGetValue(cacheKey, out TCacheItem item))
            {
                return item;
            }

            item = await factory();
            if (item != null)
            {
                _memoryCache.Set(cacheKey, item);
            }

            return item;
        }
    }
}
