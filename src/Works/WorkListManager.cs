/*
 * Reads work lists through a distributed cache keyed by the list id.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Caching;
using Volo.Abp.Domain.Services;

namespace Jalrinix.WorkList.Works
{
    public class WorkListManager : DomainService, IWorkListManager
    {
        private readonly IWorkListRepository _workListRepository;
        protected IDistributedCache<WorkList> DistributedCache { get; }
        public WorkListManager(IWorkListRepository workLists, IDistributedCache<WorkList> distributedCache)
        {
            _workListRepository = workLists;
            DistributedCache = distributedCache;
        }

        public async Task<WorkList> GetByIdAsync(Guid id)
        {
           // On a cache miss the repository is queried and the result stored under the id's string
           // form; later reads return the cached copy without hitting the repository.
           return  await DistributedCache.GetOrAddAsync(id.ToString(), async () => await _workListRepository.FindAsync(id));
        }
    }
}
