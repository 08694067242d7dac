using System;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListDefine;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace Jalrinix.WorkList.ListSharePool;

/// <summary>
/// 共享池管理器
/// </summary>
public interface IListSharePoolManager : IDomainService, ITransientDependency
{
    /// <summary>
    /// 共享清单
    /// </summary>
    /// <param name="list"></param>
    /// <param name="shareRange"></param>
    /// <returns></returns>
    Task<ListSharePoolData> SharedAsync(
        ListData list,
        ListShareRangeType shareRange);

    /// <summary>
    /// 审核清单共享的请求
    /// </summary>
    /// <returns></returns>
    Task<ListShareResult> AuditListSharedRequestAsync(
        Guid listDataId,
        string reason,
        AuditListShareResultState result,
        Guid auditor);
}
