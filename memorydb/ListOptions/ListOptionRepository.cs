/*
 * Stores list options in memory, finds one option by exact name, and reads or counts options whose
 * name contains a filter text; reads are newest first by default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.ListOptions;

/// <summary>
/// 列表定义选项内存仓储；选项项随选项保存
/// </summary>
public class ListOptionRepository : MemoryDbRepository<ListOption, Guid>, IListOptionRepository
{
    public async Task<ListOption> FindByNameAsync(string listOptionName, CancellationToken cancellationToken = default)
    {
        // The name must match exactly; the result is null when no option has that name.
        return await FindAsync(x => x.Name == listOptionName, cancellationToken);
    }

    public async Task<int> GetCountAsync(string filter = null, CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), filter).Count();
    }

    /// <summary>
    /// A null or empty filter returns all options, paged by skipCount and maxResultCount.
    /// </summary>
    public async Task<List<ListOption>> GetListAsync(string filter = null, string sorting = null, int maxResultCount = int.MaxValue,
        int skipCount = 0, bool includeDetails = true, CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), filter).SortAndPage(sorting, "CreationTime desc", skipCount, maxResultCount).ToList();
    }

    private static IQueryable<ListOption> Filter(IQueryable<ListOption> query, string filter)
    {
        // Options with a null Name never match a non-empty filter.
        return query.WhereIf(!string.IsNullOrEmpty(filter), x => x.Name.Has(filter));
    }
}
