/*
 * Stores work lists in memory and fills each list's tag references when the entity is read with
 * details. Queries select by entity, overseer, executor, creator-or-executor, time window, state,
 * type or result identifier through one shared Filter, then sort (newest first by default) and
 * page. The detail variants load each list's items from the item repository in Sort order. Count
 * methods reuse the unpaged base queries, so counts equal the totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalrinix.WorkList.Tags;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.Works;

/// <summary>
/// 工作清单内存仓储；读出的清单带有标签实体
/// </summary>
public class WorkListRepository : MemoryDbRepository<WorkList, Guid>, IWorkListRepository
{
    /// <summary>
    /// This overrides the base repository's details hook. Each WorkListTag receives the Tag whose
    /// Id equals its TagId from the same memory database; an unknown TagId leaves Tag null.
    /// </summary>
    protected override void IncludeDetails(WorkList entity)
    {
        var tags = Database.Collection<Tag>();
        // The tag collection is scanned under its own lock, so the scan does not overlap other
        // code that locks the same collection.
        lock (tags)
        {
            foreach (var workListTag in entity.Tags)
            {
                workListTag.Tag = tags.FirstOrDefault(x => x.Id == workListTag.TagId);
            }
        }
    }

    public async Task<List<WorkList>> GetListAllAsync(string entityTypeName, string entityId, CancellationToken cancellationToken = default)
    {
        // Type and id are compared exactly, even when null, and results are newest first without
        // items.
        return (await GetQueryableAsync()).Where(x => x.EntityTypeName == entityTypeName && x.EntityId == entityId)
            .OrderByDescending(x => x.CreationTime).ToList();
    }

    /// <summary>
    /// A list matches when any of its overseers has this user id; sorting is fixed to newest first.
    /// </summary>
    public async Task<List<WorkListWithDetails>> GetListByOverseerAsync(Guid overseerUserId, WorkListState? state = null, string filer = null,
        int skipCount = 0, int maxResultCount = int.MaxValue, CancellationToken cancellationToken = default)
    {
        var lists = (await ByOverseerAsync(overseerUserId, state, filer)).SortAndPage(null, "CreationTime desc", skipCount, maxResultCount).ToList();
        return await WithItemsAsync(lists);
    }

    public async Task<int> GetCountByOverseerAsync(Guid overseerUserId, WorkListState? state = null, string filer = null,
        CancellationToken cancellationToken = default)
    {
        return (await ByOverseerAsync(overseerUserId, state, filer)).Count();
    }

    /// <summary>
    /// A list matches when its Executor equals this user id; sorting is fixed to newest first.
    /// </summary>
    public async Task<List<WorkListWithDetails>> GetListByExecutorAsync(Guid executorUserId, WorkListState? state = null, string filer = null,
        int skipCount = 0, int maxResultCount = int.MaxValue, CancellationToken cancellationToken = default)
    {
        var lists = (await ByExecutorAsync(executorUserId, state, filer)).SortAndPage(null, "CreationTime desc", skipCount, maxResultCount).ToList();
        return await WithItemsAsync(lists);
    }

    public async Task<int> GetCountByExecutorAsync(Guid executorUserId, WorkListState? state = null, string filer = null,
        CancellationToken cancellationToken = default)
    {
        return (await ByExecutorAsync(executorUserId, state, filer)).Count();
    }

    /// <summary>
    /// The default state WorkListState.None applies no state filter, the same as null. Passing any
    /// other state keeps only lists in that state.
    /// </summary>
    public async Task<List<WorkList>> GetListAsync(Guid? userId = null, DateTime? beginTime = null, DateTime? endTime = null,
        string filter = null, string entityTypeName = null, string entityId = null, WorkListState? state = WorkListState.None,
        WorkListType? listType = null, int maxResultCount = int.MaxValue, int skipCount = 0, string sorting = null,
        CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), userId, beginTime, endTime, filter, entityTypeName, entityId, state, listType)
            .SortAndPage(sorting, "CreationTime desc", skipCount, maxResultCount).ToList();
    }

    public async Task<int> GetCountAsync(Guid? userId = null, DateTime? beginTime = null, DateTime? endTime = null, string filter = null,
        string entityTypeName = null, string entityId = null, WorkListState? state = WorkListState.None, WorkListType? listType = null,
        CancellationToken cancellationToken = default)
    {
        return Filter(await GetQueryableAsync(), userId, beginTime, endTime, filter, entityTypeName, entityId, state, listType).Count();
    }

    /// <summary>
    /// Lists are paged first through GetListAsync, and then items are loaded for each list on the
    /// page.
    /// </summary>
    public async Task<List<WorkListWithDetails>> GetListWithDetailsAsync(Guid? userId = null, DateTime? beginTime = null,
        DateTime? endTime = null, string filter = null, string entityTypeName = null, string entityId = null,
        WorkListState? state = WorkListState.None, WorkListType? listType = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        string sorting = null, CancellationToken cancellationToken = default)
    {
        var lists = await GetListAsync(userId, beginTime, endTime, filter, entityTypeName, entityId, state, listType, maxResultCount, skipCount, sorting, cancellationToken);
        return await WithItemsAsync(lists);
    }

    public async Task<List<WorkListWithDetails>> GetListWithDetailsByResultIdentiferAsync(string resultIdentifer, CancellationToken cancellationToken = default)
    {
        // Collects the ids of work lists that own a result with exactly this identifier; repeated
        // ids do no harm because they are only used in Contains.
        var workListIds = (await LazyServiceProvider.LazyGetRequiredService<IRepository<WorkListItemResult, Guid>>().GetQueryableAsync())
            .Where(x => x.ResultIdentifer == resultIdentifer)
            .Select(x => x.WorkListId)
            .ToList();
        return await WithItemsAsync((await GetQueryableAsync()).Where(x => workListIds.Contains(x.Id)).OrderByDescending(x => x.CreationTime).ToList());
    }

    public async Task<WorkListWithDetails> FindWithDetailsAsync(Guid id)
    {
        var list = await FindAsync(id);
        // The single list is wrapped in a one-element list so the batch helper can be reused; the
        // result is null for an unknown id.
        return list == null ? null : (await WithItemsAsync(new List<WorkList> { list }))[0];
    }

    private async Task<List<WorkListWithDetails>> WithItemsAsync(List<WorkList> lists)
    {
        var itemRepository = LazyServiceProvider.LazyGetRequiredService<IWorkListItemRepository>();
        var result = new List<WorkListWithDetails>();
        // Lists are awaited one by one, so the output keeps the input order.
        foreach (var list in lists)
        {
            result.Add(new WorkListWithDetails(list, await itemRepository.GetListAllAsync(list.Id)));
        }

        return result;
    }

    private async Task<IQueryable<WorkList>> ByOverseerAsync(Guid overseerUserId, WorkListState? state, string filer)
    {
        // The filer text goes to Filter as its filter argument; a state of null or None applies no
        // state condition.
        return Filter((await GetQueryableAsync()).Where(x => x.Overseers.Any(o => o.UserId == overseerUserId)), filter: filer, state: state);
    }

    private async Task<IQueryable<WorkList>> ByExecutorAsync(Guid executorUserId, WorkListState? state, string filer)
    {
        return Filter((await GetQueryableAsync()).Where(x => x.Executor == executorUserId), filter: filer, state: state);
    }

    private static IQueryable<WorkList> Filter(IQueryable<WorkList> query, Guid? userId = null, DateTime? beginTime = null,
        DateTime? endTime = null, string filter = null, string entityTypeName = null, string entityId = null,
        WorkListState? state = null, WorkListType? listType = null)
    {
        // userId matches either the creator or the executor, and both time bounds are inclusive.
        // The text filter's matching rules come from WorkListFileterSpecification. The entity
        // arguments filter whenever they are non-null, so an empty string still filters.
        return query
            .WhereIf(userId.HasValue, x => x.CreatorId == userId || x.Executor == userId)
            .WhereIf(beginTime.HasValue, x => x.CreationTime >= beginTime)
            .WhereIf(endTime.HasValue, x => x.CreationTime <= endTime)
            .WhereIf(!string.IsNullOrEmpty(filter), new WorkListFileterSpecification(filter).ToExpression())
            .WhereIf(entityTypeName != null, x => x.EntityTypeName == entityTypeName)
            .WhereIf(entityId != null, x => x.EntityId == entityId)
            .WhereIf(state.HasValue && state != WorkListState.None, x => x.State == state)
            .WhereIf(listType.HasValue, x => x.WorkListType == listType);
    }
}
