using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.WorkList.Users
{
    /// <summary>
    /// 用户关系仓储
    /// </summary>
    public interface IUserRelationshipRepository : IRepository<UserRelationship, Guid>
    {
        /// <summary>
        /// 根据目标累计查询用户关系列表
        /// </summary>
        /// <param name="targetUserId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<List<UserRelationship>> GetListByTargetAsync(Guid targetUserId,
            CancellationToken cancellationToken = default);
    }
}
