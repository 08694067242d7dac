/*
 * Stores share-pool entries in memory and reads or counts them by template-name text and list
 * type, newest first by default. It also finds the entry for one template id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListDefine;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.ListSharePool;

/// <summary>
/// 共享项内存仓储
/// </summary>
public class ListSharePoolDataRepository : MemoryDbRepository<ListSharePoolData, Guid>, IListSharePoolDataRepository
{
    /// <summary>
    /// The default empty filter applies no name condition, and a null listDataType includes every
    /// type.
    /// </summary>
    public async Task<int> GetCountAsync(string filter = "", ListDataType? listDataType = null, CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), filter, listDataType).Count();
    }

    public async Task<List<ListSharePoolData>> GetListAsync(string filter = "", ListDataType? listDataType = null, string sorting = null,
        int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), filter, listDataType).SortAndPage(sorting, "CreationTime desc", skipCount, maxResultCount).ToList();
    }

    public async Task<ListSharePoolData> FindByListDataAsync(Guid listDataId)
    {
        // Returns null when the template has no share-pool entry.
        return await FindAsync(x => x.ListDataId == listDataId);
    }

    private static IQueryable<ListSharePoolData> Filter(IQueryable<ListSharePoolData> query, string filter, ListDataType? listDataType)
    {
        // The name text and the list type combine with AND when both are given.
        return query
            .WhereIf(!string.IsNullOrEmpty(filter), x => x.ListDataName.Has(filter))
            .WhereIf(listDataType.HasValue, x => x.ListDataType == listDataType);
    }
}
