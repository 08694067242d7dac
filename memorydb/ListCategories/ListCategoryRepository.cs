/*
 * Stores list categories in memory and returns either their total count, as a long, or all of them
 * with no filter or ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.ListCategories;

/// <summary>
/// 列表分类内存仓储
/// </summary>
public class ListCategoryRepository : MemoryDbRepository<ListCategory, Guid>, IListCategoryRepository
{
    public async Task<long> TotalCountAsync(CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync()).LongCount();
    }

    public async Task<List<ListCategory>> GetListAllAsync(CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync()).ToList();
    }
}
