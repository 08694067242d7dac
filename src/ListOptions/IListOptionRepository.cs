/*
 * Adds queries for option sets to the generic repository: lookup by name, a filtered count
 * returned as int, and a filtered, sortable, paged list.
 */
using Volo.Abp.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Services;
using Volo.Abp.EventBus.Distributed;

namespace Jalrinix.WorkList.ListOptions
{
    public interface IListOptionRepository : IRepository<ListOption, Guid>
    {
        Task<ListOption> FindByNameAsync(string listOptionName, CancellationToken cancellationToken = default);

        Task<int> GetCountAsync(string filter = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// includeDetails defaults to true. Paging defaults to int.MaxValue and skipCount 0, so by
        /// default every match comes back.
        /// </summary>
        Task<List<ListOption>> GetListAsync(
            string filter = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            bool includeDetails = true,
            CancellationToken cancellationToken = default);
    }
}
