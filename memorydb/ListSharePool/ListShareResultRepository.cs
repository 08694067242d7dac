/*
 * Stores share results in memory and reads them newest first by default, or counts them, using one
 * text filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.ListSharePool;

/// <summary>
/// 共享结果内存仓储
/// </summary>
public class ListShareResultRepository : MemoryDbRepository<ListShareResult, Guid>, IListShareResultRepository
{
    /// <summary>
    /// Reads use the same filter as GetCountAsync, so the count equals the unpaged total.
    /// </summary>
    public async Task<List<ListShareResult>> GetListAsync(string filter = null, string sorting = null, int maxResultCount = int.MaxValue,
        int skipCount = 0, CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), filter).SortAndPage(sorting, "CreationTime desc", skipCount, maxResultCount).ToList();
    }

    public async Task<int> GetCountAsync(string filter = null, CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), filter).Count();
    }

    private static IQueryable<ListShareResult> Filter(IQueryable<ListShareResult> query, string filter)
    {
        // A result matches when either its template name or its reason contains the text; null
        // fields never match.
        return query.WhereIf(!string.IsNullOrEmpty(filter), x => x.ListDataName.Has(filter) || x.Reason.Has(filter));
    }
}
