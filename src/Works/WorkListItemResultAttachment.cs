/*
 * Links one stored file to one item result.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.WorkList.Works
{
    /// <summary>
    /// 工时单执行结果附件
    /// </summary>
    public class WorkListItemResultAttachment : Entity
    {
        public WorkListItemResultAttachment(
            Guid fileId,
            Guid resultId
            )
        {
            FileId = fileId;
            ResultId = resultId;
        }
        /// <summary>
        /// Parameterless constructor for the persistence layer.
        /// </summary>
        private WorkListItemResultAttachment() { }

        /// <summary>
        /// 附件
        /// </summary>
        public virtual Guid FileId { get; set; }
        /// <summary>
        /// 执行结果
        /// </summary>
        public virtual Guid ResultId { get; set; }

        /// <summary>
        /// Identity is ResultId plus FileId, the same pair AddAttachment checks before adding.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[]
            {
                ResultId,
                FileId
            };
        }
    }
}
