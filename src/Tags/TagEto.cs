/*
 * Transfer object for tags on the distributed event bus, carrying the text, the optional
 * description and the id.
 */
using JetBrains.Annotations;
using System;
using Volo.Abp.Domain.Entities.Events.Distributed;


namespace Jalrinix.WorkList.Tags
{
    /// <summary>
    /// 任务标签
    /// </summary>
    public class TagEto : EntityEto
    {
        /// <summary>
        /// 标签文本
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// 标签描述
        /// </summary>
        [CanBeNull]
        public string Description { get; set; }
        public Guid Id { get; set; }
    }
}
