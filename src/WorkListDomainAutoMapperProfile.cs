/*
 * Defines AutoMapper maps from domain entities to the event transfer objects sent with distributed
 * entity events. Each map ignores EntityType, KeysAsString and Properties because the entities
 * have nothing to fill them from. The module loads this profile with validation on, so a
 * destination member left unmapped would fail at startup.
 */
using AutoMapper;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.Works;
using System.Linq;
using Volo.Abp.AutoMapper;

namespace Jalrinix.WorkList
{
    public class WorkListDomainAutoMapperProfile : Profile
    {
        public WorkListDomainAutoMapperProfile()
        {
            /* You can configure your AutoMapper mapping configuration here.
             * Alternatively, you can split your mapping configurations
             * into multiple profile classes for a better organization. */

            CreateMap<Tags.Tag, Tags.TagEto>()
                .Ignore(x => x.EntityType)
                .Ignore(x => x.KeysAsString)
                .Ignore(x => x.Properties);
            // Tags holds join rows, so each row's Tag is picked out and then converted to TagEto
            // by the Tag map above.
            CreateMap<Works.WorkList, WorkListEto>()
                .Ignore(x => x.EntityType)
                .Ignore(x => x.KeysAsString)
                .Ignore(x => x.Properties)
                .ForMember(x => x.Tags, x => x.MapFrom(d => d.Tags.Select(t => t.Tag).ToList()));

            CreateMap<CompanyListData, CompanyListDataEto>()
                .Ignore(x => x.EntityType)
                .Ignore(x => x.KeysAsString)
                .Ignore(x => x.Properties)
                .ForMember(x => x.EntityId, x => x.MapFrom(s => s.EntityId));
            CreateMap<CompanyListDataItem, CompanyListDataItemEto>()
                .Ignore(x => x.EntityType)
                .Ignore(x => x.KeysAsString)
                .Ignore(x => x.Properties)
                .ForMember(x => x.EntityId, x => x.MapFrom(s => s.EntityId));
        }
    }
}
