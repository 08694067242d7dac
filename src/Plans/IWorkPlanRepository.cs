using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.WorkList.Plans
{
    /// <summary>
    /// 工作计划仓储
    /// </summary>
    public interface IWorkPlanRepository : IRepository<WorkPlan, Guid>
    {
        /// <summary>
        /// 查询工作计划
        /// </summary>
        /// <param name="userId">发起人ID</param>
        /// <param name="filter">查询标识，如果不为空，则模糊匹配标题</param>
        /// <param name="begin">创建开始时间</param>
        /// <param name="end">创建结束时间</param>
        /// <param name="skipCount"></param>
        /// <param name="maxResultCount"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<List<WorkPlan>> GetListByUserIdAsync(Guid userId,
            string filter = null,
            DateTime? begin = null,
            DateTime? end = null,
            int skipCount = 0,
            int maxResultCount = int.MaxValue,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// 查询工作计划
        /// </summary>
        /// <param name="userId">发起人ID</param>
        /// <param name="filter">查询标识，如果不为空，则模糊匹配标题</param>
        /// <param name="begin">创建开始时间</param>
        /// <param name="end">创建结束时间</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<int> GetCountByUserIdAsync(Guid userId,
            string filter = null,
            DateTime? begin = null,
            DateTime? end = null,
            CancellationToken cancellationToken = default);
    }
}
