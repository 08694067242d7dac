using Volo.Abp.Modularity;

namespace Jalrinix.WorkList
{
    /// <summary>
    /// 工作清单模块的共享层（枚举等共享类型）
    /// </summary>
    public class WorkListDomainSharedModule : AbpModule
    {
    }
}
