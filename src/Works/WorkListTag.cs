/*
 * Joins one work list to one tag.
 */
using System;
using Jalrinix.WorkList.Tags;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.WorkList.Works
{
    public class WorkListTag : Entity
    {
        public virtual Guid WorkListId { get; set; }

        public virtual Guid TagId { get; set; }
        /// <summary>
        /// Navigation to the tag; the public constructor sets only the ids.
        /// </summary>
        public virtual Tag Tag { get; set; }

        private WorkListTag()
        {
            
        }
        public WorkListTag(
            Guid workListId,
            Guid tagId)
        {
            WorkListId = workListId;
            TagId = tagId;
        }
        /// <summary>
        /// Identity is TagId plus WorkListId.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[]
            {
                TagId,
                WorkListId
            };
        }
    }
}
