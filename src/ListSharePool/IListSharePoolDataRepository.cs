using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListDefine;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.WorkList.ListSharePool
{
    /// <summary>
    /// 共享项仓储
    /// </summary>
    public interface IListSharePoolDataRepository : IRepository<ListSharePoolData, Guid>
    {
        /// <summary>
        /// 统计
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="listDataType"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<int> GetCountAsync(string filter = "", ListDataType? listDataType = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="listDataType"></param>
        /// <param name="sorting"></param>
        /// <param name="maxResultCount"></param>
        /// <param name="skipCount"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<List<ListSharePoolData>> GetListAsync(
            string filter = "",
            ListDataType? listDataType = null,
            string sorting = null,
            int maxResultCount = int.MaxValue,
            int skipCount = 0,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// 根据列表数据查询实体
        /// </summary>
        /// <param name="listDataId"></param>
        /// <returns></returns>
        Task<ListSharePoolData> FindByListDataAsync(Guid listDataId);
    }
}
