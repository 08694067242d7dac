/*
 * Models one item of a work list as its own audited aggregate. It links to its list by WorkListId
 * and can also point to a parent item, a guide and a list option. New items start in state 待办 with
 * an empty result type. Attachments are kept unique per file through the add and remove methods.
 * Three methods build string key maps from the list id and the item id for extend property entity
 * keys.
 */
using Jalrinix.WorkList.ListOptions;
using Jalrinix.WorkList.ListResult;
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
using Volo.Abp.EventBus;

namespace Jalrinix.WorkList.Works
{
    public class WorkListItem : AuditedAggregateRoot<Guid>
    {
        /// <summary>
        /// Both static names hold the full type name of WorkListItem, computed once for the type.
        /// </summary>
        public static string ExtendPropertyEntityTypeName { get; } = typeof(WorkListItem).FullName;
        public static string FullName { get; } = typeof(WorkListItem).FullName;
        public virtual Dictionary<string, string> GetExtendPropertyEntityId()
        {
            // The keys are ListId and Id. GetExtendPropertyValueEntityId builds an identical map.
            return new Dictionary<string, string> { { "ListId", WorkListId.ToString() }, { "Id", Id.ToString() } };
        }
        public virtual Dictionary<string, string> GetExtendPropertyValueEntityId()
        {
            return new Dictionary<string, string> { { "ListId", WorkListId.ToString() }, { "Id", Id.ToString() } };
        }
        public virtual Dictionary<string, string> GetResultExtendPropertyDefineEntityId()
        {
            // This differs from the two maps above only in naming the item key ListItemId instead
            // of Id.
            return new Dictionary<string, string> { { "ListId", WorkListId.ToString() }, { "ListItemId", Id.ToString() } };
        }

        /// <summary>
        /// This is the ORM constructor. It creates the collections so they are never null before
        /// the ORM fills them.
        /// </summary>
        private WorkListItem():base() {
            Attachments = new Collection<WorkListItemAttachment>();
            Result = new Collection<WorkListItemResult>();

        }
        public WorkListItem(Guid id, Guid workListId, string name, string description, string content, string entityTypeName, string entityId, string group = null, string remark = null, Guid? parentId = null, bool requireRemark = false, bool requirePicture = false, string dataType = null, string dataId = null, int sort = 0) : base(id)
        {
            Name = name;
            Description = description;
            Content = content;
            WorkListId = workListId;
            Group = group;
            Remark = remark;
            ParentId = parentId;
            Sort = sort;
            // Every new item starts as 待办 regardless of the arguments, since the constructor takes
            // no state parameter.
            State = WorkListItemState.待办;
            RequirePicture = requirePicture;
            RequireRemark = requireRemark;
            EntityTypeName = entityTypeName;
            EntityId = entityId;
            DataType = dataType;
            DataId = dataId;
            Attachments = new Collection<WorkListItemAttachment>();
            Result = new Collection<WorkListItemResult>();
            // ResultDataType starts as Empty, and the Result collection starts with no rows.
            ResultDataType = ListResultType.Empty;
        }
        public virtual Guid WorkListId { get; private set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        [MaxLength(1024)]
        public virtual string Content { get; set; }
        public virtual Guid? ParentId { get; set; }
        public virtual string Remark { get; set; }
        public virtual int Sort { get; set; }
        public virtual string Group { get; set; }
        public virtual bool RequirePicture { get; private set; }
        [StringLength(512)]
        public virtual string EntityTypeName { get; set; }
        [StringLength(1024)]
        public virtual string EntityId { get; set; }
        public virtual bool RequireRemark { get; private set; }
        public virtual WorkListItemState State { get; set; }
        /// <summary>
        /// Unlike WorkList.SetState, this raises no events. State also has a public setter, so this
        /// method only adds chaining.
        /// </summary>
        public virtual WorkListItem SetState(WorkListItemState state)
        {
            State = state;
            return this;
        }
        public virtual Guid? GuideId { get; private set; }
        public virtual Guide Guide { get; set; }
        public virtual string DataType { get; set; }
        public virtual string DataId { get; set; }
        public virtual WorkListItem SetGuideId(Guid guideid)
        {
            GuideId = guideid;
            return this;
        }
        public virtual ICollection<WorkListItemAttachment> Attachments { get; private set; }
        public virtual WorkListItem AddAttachment(Guid fileId)
        {
            if (!Attachments.Any(x => x.FileId == fileId))
            {
                // Uses this.Id as the owner key, so the attachment row points at this item.
                Attachments.Add(new WorkListItemAttachment(fileId, this.Id));
            }

            return this;
        }
        public virtual WorkListItem RemoveAttachment(Guid fileId)
        {
            Attachments.RemoveAll(x => x.FileId == fileId);
            return this;
        }
        public ListResult.ListResultType ResultDataType { get; set; }
        public virtual Guid? ListOptionId { get; set; }
        public virtual ListOption ListOption { get; set; }

        public virtual ICollection<WorkListItemResult> Result { get; private set; }
    }
}
