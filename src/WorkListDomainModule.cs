/*
 * Registers the domain layer with ABP. It makes AutoMapper this module's object mapper, loads
 * every profile in this assembly with validation, and turns on automatic distributed entity events
 * for four entity types. Each event payload is built through the maps those profiles define, so an
 * entity type added to the event lists below also needs a matching map.
 */
using Jalrinix.AbpExtensions.Core;
using Jalrinix.AbpExtensions.Users;
using Jalrinix.ExtendPropertyManagement;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.Works;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AutoMapper;
using Volo.Abp.Domain;
using Volo.Abp.Domain.Entities.Events.Distributed;
using Volo.Abp.Modularity;


namespace Jalrinix.WorkList
{
    [DependsOn(
        typeof(AbpDddDomainModule),
        typeof(AbpAutoMapperModule),
        typeof(WorkListDomainSharedModule),
        typeof(HdAbpExtensionsUsersModule),
        typeof(HdAbpExtensionCoreModule),
        typeof(ExtendPropertyManagementDomainModule)
        )]
    public class WorkListDomainModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddAutoMapperObjectMapper<WorkListDomainModule>();
            Configure<AbpAutoMapperOptions>(options =>
            {
                /*
                 * Configure your AutoMapper mappings here...
                 */

                options.AddMaps<WorkListDomainModule>(validate: true);
            });
            Configure<AbpDistributedEntityEventOptions>(options =>
            {
                // AutoEventSelectors makes ABP publish created, updated and deleted distributed
                // events for the type, and EtoMappings picks the ETO class the entity is mapped to
                // for those events.
                options.AutoEventSelectors.Add<Works.WorkList>();
                options.EtoMappings.Add<Works.WorkList, WorkListEto>();

                options.AutoEventSelectors.Add<Tags.Tag>();
                options.EtoMappings.Add<Tags.Tag, Tags.TagEto>();

                options.AutoEventSelectors.Add<CompanyListData>();
                options.EtoMappings.Add<CompanyListData, CompanyListDataEto>();

                options.AutoEventSelectors.Add<CompanyListDataItem>();
                options.EtoMappings.Add<CompanyListDataItem, CompanyListDataItemEto>();
            });
        }
    }
}
