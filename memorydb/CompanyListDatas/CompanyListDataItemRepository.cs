/*
 * Reads company list items from the in-memory store. It returns one list's items in Sort order, or
 * joins items with company lists using separate entity filters for each side and keeps only the
 * lists that own a matching item. The join resolves the company list repository lazily and runs in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.CompanyListDatas;

/// <summary>
/// 公司清单明细内存仓储
/// </summary>
public class CompanyListDataItemRepository : MemoryDbRepository<CompanyListDataItem, Guid>, ICompanyListDataItemRepository
{
    /// <summary>
    /// The result is ascending by Sort and is empty when the list has no items.
    /// </summary>
    public async Task<List<CompanyListDataItem>> GetListAllAsync(Guid listDataId, CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync()).Where(x => x.CompanyListDataId == listDataId).OrderBy(x => x.Sort).ToList();
    }

    /// <summary>
    /// The company lists matching the sop arguments that hold items matching the sop item arguments, each with those items.
    /// </summary>
    public async Task<List<CompanyListDataWithDetails>> GetListSopByItemEntityAsync(string sopEntityTypeName = null, string sopEntityId = null,
        string sopItemEntityTypeName = null, string sopItemEntityId = null, CancellationToken cancellationToken = default)
    {
        // A null argument skips its filter, so with all four null every item and every list take
        // part. Items are sorted by Sort here so that each list's slice keeps that order.
        var items = (await GetQueryableAsync())
            .WhereIf(sopItemEntityTypeName != null, x => x.EntityTypeName == sopItemEntityTypeName)
            .WhereIf(sopItemEntityId != null, x => x.EntityId == sopItemEntityId)
            .OrderBy(x => x.Sort)
            .ToList();
        // The lists are ordered newest first, and that order carries into the result.
        var lists = (await LazyServiceProvider.LazyGetRequiredService<ICompanyListDataRepository>().GetQueryableAsync())
            .WhereIf(sopEntityTypeName != null, x => x.EntityTypeName == sopEntityTypeName)
            .WhereIf(sopEntityId != null, x => x.EntityId == sopEntityId)
            .OrderByDescending(x => x.CreationTime)
            .ToList();
        // Each list is paired with its own matching items, and lists left with none are dropped.
        // For example, if list A owns a matching item and list B owns none, only A is returned.
        return lists
            .Select(list => new CompanyListDataWithDetails(list, items.Where(x => x.CompanyListDataId == list.Id).ToList()))
            .Where(x => x.Items.Any())
            .ToList();
    }
}
