/*
 * Pairs one work list with its item collection in a single object.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalrinix.WorkList.Works
{
    /// <summary>
    /// 工作计划汇总数据. 用于导出功能
    /// </summary>
    public class WorkListWithDetails
    {
        /// <summary>
        /// Starts with an empty Items collection and no list.
        /// </summary>
        public WorkListWithDetails()
        {
            Items = new Collection<WorkListItem>();
        }
        public WorkListWithDetails(
            WorkList list,
            ICollection<WorkListItem> items)
        {
            // Stores the given list and collection as passed, without copying; null is not
            // rejected.
            List = list;
            Items = items;
        }
        /// <summary>
        /// 工作计划
        /// </summary>
        public WorkList List { get; set; }
        /// <summary>
        /// 工作记录
        /// </summary>
        public ICollection<WorkListItem> Items { get; set; }
    }
}
