using JetBrains.Annotations;
using System;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.Tags
{
    /// <summary>
    /// 任务标签
    /// </summary>
    public class Tag : FullAuditedAggregateRoot<Guid>,IMultiTenant
    {
        /// <summary>
        /// 租户标识
        /// </summary>
        public virtual Guid? TenantId { get; private set; }
        /// <summary>
        /// 标签文本
        /// </summary>
        public virtual string Text { get; private set; }
        /// <summary>
        /// 标签描述
        /// </summary>
        [CanBeNull]
        public virtual string Description { get; protected set; }
        /// <summary>
        /// 设置标签描述
        /// </summary>
        /// <param name="description"></param>
        public virtual void SetDescription([CanBeNull] string description)
        {
            Description = description;
        }
        /// <summary>
        /// 标签使用次数
        /// </summary>
        public virtual int UsageCount { get; private set; }
        /// <summary>
        /// 增加使用次数
        /// </summary>
        /// <param name="number"></param>
        public virtual void IncreaseUsageCount(int number = 1)
        {
            // No upper bound check; very large totals can overflow int.
            UsageCount += number;
        }
        /// <summary>
        /// 减少使用次数
        /// </summary>
        /// <param name="number"></param>
        public virtual void DecreaseUsageCount(int number = 1)
        {
            // Already at zero the call does nothing.
            if (UsageCount <= 0)
            {
                return;
            }

            // Covers the case where the subtraction would reach or pass zero.
            if (UsageCount - number <= 0)
            {
                UsageCount = 0;
                return;
            }

            UsageCount -= number;
        }
        /// <summary>
        /// 私有构造
        /// </summary>
        private Tag() { }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="id"></param>
        /// <param name="text"></param>
        /// <param name="usageCount"></param>
        /// <param name="description"></param>
        /// <param name="tenantId"></param>
        public Tag(Guid id, string text, int usageCount = 0, [CanBeNull] string description = null, Guid? tenantId = null)
        {
            Id = id;
            Text = text;
            UsageCount = usageCount;
            Description = description;
            TenantId = tenantId;
        }
    }
}
