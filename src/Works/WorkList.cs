/*
 * Models a multi-tenant, fully audited work list aggregate with a schedule, an executor,
 * overseers, tags and a state. Overseers and tags are changed only through add and remove methods,
 * which skip duplicates by user id or tag id. Setting the state queues both a distributed event
 * and a local event on the aggregate. The public constructor calls it once, so every new work list
 * starts in 进行中 and announces it. The Set methods return the work list so calls can be chained.
 */
#region using
using Jalrinix.AttachmentManagement.Attachments;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using Volo.Abp.MultiTenancy;
#endregion

namespace Jalrinix.WorkList.Works
{
    public class WorkList : FullAuditedAggregateRoot<Guid>, IMultiTenant
    {
        public Guid? TenantId { get; set; }
        /// <summary>
        /// This is the parameterless constructor for loading from the database. Unlike the public
        /// one, it sets no state, so loading raises no state events.
        /// </summary>
        protected WorkList()
        {
            Tags = new Collection<WorkListTag>();
            Overseers = new Collection<WorkListOverseer>();
        }
        public WorkList(
            Guid id,
            string name,
            DateTime beginTime,
            DateTime endTime,
            string description,
            string entityTypeName = null,
            string entityId = null,
            Guid? executor = null,
            string executorName = null,
            Guid? listDataId = null,
            Guid? tenantId = null
        ) : base(id)
        {
            Name = name;
            BeginTime = beginTime;
            EndTime = endTime;
            Description = description;
            Executor = executor;
            ExecutorName = executorName;
            EntityTypeName = entityTypeName;
            EntityId = entityId;
            TenantId = tenantId;

            Tags = new Collection<WorkListTag>();
            Overseers = new Collection<WorkListOverseer>();
            ListDataId = listDataId;
            // This runs after Id has been set by the base constructor, so the event data carries
            // the new list's id. Every newly constructed list raises the state events.
            SetState(WorkListState.进行中);
        }
        public virtual WorkListType WorkListType { get; set; }

        public virtual string Description { get; set; }
        public virtual DateTime BeginTime { get; protected set; }
        public virtual WorkList SetBeginTime(DateTime beginTime)
        {
            BeginTime = beginTime;
            return this;
        }
        public virtual DateTime EndTime { get; protected set; }
        public virtual WorkList SetEndTime(DateTime endTime)
        {
            EndTime = endTime;
            return this;
        }
        public virtual DateTime? RealBeginTime { get; protected set; }
        public virtual WorkList SetRealBeginTime(DateTime realBeginTime)
        {
            RealBeginTime = realBeginTime;
            return this;
        }
        public virtual DateTime? RealEndTime { get; protected set; }
        public virtual WorkList SetRealEndTime(DateTime realEndTime)
        {

            RealEndTime = realEndTime;
            return this;
        }
        public virtual string Name { get; protected set; }
        public virtual WorkList SetName(string name)
        {
            Name = name;
            return this;
        }
        public virtual Guid? Executor { get; private set; }
        public virtual string ExecutorName { get; private set; }

        public virtual ICollection<WorkListOverseer> Overseers { get; private set; }
        public virtual WorkList AddOverseer(Guid userId, string userName = null)
        {
            if (!Overseers.Any(x => x.UserId == userId))
            {
                // Passes this.Id as the parent key, so the new overseer row links to this
                // aggregate.
                Overseers.Add(new WorkListOverseer(this.Id, userId, userName));
            }
            return this;
        }
        public virtual WorkList RemoveOverseer(Guid userId)
        {
            Overseers.RemoveAll(x => x.UserId == userId);
            return this;
        }

        [StringLength(512)]
        public virtual string EntityTypeName { get; set; }

        [StringLength(1024)]
        public virtual string EntityId { get; set; }

        public virtual WorkListState State { get; private set; }
        /// <summary>
        /// Both events are raised even when the new state equals the current one. The distributed
        /// event carries only Id and state, while the local event carries the whole entity. ABP
        /// publishes events queued on an aggregate when the aggregate is saved.
        /// </summary>
        public virtual WorkList SetState(WorkListState state)
        {
            State = state;
            AddDistributedEvent(new WorkListStateChangedDistributedEventData(Id, state));
            AddLocalEvent(new WorkListStateChangedLocalEventData(this));
            return this;
        }

        public virtual ICollection<WorkListTag> Tags { get; private set; }

        public virtual WorkList AddTag(Guid tagId)
        {
            if (!Tags.Any(x => x.TagId == tagId))
            {
                Tags.Add(new WorkListTag(this.Id, tagId));
            }

            return this;
        }

        public virtual WorkList RemoveTag(Guid tagId)
        {
            // Removes every tag row with that id. An id that isn't present leaves the collection
            // unchanged.
            Tags.RemoveAll(x => x.TagId == tagId);
            return this;
        }

        public virtual Guid? WorkIdentityId { get; private set; }
        public virtual WorkList SetWorkIdentityId(Guid workIdentityId)
        {
            WorkIdentityId = workIdentityId;
            return this;
        }

        public virtual Guid? ListDataId { get; set; }

    }
}
