/*
 * Local event payload carrying the whole work list whose state changed;
 * WorkListStateChengedLocalEventHandler reads its type name, entity id and state.
 */
using Jalrinix.WorkList.Works;

namespace Jalrinix.WorkList.Works
{
    public class WorkListStateChangedLocalEventData
    {
        public WorkListStateChangedLocalEventData(WorkList entity)
        {
            Entity = entity;
        }

        public WorkList Entity { get; set; }
    }
}
