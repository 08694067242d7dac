using System;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace Jalrinix.WorkList.Plans;

/// <summary>
/// 工作计划管理器
/// </summary>
public interface IWorkPlanManager : IDomainService, ITransientDependency
{
    /// <summary>
    /// 执行工作计划，生成工作清单
    /// </summary>
    /// <param name="workPlan">工作计划</param>
    /// <param name="beginTime">执行开始时间，基于此时间计算计划执行的下一个时间，如果为空，则执行当前时间</param>
    /// <param name="endTime">执行结束时间（即下一个计划生成时间），如果为空，则执行当前时间 + 计划周期</param>
    /// <returns></returns>
    Task CreateWorkListAsync(WorkPlan workPlan, DateTime? beginTime = null, DateTime? endTime = null);
}
