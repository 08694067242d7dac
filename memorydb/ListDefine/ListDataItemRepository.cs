/*
 * Queries list template items in the in-memory store. Paged reads and counts share one Filter and
 * sort by Sort when no sorting is given. A separate read gathers the items of every template bound
 * to one entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.ListDefine;

/// <summary>
/// 列表明细项内存仓储
/// </summary>
public class ListDataItemRepository : MemoryDbRepository<ListDataItem, Guid>, IListDataItemRepository
{
    /// <summary>
    /// With only listDataId given, the result is every item of that template ascending by Sort;
    /// ListDataRepository loads details this way. A null listDataId searches across all templates.
    /// </summary>
    public async Task<List<ListDataItem>> GetListAsync(Guid? listDataId = null, string filterText = null, string name = null,
        string description = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), listDataId, filterText, name, description)
            .SortAndPage(sorting, "Sort", skipCount, maxResultCount).ToList();
    }

    /// <summary>
    /// Template type and id are compared exactly, with no null skip, so a null entityId matches
    /// only templates whose EntityId is null. The items of all matching templates are merged into
    /// one Sort order, so items from different templates interleave when their Sort values overlap.
    /// </summary>
    public async Task<List<ListDataItem>> GetListByBusinessAsync(string entityTypeName, string entityId, CancellationToken cancellationToken = default)
    {
        var listIds = (await LazyServiceProvider.LazyGetRequiredService<IListDataRepository>().GetQueryableAsync())
            .Where(x => x.EntityTypeName == entityTypeName && x.EntityId == entityId)
            .Select(x => x.Id)
            .ToList();
        return (await GetQueryableAsync()).Where(x => listIds.Contains(x.ListDataId)).OrderBy(x => x.Sort).ToList();
    }

    public async Task<long> GetCountAsync(Guid? listDataId = null, string filterText = null, string name = null,
        string description = null, CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), listDataId, filterText, name, description).LongCount();
    }

    /// <summary>
    /// filterText matches when the name or the description contains it, while name and description
    /// each test their own field. All active conditions combine with AND, and a null field never
    /// matches.
    /// </summary>
    private static IQueryable<ListDataItem> Filter(IQueryable<ListDataItem> query, Guid? listDataId, string filterText, string name, string description)
    {
        return query
            .WhereIf(listDataId.HasValue, x => x.ListDataId == listDataId)
            .WhereIf(!string.IsNullOrEmpty(filterText), x => x.Name.Has(filterText) || x.Description.Has(filterText))
            .WhereIf(!string.IsNullOrEmpty(name), x => x.Name.Has(name))
            .WhereIf(!string.IsNullOrEmpty(description), x => x.Description.Has(description));
    }
}
