/*
 * Binds each work list repository interface to an in-memory implementation so that the domain
 * services can resolve them. The dependency on the domain module makes that module configure
 * first. Tags and work list item results have no custom repository, so the generic memory
 * repository is bound to their plain repository interfaces.
 */
using System;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.ListCategories;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.ListOptions;
using Jalrinix.WorkList.ListSharePool;
using Jalrinix.WorkList.Plans;
using Jalrinix.WorkList.Tags;
using Jalrinix.WorkList.Users;
using Jalrinix.WorkList.Works;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.MemoryDb;
using Volo.Abp.Modularity;

namespace Jalrinix.WorkList;

/// <summary>
/// 工作清单模块的内存持久化：每个仓储接口一个内存仓储
/// </summary>
[DependsOn(typeof(WorkListDomainModule))]
public class WorkListMemoryDbModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var services = context.Services;
        // Each resolve creates a new repository object; the repository classes declare no fields
        // of their own.
        services.AddTransient<IListDataRepository, ListDataRepository>();
        services.AddTransient<IListDataItemRepository, ListDataItemRepository>();
        services.AddTransient<ICompanyListDataRepository, CompanyListDataRepository>();
        services.AddTransient<ICompanyListDataItemRepository, CompanyListDataItemRepository>();
        services.AddTransient<IListCategoryRepository, ListCategoryRepository>();
        services.AddTransient<IListOptionRepository, ListOptionRepository>();
        services.AddTransient<IListSharePoolDataRepository, ListSharePoolDataRepository>();
        services.AddTransient<IListShareResultRepository, ListShareResultRepository>();
        services.AddTransient<IWorkPlanRepository, WorkPlanRepository>();
        services.AddTransient<IUserRelationshipRepository, UserRelationshipRepository>();
        services.AddTransient<IWorkListRepository, WorkListRepository>();
        services.AddTransient<IWorkListItemRepository, WorkListItemRepository>();
        // WorkListRepository reads work list item results through IRepository<WorkListItemResult,
        // Guid>, so that registration is needed for its result-identifier query.
        services.AddTransient<IRepository<Tag, Guid>, MemoryDbRepository<Tag, Guid>>();
        services.AddTransient<IRepository<WorkListItemResult, Guid>, MemoryDbRepository<WorkListItemResult, Guid>>();
    }
}
