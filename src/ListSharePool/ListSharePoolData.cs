/*
 * Holds one pending entry in the shared pool of work-hour sheets, recording which sheet
 * (ListDataId), a snapshot of its type and name, the share range and the tenant.
 * ListSharePoolManager.SharedAsync creates or refreshes an entry, and AuditListSharedRequestAsync
 * reads its ShareRange into the audit record and then deletes it.
 */
using System;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.Tags;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.ListSharePool
{
    /// <summary>
    /// 工时单公共库
    /// </summary>
    public class ListSharePoolData : FullAuditedAggregateRoot<Guid>, IMultiTenant
    {
        /// <summary>
        /// Parameterless constructor for the persistence layer to materialize stored rows;
        /// application code goes through the public constructor.
        /// </summary>
        private ListSharePoolData() { }

        public ListSharePoolData(
            Guid id,
            Guid listDataId,
            ListDataType listDataType,
            string listDataName,
            ListShareRangeType shareRange,
            Guid? tenantId = null
            ) : base(id)
        {
            ListDataId = listDataId;
            ListDataType = listDataType;
            ListDataName = listDataName;
            ShareRange = shareRange;
            TenantId = tenantId;
        }

        /// <summary>
        /// 工时单ID
        /// <para>同一个工时单仅能被公共库中纳入一次</para>
        /// </summary>
        public virtual Guid ListDataId { get;private set; }
        /// <summary>
        /// Navigation to the sheet; unlike the other properties it has a public setter and is not
        /// filled by the constructor.
        /// </summary>
        public virtual ListData List { get; set; }
        /// <summary>
        /// 工时单类型
        /// </summary>
        public virtual ListDataType ListDataType { get; private set; }
        /// <summary>
        /// 设置工时单类型
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public virtual ListSharePoolData SetListDataType(ListDataType dataType)
        {
            ListDataType = dataType;
            return this;
        }
        public virtual string ListDataName { get; private set; }
        /// <summary>
        /// The setters return this so calls chain; SharedAsync calls this and SetShareRange on an
        /// existing entry before updating it.
        /// </summary>
        public virtual ListSharePoolData SetListDataName(string listDataName)
        {
            ListDataName = listDataName;
            return this;
        }
        /// <summary>
        /// 共享范围
        /// </summary>
        public virtual ListShareRangeType ShareRange { get;private set; }
        public virtual ListSharePoolData SetShareRange(ListShareRangeType shareRange)
        {
            ShareRange = shareRange;
            return this;
        }
        /// <summary>
        /// 租户
        /// </summary>
        public virtual Guid? TenantId { get; private set; }
    }
}
