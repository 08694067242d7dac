/*
 * Stores a directed link from a source user to a target user with an optional remark, scoped to a
 * tenant.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.Users
{
    /// <summary>
    /// 用户关系
    /// </summary>
    public class UserRelationship : FullAuditedAggregateRoot<Guid>, IMultiTenant
    {
        public virtual Guid TargetUserId { get; set; }
        public virtual Guid SourceUserId { get; set; }
        public virtual string Remark { get; set; }
        public Guid? TenantId { get; set; }

        /// <summary>
        /// Parameterless constructor for the persistence layer; the public one leaves Remark null.
        /// </summary>
        private UserRelationship() { }

        public UserRelationship(
            Guid id,
            Guid targetUserId,
            Guid sourceUserId,
            Guid? tenantId = null)
            :base(id)
        {
            TargetUserId = targetUserId;
            SourceUserId = sourceUserId;
            TenantId = tenantId;
        }
    }
}
