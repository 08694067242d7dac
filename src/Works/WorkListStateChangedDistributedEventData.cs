/*
 * Payload announcing a work list's new state on the distributed bus, carrying only the list id and
 * the state rather than the entity.
 */
using Jalrinix.WorkList.Works;
using System;

namespace Jalrinix.WorkList.Works
{
    public class WorkListStateChangedDistributedEventData
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">工时单ID</param>
        /// <param name="state">新状态</param>
        public WorkListStateChangedDistributedEventData(Guid id, WorkListState state)
        {
            WorkListId = id;
            CurrentState = state;
        }
        /// <summary>
        /// 工时单ID
        /// </summary>
        public Guid WorkListId { get; set; }

        /// <summary>
        /// The state the list moved to.
        /// </summary>
        public WorkListState CurrentState { get; set; }
    }
}
