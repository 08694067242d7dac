using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.WorkList.Works;

/// <summary>
/// 工作列表仓储返回<see cref="WorkList"/>
/// </summary>
public interface IWorkListRepository : IRepository<WorkList, Guid>
{
    /// <summary>
    /// 根据类型和ID查询所有工作清单（不输出条目）
    /// 即此方法用于查询针对某一数据（比如客户、销售项目等）所有的工作清单
    /// </summary>
    /// <param name="entityTypeName">工作清单相关的业务数据实体类型名</param>
    /// <param name="entityId">工作清单相关的业务数据实体ID</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<List<WorkList>> GetListAllAsync(string entityTypeName, string entityId, CancellationToken cancellationToken = default);

    /// <summary>
    /// 查询督导人工作清单列表
    /// </summary>
    /// <param name="overseerUserId">督导人用户ID</param>
    /// <param name="state">工作状态</param>
    /// <param name="filer">过滤条件，仅对Title字段模糊匹配</param>
    /// <param name="skipCount"></param>
    /// <param name="maxResultCount"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<List<WorkListWithDetails>> GetListByOverseerAsync(Guid overseerUserId,
        WorkListState? state = null,
        string filer = null,
        int skipCount = 0,
        int maxResultCount = int.MaxValue,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 统计督导人工作清单
    /// </summary>
    /// <param name="overseerUserId">督导人用户ID</param>
    /// <param name="state">工作状态</param>
    /// <param name="filer">过滤条件，仅对Title字段模糊匹配</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<int> GetCountByOverseerAsync(Guid overseerUserId,
        WorkListState? state = null,
        string filer = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 查询执行人工作清单列表
    /// </summary>
    /// <param name="executorUserId">执行人用户ID</param>
    /// <param name="state">工作状态</param>
    /// <param name="filer">过滤条件，仅对Title字段模糊匹配</param>
    /// <param name="skipCount"></param>
    /// <param name="maxResultCount"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<List<WorkListWithDetails>> GetListByExecutorAsync(Guid executorUserId,
        WorkListState? state = null,
        string filer = null,
        int skipCount = 0,
        int maxResultCount = int.MaxValue,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 统计执行人工作清单
    /// </summary>
    /// <param name="executorUserId">执行人用户ID</param>
    /// <param name="state">工作状态</param>
    /// <param name="filer">过滤条件，仅对Title字段模糊匹配</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<int> GetCountByExecutorAsync(Guid executorUserId,
        WorkListState? state = null,
        string filer = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 查询工作清单（简单输出）
    /// </summary>
    /// <param name="userId">分派人或者负责人的用户ID，指定个人参与的工作清单，如果为null，则查询系统所有工作清单</param>
    /// <param name="beginTime">创建开始时间</param>
    /// <param name="endTime">创建结束时间</param>
    /// <param name="filter">过滤条件，仅对Title字段模糊匹配</param>
    /// <param name="entityTypeName">关联的业务数据实体类型名</param>
    /// <param name="entityId">关联的业务数据实体ID</param>
    /// <param name="state">工作清单状态</param>
    /// <param name="listType">工作清单类型</param>
    /// <param name="maxResultCount">计划清单的近N条</param>
    /// <param name="skipCount">跳过计数</param>
    /// <param name="sorting">排序</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<List<WorkList>> GetListAsync(Guid? userId = null,
        DateTime? beginTime = null,
        DateTime? endTime = null,
        string filter = null,
        string entityTypeName = null,
        string entityId = null,
        WorkListState? state = WorkListState.None,
        WorkListType? listType = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        string sorting = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 查询工作清单（简单输出）
    /// </summary>
    /// <param name="userId">分派人或者负责人员的用户ID，指定个人参与的工作清单，如果为null，则查询系统所有工作清单</param>
    /// <param name="beginTime">创建开始时间</param>
    /// <param name="endTime">创建结束时间</param>
    /// <param name="filter">过滤条件，仅对Title字段模糊匹配</param>
    /// <param name="entityTypeName">关联的业务数据实体类型名</param>
    /// <param name="entityId">关联的业务数据实体ID</param>
    /// <param name="state">工作清单状态</param>
    /// <param name="listType">工作清单类型</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<int> GetCountAsync(Guid? userId = null,
        DateTime? beginTime = null,
        DateTime? endTime = null,
        string filter = null,
        string entityTypeName = null,
        string entityId = null,
        WorkListState? state = WorkListState.None,
        WorkListType? listType = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 查询工作清单（输出详细：包括执行人、列表条目树）
    /// </summary>
    /// <param name="userId">分派人或者负责人的用户ID，指定个人参与的工作清单，如果为null，则查询系统所有工作清单</param>
    /// <param name="beginTime">创建开始时间</param>
    /// <param name="endTime">创建结束时间</param>
    /// <param name="filter">过滤条件，仅对Title字段模糊匹配</param>
    /// <param name="entityTypeName">关联的业务数据实体类型名</param>
    /// <param name="entityId">关联的业务数据实体ID</param>
    /// <param name="state">工作清单状态</param>
    /// <param name="listType">工作清单类型</param>
    /// <param name="maxResultCount">计划清单的近N条</param>
    /// <param name="skipCount">跳过计数</param>
    /// <param name="sorting">排序</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<List<WorkListWithDetails>> GetListWithDetailsAsync(Guid? userId = null,
        DateTime? beginTime = null,
        DateTime? endTime = null,
        string filter = null,
        string entityTypeName = null,
        string entityId = null,
        WorkListState? state = WorkListState.None,
        WorkListType? listType = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        string sorting = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// 根据结果ID查询工作清单
    /// </summary>
    /// <param name="resultIdentifer"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<List<WorkListWithDetails>> GetListWithDetailsByResultIdentiferAsync(string resultIdentifer,
        CancellationToken cancellationToken = default);
    /// <summary>
    /// 根据条件查询单个工作清单
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task<WorkListWithDetails> FindWithDetailsAsync(Guid id);
}
