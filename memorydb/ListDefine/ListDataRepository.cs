/*
 * Stores list templates in memory and answers queries over them. The public reads start from one
 * of three base sets: every template, only shared templates, or templates of one business name.
 * They narrow that set with the common Filter and then sort and page it, newest first by default.
 * Each count method reuses the same base set without paging, so counts equal the unpaged totals.
 * Detail reads attach every item of a template through the item repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.ListDefine;

/// <summary>
/// 列表定义内存仓储
/// </summary>
public class ListDataRepository : MemoryDbRepository<ListData, Guid>, IListDataRepository
{
    /// <summary>
    /// Returns null for an unknown id; otherwise returns the template with all its items.
    /// </summary>
    public async Task<ListDataWithDetails> GetWithDetailsAsync(Guid id)
    {
        var list = await FindAsync(id);
        return list == null ? null : await WithItemsAsync(list);
    }

    public async Task<List<ListDataWithDetails>> GetListWithDetailsByEntityTypeAsync(string entityTypeName, string entityId,
        string businessName = null, string filter = null, CancellationToken cancellationToken = default)
    {
        // Entity type and id are compared exactly, even when null. The filter text is tested
        // against name or description, and businessName applies only when it is non-null.
        var query = Filter((await GetQueryableAsync()).Where(x => x.EntityTypeName == entityTypeName && x.EntityId == entityId), filter)
            .WhereIf(businessName != null, x => x.BusinessName == businessName);
        var result = new List<ListDataWithDetails>();
        // Results are newest first with no paging, and the items for each template are loaded one
        // template at a time.
        foreach (var list in query.OrderByDescending(x => x.CreationTime))
        {
            result.Add(await WithItemsAsync(list));
        }

        return result;
    }

    /// <summary>
    /// Each null argument skips its filter. A non-null ids list restricts results to those ids, so
    /// an empty list returns nothing. creator is compared with CreatorId.
    /// </summary>
    public async Task<List<ListData>> GetListAsync(string filterText = null, string name = null, string description = null,
        Guid? parentId = null, bool? isRelease = null, bool? isShared = null, Guid? categoryId = null, List<Guid> ids = null,
        Guid? creator = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), filterText, name, description, parentId, isRelease, isShared, categoryId, ids, creator)
            .SortAndPage(sorting, "CreationTime desc", skipCount, maxResultCount).ToList();
    }

    /// <summary>
    /// Only shared templates are read. creator is used only when onlyCreator is true: with
    /// onlyCreator false and a creator given, templates of every creator are returned.
    /// </summary>
    public async Task<List<ListData>> GetPublicListAsync(string filter = null, List<Guid> ids = null, bool onlyCreator = false,
        Guid? creator = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        return (await PublicAsync(filter, ids, onlyCreator, creator)).SortAndPage(sorting, "CreationTime desc", skipCount, maxResultCount).ToList();
    }

    /// <summary>
    /// Builds the same query as GetPublicListAsync, so the count matches its unpaged total.
    /// </summary>
    public async Task<int> GetPublicCountAsync(string filter = null, List<Guid> ids = null, bool onlyCreator = false,
        Guid? creator = null, CancellationToken cancellationToken = default)
    {
        return (await PublicAsync(filter, ids, onlyCreator, creator)).Count();
    }

    public async Task<long> GetCountAsync(string filterText = null, string name = null, string description = null,
        Guid? parentId = null, bool? isRelease = null, bool? isShared = null, Guid? categoryId = null, List<Guid> ids = null,
        Guid? creator = null, CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), filterText, name, description, parentId, isRelease, isShared, categoryId, ids, creator).LongCount();
    }

    /// <summary>
    /// businessName is always compared exactly, even when null. The entity type and id filter only
    /// when they are non-null.
    /// </summary>
    public async Task<List<ListData>> GetListByBusinessAsync(string businessName, string entityTypeName = null, string entityId = null,
        string filter = null, Guid? parentId = null, bool? isRelease = null, bool? isShared = null, Guid? categoryId = null,
        List<Guid> ids = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        return (await ByBusinessAsync(businessName, entityTypeName, entityId, filter, parentId, isRelease, isShared, categoryId, ids))
            .SortAndPage(sorting, "CreationTime desc", skipCount, maxResultCount).ToList();
    }

    /// <summary>
    /// Builds the same query as GetListByBusinessAsync without paging.
    /// </summary>
    public async Task<long> GetCountByBusinessAsync(string businessName, string entityTypeName = null, string entityId = null,
        string filter = null, Guid? parentId = null, bool? isRelease = null, bool? isShared = null, Guid? categoryId = null,
        List<Guid> ids = null, CancellationToken cancellationToken = default)
    {
        return (await ByBusinessAsync(businessName, entityTypeName, entityId, filter, parentId, isRelease, isShared, categoryId, ids)).LongCount();
    }

    private async Task<ListDataWithDetails> WithItemsAsync(ListData list)
    {
        // Only the template id is passed, so the item read keeps its defaults: all items,
        // ascending by Sort.
        var items = await LazyServiceProvider.LazyGetRequiredService<IListDataItemRepository>().GetListAsync(list.Id);
        return new ListDataWithDetails(list, items);
    }

    private async Task<IQueryable<ListData>> PublicAsync(string filter, List<Guid> ids, bool onlyCreator, Guid? creator)
    {
        // When onlyCreator is false, creator is passed as null, which switches the creator filter
        // off.
        return Filter((await GetQueryableAsync()).Where(x => x.IsShared), filter, ids: ids, creator: onlyCreator ? creator : null);
    }

    private async Task<IQueryable<ListData>> ByBusinessAsync(string businessName, string entityTypeName, string entityId, string filter,
        Guid? parentId, bool? isRelease, bool? isShared, Guid? categoryId, List<Guid> ids)
    {
        // The two positional nulls switch off the separate name and description filters; only the
        // combined filter text remains.
        return Filter((await GetQueryableAsync()).Where(x => x.BusinessName == businessName), filter, null, null, parentId, isRelease, isShared, categoryId, ids)
            .WhereIf(entityTypeName != null, x => x.EntityTypeName == entityTypeName)
            .WhereIf(entityId != null, x => x.EntityId == entityId);
    }

    private static IQueryable<ListData> Filter(IQueryable<ListData> query, string filterText, string name = null, string description = null,
        Guid? parentId = null, bool? isRelease = null, bool? isShared = null, Guid? categoryId = null, List<Guid> ids = null, Guid? creator = null)
    {
        // All active conditions combine with AND. The nullable booleans isRelease and isShared
        // mean "either value" when null, and ids distinguishes null (no restriction) from an empty
        // list (no match).
        return query
            .WhereIf(!string.IsNullOrEmpty(filterText), x => x.Name.Has(filterText) || x.Description.Has(filterText))
            .WhereIf(!string.IsNullOrEmpty(name), x => x.Name.Has(name))
            .WhereIf(!string.IsNullOrEmpty(description), x => x.Description.Has(description))
            .WhereIf(parentId.HasValue, x => x.ParentId == parentId)
            .WhereIf(isRelease.HasValue, x => x.IsRelease == isRelease)
            .WhereIf(isShared.HasValue, x => x.IsShared == isShared)
            .WhereIf(categoryId.HasValue, x => x.CategoryId == categoryId)
            .WhereIf(ids != null, x => ids.Contains(x.Id))
            .WhereIf(creator.HasValue, x => x.CreatorId == creator);
    }
}
