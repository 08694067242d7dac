/*
 * Models a scheduled execution of a work-hour sheet template: a title, the template's ListDataId,
 * a begin/end window, an optional time strategy and work identity, the member set and a plan
 * state. WorkPlanManager turns each member into a work list tagged with GetEntityId, and the
 * state-change handler reads that string back with GetIdFromEntityId to update State, so the two
 * methods must agree on key names. Setting stores the reminder minutes and raises a local event.
 */
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.WorkList.Works;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.Plans
{
    public class WorkPlan : FullAuditedAggregateRoot<Guid>, IMultiTenant, IHasExtraEntityId
    {
        /// <summary>
        /// Public parameterless constructor; Members is created here too so AddMember works on
        /// instances built this way.
        /// </summary>
        public WorkPlan()
        {
            Members = new Collection<WorkPlanMember>();
        }
        public WorkPlan(
            Guid id,
            string title,
            Guid listDataId,
            DateTime beginDate,
            DateTime endDate,
            ListType listType,
            Guid? timeStrategyId = null,
            Guid? tenantId = null) : base(id)
        {
            TenantId = tenantId;
            Title = title;
            ListDataId = listDataId;
            TimeStrategyId = timeStrategyId;
            this.ListType = listType;
            BeginDate = beginDate;
            EndDate = endDate;
            // New plans start at the enum's default state.
            State = default;
            Members = new Collection<WorkPlanMember>();
        }
        public virtual Guid? TenantId { get; private set; }
        /// <summary>
        /// 标题
        /// </summary>
        public virtual string Title { get; private set; }
        public virtual Guid ListDataId { get; private set; }
        /// <summary>
        /// 对象类型（父类为 工时单轮次 或 工时单）
        /// </summary>
        public virtual ListType ListType { get; private set; }
        /// <summary>
        /// 计划执行开始时间
        /// </summary>
        public virtual DateTime BeginDate { get; private set; }
        /// <summary>
        /// 计划执行结束时间
        /// </summary>
        public virtual DateTime EndDate { get; private set; }
        /// <summary>
        /// 时间策略
        /// </summary>
        public virtual Guid? TimeStrategyId { get; private set; }
        /// <summary>
        /// 成员
        /// </summary>
        public virtual ICollection<WorkPlanMember> Members { get; private set; }
        public virtual Guid? WorkIdentityId { get; private set; }
        public virtual WorkPlan SetWorkIdentityId(Guid workIdentityId)
        {
            WorkIdentityId = workIdentityId;
            return this;
        }
        /// <summary>
        /// Members are unique by UserId: a second add for the same user is ignored, keeping the
        /// first name and role.
        /// </summary>
        public virtual WorkPlan AddMember(Guid userId, string userName, WorkPlanMemberRole role = WorkPlanMemberRole.Default)
        {
            if (!Members.Any(x => x.UserId == userId))
            {
                Members.Add(new WorkPlanMember(Id, userId, userName, role));
            }
            return this;
        }
        public virtual WorkPlan RemoveMember(Guid userId)
        {
            // Removing a user who is not a member changes nothing.
            Members.RemoveAll(x => x.UserId == userId);
            return this;
        }
        /// <summary>
        /// 任务计划状态
        /// </summary>
        public virtual WorkPlanState State { get; private set; }
        /// <summary>
        /// With no argument the state becomes Active.
        /// </summary>
        public virtual WorkPlan SetState(WorkPlanState state = WorkPlanState.Active)
        {
            State = state;
            return this;
        }
        /// <summary>
        /// Serializes the three values through EntityTypeHelper; the WorkPlanId key is the one
        /// GetIdFromEntityId reads, so renaming it breaks the link from lists back to their plan.
        /// </summary>
        public string GetEntityId()
        {
            return EntityTypeHelper.GetString(new Dictionary<string, object>
            {
                [nameof(ListDataId)] = ListDataId,
                ["ListCategory"] = ListType,
                [nameof(WorkPlan) + "Id"] = Id,
            });
        }
        public static Guid? GetIdFromEntityId(string entityId)
        {
            try
            {
                var entityDict = EntityTypeHelper.GetEntityType<Dictionary<string, object>>(entityId);
                // Any failure, such as a string that does not deserialize, a missing WorkPlanId
                // key, a null value or text that is not a Guid, ends in the catch and yields null.
                return Guid.Parse(entityDict[nameof(WorkPlan) + "Id"]?.ToString());
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 计划开始前(倒计时)提醒时间(分钟)
        /// </summary>
        public virtual int TodoRemindMinutes { get; set; }

        /// <summary>
        /// 逾期未执行提醒时间(分钟)
        /// </summary>
        public virtual int TimeoutRemindMinutes { get; set; }

        /// <summary>
        /// Both minutes default to 5. Assigning the properties directly raises no
        /// WorkPlanRemindTimeChangedEventData; only this method does, and ABP publishes the local
        /// event when the aggregate is saved.
        /// </summary>
        public virtual WorkPlan Setting(int todoRemindMinutes = 5, int timeoutRemindMinutes = 5)
        {
            TodoRemindMinutes = todoRemindMinutes;
            TimeoutRemindMinutes = timeoutRemindMinutes;
            AddLocalEvent(new WorkPlanRemindTimeChangedEventData(this));
            return this;
        }
    }
}
