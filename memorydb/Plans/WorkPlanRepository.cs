/*
 * Stores work plans in memory and returns the plans one user created, filtered by optional title
 * text and creation-time bounds. Reads are always newest first and paged, and the count uses the
 * same query without paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.Plans;

/// <summary>
/// 工作计划内存仓储
/// </summary>
public class WorkPlanRepository : MemoryDbRepository<WorkPlan, Guid>, IWorkPlanRepository
{
    public async Task<List<WorkPlan>> GetListByUserIdAsync(Guid userId, string filter = null, DateTime? begin = null, DateTime? end = null,
        int skipCount = 0, int maxResultCount = int.MaxValue, CancellationToken cancellationToken = default)
    {
        // Sorting is passed as null, so the default "CreationTime desc" always applies.
        return (await ByUserAsync(userId, filter, begin, end)).SortAndPage(null, "CreationTime desc", skipCount, maxResultCount).ToList();
    }

    public async Task<int> GetCountByUserIdAsync(Guid userId, string filter = null, DateTime? begin = null, DateTime? end = null,
        CancellationToken cancellationToken = default)
    {
        return (await ByUserAsync(userId, filter, begin, end)).Count();
    }

    private async Task<IQueryable<WorkPlan>> ByUserAsync(Guid userId, string filter, DateTime? begin, DateTime? end)
    {
        // Both time bounds are inclusive and either can be left open. For example, begin = end = T
        // matches only plans created exactly at T.
        return (await GetQueryableAsync())
            .Where(x => x.CreatorId == userId)
            .WhereIf(!string.IsNullOrEmpty(filter), x => x.Title.Has(filter))
            .WhereIf(begin.HasValue, x => x.CreationTime >= begin)
            .WhereIf(end.HasValue, x => x.CreationTime <= end);
    }
}
