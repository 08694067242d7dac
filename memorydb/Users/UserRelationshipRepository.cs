/*
 * Stores user relationships in memory and returns every relationship whose target user is the
 * given id, with no ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.Users;

/// <summary>
/// 用户关系内存仓储
/// </summary>
public class UserRelationshipRepository : MemoryDbRepository<UserRelationship, Guid>, IUserRelationshipRepository
{
    public async Task<List<UserRelationship>> GetListByTargetAsync(Guid targetUserId, CancellationToken cancellationToken = default)
    {
        return (await GetQueryableAsync()).Where(x => x.TargetUserId == targetUserId).ToList();
    }
}
