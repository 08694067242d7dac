/*
 * Computes how long remains until a plan's reminders are due, measured from a caller-supplied now.
 */
using System;

namespace Jalrinix.WorkList.Plans
{
    public static class WorkPlanExtensions
    {
        /// <summary>
        /// 获取待办（待执行）提及时间
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="now"></param>
        /// <returns></returns>
        public static TimeSpan GetTodoRemindTime(this WorkPlan entity,DateTime now)
        {
            // Zero or negative minutes disables the reminder and returns TimeSpan.Zero. Example:
            // BeginDate 10:00, 15 minutes, now 09:30 gives 09:45 minus 09:30 = 15 minutes; a
            // result below zero means the moment has passed.
            if (entity.TodoRemindMinutes <= 0)
            {
                return TimeSpan.Zero;
            }
            return entity.BeginDate.AddMinutes(-entity.TodoRemindMinutes) - now;
        }
        /// <summary>
        /// 获取逾期（应执行夹带执行中，未执行）提及时间
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="now"></param>
        /// <returns></returns>
        public static TimeSpan GetTimeoutRemindTime(this WorkPlan entity, DateTime now)
        {
            if (entity.TimeoutRemindMinutes <= 0)
            {
                return TimeSpan.Zero;
            }
            // Counts forward from BeginDate: 10:00 plus 5 minutes at now 09:30 gives 35 minutes.
            return entity.BeginDate.AddMinutes(entity.TimeoutRemindMinutes) - now;
        }
    }
}
