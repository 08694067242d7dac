/*
 * One user's membership in a work plan, with a display name and a role.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.WorkList.Plans
{
    public class WorkPlanMember : Entity
    {
        /// <summary>
        /// Parameterless constructor for the persistence layer.
        /// </summary>
        private WorkPlanMember() { }
        public WorkPlanMember(
            Guid workPlanId,
            Guid userId,
            string userName = null,
            WorkPlanMemberRole role = WorkPlanMemberRole.Default)
        {
            WorkPlanId = workPlanId;
            UserId = userId;
            UserName = userName;
            Role = role;
        }

        public virtual Guid WorkPlanId { get; private set; }
        public virtual Guid UserId { get; private set; }
        public virtual WorkPlanMemberRole Role { get; private set; }
        public virtual string UserName { get; private set; }
        /// <summary>
        /// Identity is UserId plus WorkPlanId, the same user field WorkPlan.AddMember checks before
        /// adding.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[]
            {
                UserId,
                WorkPlanId,
            };
        }
    }
}
