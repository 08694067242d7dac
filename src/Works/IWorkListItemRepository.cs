using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.WorkList.Works
{
    /// <summary>
    /// 工作清单条目仓储
    /// </summary>
    public interface IWorkListItemRepository : IRepository<WorkListItem, Guid>
    {
        /// <summary>
        /// 根据ID列表查询工作清单条目
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<List<WorkListItem>> GetWorkListItemByIdsAsync(List<Guid> ids, CancellationToken cancellationToken = default); 

        /// <summary>
        /// 查询某个工作清单条目列表
        /// </summary>
        /// <param name="workListId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<List<WorkListItem>> GetListAllAsync(Guid workListId, CancellationToken cancellationToken = default);

    }
}
