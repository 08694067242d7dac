/*
 * Declares a domain service that loads one WorkList by id.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace Jalrinix.WorkList.Works;
/// <summary>
/// ITransientDependency makes ABP register it as transient.
/// </summary>
public interface IWorkListManager : IDomainService, ITransientDependency
{
    /// <summary>
    /// 根据ID检索WorkList工作细目的详情
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task<WorkList> GetByIdAsync(Guid id);
}
