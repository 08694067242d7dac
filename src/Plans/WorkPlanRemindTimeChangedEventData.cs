/*
 * Local event payload raised by WorkPlan.Setting, carrying the plan whose reminder minutes were
 * set.
 */
namespace Jalrinix.WorkList.Plans
{
    public class WorkPlanRemindTimeChangedEventData
    {
        public WorkPlanRemindTimeChangedEventData(WorkPlan entity)
        {
            Entity = entity;
        }

        public WorkPlan Entity { get; set; }
    }
}
