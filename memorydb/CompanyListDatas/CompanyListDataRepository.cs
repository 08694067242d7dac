/*
 * Queries company lists in the in-memory store: filtered, sorted and paged reads, counts,
 * exact-name lookups and lookups of lists with no entity id. Every query passes through the
 * private Filter. The "with details" reads page the lists first and then load each list's items,
 * in Sort order, from the item repository. When no sorting string is given, results are newest
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.CompanyListDatas;

/// <summary>
/// 公司清单内存仓储
/// </summary>
public class CompanyListDataRepository : MemoryDbRepository<CompanyListData, Guid>, ICompanyListDataRepository
{
    /// <summary>
    /// Returns null for an unknown id; otherwise returns the list with its items.
    /// </summary>
    public async Task<CompanyListDataWithDetails> GetWithDetailsAsync(Guid id)
    {
        var list = await FindAsync(id);
        return list == null ? null : await WithItemsAsync(list);
    }

    /// <summary>
    /// Items are loaded only for the page of lists returned, with one item query per list.
    /// </summary>
    public async Task<List<CompanyListDataWithDetails>> GetListWithDetailsAsync(string entityTypeName, string entityId, string filter = null,
        string businessName = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var lists = await GetListAsync(entityTypeName, entityId, filter, businessName, sorting, maxResultCount, skipCount, cancellationToken);
        return await WithItemsAsync(lists);
    }

    /// <summary>
    /// "Unbound" lists are those whose EntityId is null or empty; the entity-type and name filters
    /// still apply.
    /// </summary>
    public async Task<List<CompanyListDataWithDetails>> GetUnboundSopsAsync(string entityTypeName = null, string filter = null,
        string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default)
    {
        var lists = (await UnboundAsync(entityTypeName, filter)).SortAndPage(sorting, "CreationTime desc", skipCount, maxResultCount).ToList();
        return await WithItemsAsync(lists);
    }

    /// <summary>
    /// Uses the same query as GetUnboundSopsAsync without paging, so the count is the total across
    /// all pages.
    /// </summary>
    public async Task<int> GetUnboundSopsCountAsync(string entityTypeName = null, string filter = null, CancellationToken cancellationToken = default)
    {
        return (await UnboundAsync(entityTypeName, filter)).Count();
    }

    /// <summary>
    /// The defaults maxResultCount int.MaxValue and skipCount 0 return every match. A sorting
    /// string such as "Name asc" replaces the default "CreationTime desc".
    /// </summary>
    public async Task<List<CompanyListData>> GetListAsync(string entityTypeName = null, string entityId = null, string filter = null,
        string businessName = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), entityTypeName, entityId, filter, businessName)
            .SortAndPage(sorting, "CreationTime desc", skipCount, maxResultCount).ToList();
    }

    /// <summary>
    /// Applies the same filters as GetListAsync without paging, so the count is the full total.
    /// </summary>
    public async Task<int> GetCountAsync(string entityTypeName = null, string entityId = null, string filter = null,
        string businessName = null, CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), entityTypeName, entityId, filter, businessName).Count();
    }

    /// <summary>
    /// The newest list of that exact name matching the given arguments.
    /// </summary>
    public async Task<CompanyListData> FindByNameAsync(string name, string businessName = null, string entityTypeName = null,
        string entityId = null, CancellationToken cancellationToken = default)
    {
        // The name must match exactly, because the substring filter argument is passed as null.
        // When several lists share the name, the newest wins; null is returned when none match.
        return Filter(await GetQueryableAsync(), entityTypeName, entityId, null, businessName)
            .Where(x => x.Name == name)
            .OrderByDescending(x => x.CreationTime)
            .FirstOrDefault();
    }

    private async Task<IQueryable<CompanyListData>> UnboundAsync(string entityTypeName, string filter)
    {
        // The entity-id argument is null here so that only the "no entity id" condition applies to
        // that field.
        return Filter((await GetQueryableAsync()).Where(x => string.IsNullOrEmpty(x.EntityId)), entityTypeName, null, filter, null);
    }

    private async Task<CompanyListDataWithDetails> WithItemsAsync(CompanyListData list)
    {
        // Items come back ascending by Sort through the item repository's GetListAllAsync.
        var items = await LazyServiceProvider.LazyGetRequiredService<ICompanyListDataItemRepository>().GetListAllAsync(list.Id);
        return new CompanyListDataWithDetails(list, items);
    }

    private async Task<List<CompanyListDataWithDetails>> WithItemsAsync(List<CompanyListData> lists)
    {
        var result = new List<CompanyListDataWithDetails>();
        // Lists are awaited one by one, so the output keeps the input order.
        foreach (var list in lists)
        {
            result.Add(await WithItemsAsync(list));
        }

        return result;
    }

    private static IQueryable<CompanyListData> Filter(IQueryable<CompanyListData> query, string entityTypeName, string entityId,
        string filter, string businessName)
    {
        // The entity and business arguments filter whenever they are non-null, so an empty string
        // still filters and matches only empty values. The name text is skipped when it is empty,
        // and a list with a null Name never matches it. All conditions combine with AND.
        return query
            .WhereIf(entityTypeName != null, x => x.EntityTypeName == entityTypeName)
            .WhereIf(entityId != null, x => x.EntityId == entityId)
            .WhereIf(!string.IsNullOrEmpty(filter), x => x.Name.Has(filter))
            .WhereIf(businessName != null, x => x.BusinessName == businessName);
    }
}
