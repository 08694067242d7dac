/*
 * A join entity tying a stored file to a work list item. Its key is the pair of item id and file
 * id, which matches the per-file duplicate check in WorkListItem.AddAttachment.
 */
using JetBrains.Annotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using System;

namespace Jalrinix.WorkList.Works
{
    public class WorkListItemAttachment : Entity
    {
        public virtual Guid WorkListItemId { get; set; }
        public virtual Guid FileId { get; set; }

        private WorkListItemAttachment() { }
        public WorkListItemAttachment(Guid fileId, Guid workListItemId)
        {
            FileId = fileId;
            WorkListItemId = workListItemId;
        }

        public override object[] GetKeys()
        {
            return new object[] { WorkListItemId, FileId };
        }
    }
}
