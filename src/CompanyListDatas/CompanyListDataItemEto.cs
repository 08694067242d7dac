/*
 * Serves as the distributed-event payload for a company list row. It copies the row's stored
 * fields as plain settable properties. It leaves out ResultDataType, ListOptionId, the ListOption
 * navigation and the unpersisted CopyFromDataName and Attachments, so handlers of the event do not
 * receive those values.
 */
using System;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Events.Distributed;

namespace Jalrinix.WorkList.CompanyListDatas
{
    public class CompanyListDataItemEto : EntityEto, IHasExtraProperties
    {
        /// <summary>
        /// Carries the row's own id, which is separate from any key members of the EntityEto base.
        /// </summary>
        public Guid Id { get; set; }
        public Guid CompanyListDataId { get;  set; }
        public string Name { get; set; }
        public Guid? CopyFromDataId { get;  set; }
        public string Description { get; set; }
        public int Sort { get; set; }

        public string Group { get; set; }

        public Guid? TenantId { get; set; }

        public string EntityTypeName { get;  set; }

        public string EntityId { get;  set; }
        public ExtraPropertyDictionary ExtraProperties { get; set; }
        /// <summary>
        /// SOP层级
        /// </summary>
        public string Level { get; set; }

        public Guid? QuoteFromCompanyListDataItemId { get; set; }
    }
}
