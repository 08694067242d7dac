/*
 * A person who took part in an item result, identified by user name and optionally linked to a
 * system user id.
 */
using System;
using Volo.Abp;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.WorkList.Works
{
    /// <summary>
    /// 工时单执行人
    /// </summary>
    public class WorkListItemResultCoExecutor : Entity
    {
        /// <summary>
        /// 工时单执行人
        /// </summary>
        /// <param name="workListItemResultId"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        public WorkListItemResultCoExecutor(
            Guid workListItemResultId,
            string userName,
            Guid? userId = null)
        {
            WorkListItemResultId = workListItemResultId;
            UserId = userId;
            // UserName is required: Check.NotNull throws on null, and the key below depends on
            // this value.
            UserName = Check.NotNull(userName, nameof(userName));
        }
        /// <summary>
        /// 工时单项的执行结果
        /// </summary>
        public virtual Guid WorkListItemResultId { get; set; }
        /// <summary>
        /// 执行人系统用户Id
        /// </summary>
        public virtual Guid? UserId { get; set; }
        /// <summary>
        /// 执行人系统用户名
        /// </summary>
        public virtual string UserName { get; set; }

        /// <summary>
        /// Identity is the result id plus UserName, not UserId, matching AddCoExecutor's check by
        /// name; the public setters allow the key values to change after creation.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[]
            {
                WorkListItemResultId,
                UserName
            };
        }
    }
}
