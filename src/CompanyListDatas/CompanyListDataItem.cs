/*
 * Holds one row of a company-owned list: its group, name, description and sort order, plus an
 * optional link to some other entity by type name and id, a result type, an option set, a level
 * and the ids of the data it came from. Rows come from the full constructor or from a template
 * ListDataItem through FromListDataItem. After that they change only through Update and the
 * setters that return the same instance, so calls can be chained. GetEntityId joins the parent
 * list id and the row's own Id into one string. CompanyListDataManager pairs that string with this
 * type's full name as the key for every attachment link on the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.ListOptions;
using Jalrinix.WorkList.ListResult;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.CompanyListDatas
{
    public class CompanyListDataItem : Entity<Guid>, IMultiTenant, IHasExtraEntityId, IHasExtraProperties
    {
        /// <summary>
        /// Puts the parent list id and this row's Id into a two-entry dictionary and turns it into
        /// a string with GetString. CompanyListDataManager looks up, adds and removes attachment
        /// links by this string. If the key names or the values change, links stored under the old
        /// string are no longer found.
        /// </summary>
        public string GetEntityId()
        {
            return new Dictionary<string, object>
            {
                { "CompanyListDataId", this.CompanyListDataId },
                { "CompanyListDataItemId", Id }
            }.GetString();
        }

        /// <summary>
        /// Holds the same two ids as GetEntityId, each converted to its own string, for callers
        /// that need the parts apart rather than one combined value.
        /// </summary>
        public Dictionary<string, string> GetEntityIdDic()
        {
            return new Dictionary<string, string>
                {
                    { "CompanyListDataId", this.CompanyListDataId.ToString() },
                    { "CompanyListDataItemId", Id.ToString() }
                };
        }

        /// <summary>
        /// Only reachable from inside the class. It still creates an empty ExtraProperties, so an
        /// instance built this way never has null there.
        /// </summary>
        private CompanyListDataItem()
        {
            ExtraProperties = new ExtraPropertyDictionary();
        }

        /// <summary>
        /// TenantId, EntityTypeName and EntityId default to null. CopyFromDataId, Level,
        /// QuoteFromCompanyListDataItemId, ListOptionId and ResultDataType stay at their defaults
        /// until their setters run.
        /// </summary>
        public CompanyListDataItem(Guid id, Guid companyListDataId, string group, string name, string description,
            int sort, Guid? tenantId = null, string entityTypeName = null, string entityId = null) : base(id)
        {
            this.CompanyListDataId = companyListDataId;
            this.Group = group;
            this.Name = name;
            this.Description = description;
            this.EntityTypeName = entityTypeName;
            this.EntityId = entityId;
            this.Sort = sort;
            this.TenantId = tenantId;
            ExtraProperties = new ExtraPropertyDictionary();
        }
        /// <summary>
        /// Copies Group, Name, Description, Sort and TenantId from the template item. The entity
        /// link and CopyFromDataId stay null. The template's attachments are not copied here;
        /// CompanyListDataManager.CopyFromListDataAsync re-creates them.
        /// </summary>
        public static CompanyListDataItem FromListDataItem(Guid id, Guid companyListDataId, ListDataItem item)
        {
            return new CompanyListDataItem(id, companyListDataId, item.Group, item.Name, item.Description, item.Sort, item.TenantId);
        }

        /// <summary>
        /// Applies the changes only when the given list id equals the current CompanyListDataId,
        /// and returns this either way. Example: for a row under list A, calling Update(B, ...)
        /// changes nothing and reports no error.
        /// </summary>
        public virtual CompanyListDataItem Update(Guid companyListDataId, string group, string name, string description, int sort)
        {
            if (CompanyListDataId == companyListDataId)
            {
                Group = group;
                Name = name;
                Description = description;
                Sort = sort;
            }
            return this;
        }
        /// <summary>
        /// Has a private setter and is set only in the constructor, so a row cannot be moved to a
        /// different list.
        /// </summary>
        public virtual Guid CompanyListDataId { get; private set; }

        public virtual string Name { get; set; }
        /// <summary>
        /// Changed only through CopyFrom. FindWithDetailsAsync uses it to look up the source list's
        /// name.
        /// </summary>
        public virtual Guid? CopyFromDataId { get; private set; }

        /// <summary>
        /// Not persisted. The manager fills it, and it stays null when CopyFromDataId is null.
        /// </summary>
        [NotMapped]
        public virtual string CopyFromDataName { get; set; }

        /// <summary>
        /// Passing null clears the copy source.
        /// </summary>
        public virtual CompanyListDataItem CopyFrom(Guid? copyFromDataId)
        {
            CopyFromDataId = copyFromDataId;
            return this;
        }
        public virtual string Description { get; set; }
        public virtual int Sort { get; set; }

        /// <summary>
        /// Set only by the constructor and by Update.
        /// </summary>
        public virtual string Group { get; private set; }

        public virtual Guid? TenantId { get; private set; }

        [StringLength(2048)]
        public virtual string EntityTypeName { get; private set; }

        [StringLength(1024)]
        public virtual string EntityId { get; private set; }

        /// <summary>
        /// This method takes the id first and the type name second, which is the reverse of the
        /// constructor's parameter order. Both values are replaced together, and either may be
        /// null.
        /// </summary>
        public virtual CompanyListDataItem SetEntity(string entityId, string entityTypeName)
        {
            EntityId = entityId;
            EntityTypeName = entityTypeName;
            return this;
        }

        /// <summary>
        ///  设置结果数据结构类型
        /// </summary>
        public virtual ListResultType ResultDataType { get; set; }

        /// <summary>
        /// The foreign key that goes with the ListOption navigation below.
        /// </summary>
        public virtual Guid? ListOptionId { get; set; }

        public virtual ListOption ListOption { get; set; }

        /// <summary>
        /// Not persisted. FindWithDetailsAsync fills it from the attachment links keyed by
        /// GetEntityId.
        /// </summary>
        [NotMapped]
        public virtual IEnumerable<Attachment> Attachments { get; set; }
        /// <summary>
        /// Holds the full type name, the same string the manager gets from typeof for attachment
        /// link keys.
        /// </summary>
        public static string FullName = typeof(CompanyListDataItem).FullName;


        public virtual ExtraPropertyDictionary ExtraProperties { get; set; }

        /// <summary>
        /// SOP层级
        /// </summary>
        public virtual string Level { get; private set; }

        /// <summary>
        /// Level is changed only here, and any string, including null, is stored as given.
        /// </summary>
        public virtual CompanyListDataItem SetLevel(string level)
        {
            this.Level = level;
            return this;
        }

        public virtual Guid? QuoteFromCompanyListDataItemId { get; private set; }

        /// <summary>
        /// Stores the given id with no lookup or check; null clears it.
        /// </summary>
        public virtual CompanyListDataItem SetQuoteFromCompanyListDataItemId(Guid? quoteFromCompanyListDataItemId)
        {
            this.QuoteFromCompanyListDataItemId = quoteFromCompanyListDataItemId;
            return this;
        }
    }
}
