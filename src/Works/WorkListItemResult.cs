/*
 * Records one execution of a work list item: when it was completed, the result state and data
 * type, a remark, an optional result identifier, the attached files and the co-executors.
 * Attachments and co-executors are child entities held by this aggregate and keyed by its Id, and
 * the add methods here skip duplicates. A free-form result value is kept in the aggregate's extra
 * properties rather than a property of its own, and GetExtendPropertyEntityId gives the three ids
 * that identify this record for extended properties.
 */
using Jalrinix.WorkList.ListResult;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Validation;

namespace Jalrinix.WorkList.Works
{
    /// <summary>
    /// 工时单(工作计划)任务记录
    /// </summary>
    public class WorkListItemResult : FullAuditedAggregateRoot<Guid>
    {
        /// <summary>
        /// The full name of this type.
        /// </summary>
        public static string FullName => typeof(WorkListItemResult).FullName;
        /// <summary>
        /// Same value as FullName.
        /// </summary>
        public static string ExtendPropertyEntityTypeName => typeof(WorkListItemResult).FullName;
        /// <summary>
        /// 私有构造
        /// </summary>
        private WorkListItemResult()
        {
            // Collections are created so the add and remove methods never meet a null collection.
            CoExecutors = new Collection<WorkListItemResultCoExecutor>();
            Attachments = new Collection<WorkListItemResultAttachment>();
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="id">主键</param>
        /// <param name="completedTime">完成时间</param>
        /// <param name="remark">备注</param>
        public WorkListItemResult(
            Guid id,
            Guid workListId,
            Guid workListItemId,
            DateTime completedTime,
            WorkListItemResultState resultState = WorkListItemResultState.Default,
            ListResultType listResultType = default,
            string remark = null
            )
        {
            // ResultIdentifer is not a constructor parameter and starts null until
            // SetResultIdentifer is called.
            Id = id;
            WorkListId = workListId;
            WorkListItemId = workListItemId;
            Remark = remark;
            CompletedTime = completedTime;
            ResultState = resultState;
            CoExecutors = new Collection<WorkListItemResultCoExecutor>();
            ResultDataType = listResultType;
            Attachments = new Collection<WorkListItemResultAttachment>();
        }
        /// <summary>
        /// 工时单
        /// </summary>
        public virtual Guid WorkListId { get; private set; }
        /// <summary>
        /// 工时单项
        /// </summary>
        public virtual Guid WorkListItemId { get; private set; }
        /// <summary>
        /// 描述
        /// </summary>
        public virtual string Remark { get; private set; }
        /// <summary>
        /// 执行完成时间
        /// </summary>
        public virtual DateTime CompletedTime { get; private set; }
        /// <summary>
        /// 任务结果
        /// </summary>
        public virtual string ResultIdentifer { get; private set; }
        public virtual WorkListItemResult SetResultIdentifer(string resultIdentifer)
        {
            ResultIdentifer = resultIdentifer;
            return this;
        }

        /// <summary>
        /// 执行结果状态（是否正常以及分类)
        /// </summary>
        public virtual WorkListItemResultState ResultState { get; private set; }

        /// <summary>
        /// 执行结果附件
        /// </summary>
        public virtual ICollection<WorkListItemResultAttachment> Attachments { get; private set; }
        /// <summary>
        /// 添加/绑定附件
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public virtual WorkListItemResult AddAttachment(Guid fileId)
        {
            // One attachment per file: adding a FileId already present does nothing. The new child
            // takes this result's Id, matching the ResultId-plus-FileId key.
            if (!Attachments.Any(x => x.FileId == fileId))
            {
                Attachments.Add(new WorkListItemResultAttachment(fileId, Id));
            }
            return this;
        }
        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public virtual WorkListItemResult RemoveAttachment(Guid fileId)
        {
            // Removing a file that is not attached is a no-op.
            Attachments.RemoveAll(x => x.FileId == fileId);
            return this;
        }
        /// <summary>
        /// 执行人
        /// </summary>
        public virtual ICollection<WorkListItemResultCoExecutor> CoExecutors { get; private set; }
        /// <summary>
        /// 添加执行人
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public virtual WorkListItemResult AddCoExecutor(string userName, Guid? userId = null)
        {
            // Duplicates are judged by UserName with ordinal string equality, not by userId, so
            // the same userId under two names gives two entries. A null userName fails in the
            // co-executor constructor through Check.NotNull.
            if (!CoExecutors.Any(x => x.UserName == userName))
            {
                CoExecutors.Add(
                    new WorkListItemResultCoExecutor(
                        Id,
                        userName,
                        userId
                        )
                    );
            }
            return this;
        }
        /// <summary>
        /// 删除执行人
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public virtual WorkListItemResult RemoveCoExecutor(string userName)
        {
            CoExecutors.RemoveAll(x => x.UserName == userName);
            return this;
        }
        public virtual Dictionary<string, string> GetExtendPropertyEntityId()
        {
            // Values are the Guids' default string form under the keys ListId, ListItemId and Id.
            return new Dictionary<string, string>
            {
                ["ListId"] = WorkListId.ToString(),
                ["ListItemId"] = WorkListItemId.ToString(),
                ["Id"] = Id.ToString()
            };
        }
        /// <summary>
        /// 设置处理结果
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public virtual WorkListItemResult SetExtraResult(string result)
        {
            // Stored under the DataTypeResult key of ExtraProperties, replacing any earlier value.
            this.SetProperty("DataTypeResult", result);
            return this;
        }
        /// <summary>
        /// 获取处理结果
        /// </summary>
        /// <returns></returns>
        public virtual string GetExtraResult()
        {
            // Returns null when the key was never set.
            return this.GetProperty("DataTypeResult")?.ToString();
        }
        /// <summary>
        /// 种类的类型
        /// </summary>
        public ListResultType ResultDataType { get; set; }
    }
}
