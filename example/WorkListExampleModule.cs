using Volo.Abp.Autofac;
using Volo.Abp.Modularity;

namespace Jalrinix.WorkList;

/// <summary>
/// 示例应用的启动模块：工作清单领域模块、内存持久化与 Autofac
/// </summary>
[DependsOn(
    typeof(WorkListDomainModule),
    typeof(WorkListMemoryDbModule),
    typeof(AbpAutofacModule))]
public class WorkListExampleModule : AbpModule
{
}
