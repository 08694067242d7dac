/*
 * Marks a user as an overseer of one work list.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.WorkList.Works
{
    public class WorkListOverseer : Entity
    {
        public WorkListOverseer(
            Guid workListId,
            Guid userId,
            string userName = null
            )
        {
            WorkListId = workListId;
            UserId = userId;
            // A null name falls back to the user id's string form, so UserName is never null.
            UserName = userName ?? UserId.ToString();
        }

        public virtual Guid WorkListId
        {
            get; set;
        }
        public virtual Guid UserId
        {
            get; private set;
        }
        public virtual string UserName
        {
            get; private set;
        }

        /// <summary>
        /// Identity is WorkListId plus UserId.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[]
            {
                WorkListId,
                UserId,
            };
        }
    }
}
