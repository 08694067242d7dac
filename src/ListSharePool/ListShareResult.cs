/*
 * Records the outcome of auditing one shared work-hour sheet: which sheet, a copy of its type,
 * name and share range at audit time, the reason, the auditor, the tenant and the result state.
 * AuditListSharedRequestAsync builds one per audit, sets Result and inserts it before deleting the
 * pool entry, so the record outlives the entry it describes.
 */
using System;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.Tags;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.ListSharePool
{
    /// <summary>
    /// 工时单公共库 审核记录
    /// </summary>
    public class ListShareResult : FullAuditedAggregateRoot<Guid>, IMultiTenant
    {
        /// <summary>
        /// Parameterless constructor for the persistence layer.
        /// </summary>
        private ListShareResult() { }
        /// <summary>
        /// Result is not a constructor argument and stays null until SetResult is called; auditor
        /// and tenant default to null.
        /// </summary>
        public ListShareResult(
            Guid id,
            Guid listDataId,
            ListDataType listDataType,
            string listDataName,
            ListShareRangeType shareRange,
            string reason,
        Guid? auditor = null,
            Guid? tenantId = null) : base(id)
        {
            ListDataId = listDataId;
            ListDataType = listDataType;
            ListDataName = listDataName;
            ShareRange = shareRange;
            Reason = reason;
            Auditor = auditor;
            TenantId = tenantId;
        }
        /// <summary>
        /// 工时单ID
        /// </summary>
        public virtual Guid ListDataId { get; private set; }
        /// <summary>
        /// 审核结果
        /// </summary>
        public virtual AuditListShareResultState? Result { get; private set; }
        /// <summary>
        /// Fluent setter; returns this so it can be chained right after construction.
        /// </summary>
        public virtual ListShareResult SetResult(AuditListShareResultState resultState)
        {
            Result = resultState;
            return this;
        }
        /// <summary>
        /// 工时单类型
        /// </summary>
        public virtual ListDataType ListDataType { get; private set; }
        public virtual string ListDataName { get; private set; }
        /// <summary>
        /// 共享范围
        /// </summary>
        public virtual ListShareRangeType ShareRange { get; private set; }
        public virtual ListShareResult SetShareRange(ListShareRangeType shareRange)
        {
            ShareRange = shareRange;
            return this;
        }
        /// <summary>
        /// 审核人用户ID
        /// </summary>
        public virtual Guid? Auditor { get; private set; }
        /// <summary>
        /// Accepts null, which clears the recorded auditor.
        /// </summary>
        public virtual ListShareResult SetAuditor(Guid? auditor)
        {
            Auditor = auditor;
            return this;
        }
        /// <summary>
        /// 原因
        /// </summary>
        public virtual string Reason { get; private set; }
        public virtual ListShareResult SetReason(string value)
        {
            Reason = value;
            return this;
        }
        /// <summary>
        /// 租户
        /// </summary>
        public virtual Guid? TenantId { get; private set; }
    }
}
