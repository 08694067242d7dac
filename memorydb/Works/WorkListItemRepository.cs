/*
 * Stores work list items in memory and reads them either by a set of item ids or by their owning
 * work list, ascending by Sort in both cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.Works;

/// <summary>
/// 工作清单条目内存仓储
/// </summary>
public class WorkListItemRepository : MemoryDbRepository<WorkListItem, Guid>, IWorkListItemRepository
{
    public async Task<List<WorkListItem>> GetWorkListItemByIdsAsync(List<Guid> ids, CancellationToken cancellationToken = default)
    {
        // An empty ids list gives an empty result, and ids with no stored item are left out.
        return (await GetQueryableAsync()).Where(x => ids.Contains(x.Id)).OrderBy(x => x.Sort).ToList();
    }

    public async Task<List<WorkListItem>> GetListAllAsync(Guid workListId, CancellationToken cancellationToken = default)
    {
        // WorkListRepository calls this to attach items to each list it returns with details.
        return (await GetQueryableAsync()).Where(x => x.WorkListId == workListId).OrderBy(x => x.Sort).ToList();
    }
}
