// Stand-in for the maker's module Jalrinix.ExtendPropertyManagement, which NuGet does not serve here.
using Volo.Abp.Modularity;

namespace Jalrinix.ExtendPropertyManagement
{
    public class ExtendPropertyManagementDomainModule : AbpModule
    {
    }
}
