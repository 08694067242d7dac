/*
 * A flat copy of a work list, sent as the payload of its distributed entity events. Fields are
 * filled by name through the AutoMapper profile. The exception is Tags, which is projected from
 * the join rows to TagEto items.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities.Events.Distributed;

namespace Jalrinix.WorkList.Works
{
    public class WorkListEto : EntityEto
    {
        public Guid Id { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime? RealBeginTime { get; set; }
        public DateTime? RealEndTime { get; set; }
        public string Name { get; set; }
        public Guid? Executor { get; set; }
        public string ExecutorName { get; set; }
        public string EntityTypeName { get; set; }
        public string EntityId { get; set; }
        public WorkListState State { get; set; }
        public IEnumerable<Tags.TagEto> Tags { get; set; }
        public virtual WorkListType WorkListType { get; set; }
    }
}
