namespace Jalrinix.WorkList.Plans
{
    /// <summary>
    /// 任务计划状态；新计划处于默认值
    /// </summary>
    public enum WorkPlanState
    {
        /// <summary>
        /// 执行中
        /// </summary>
        Active = 1,
        /// <summary>
        /// 已完成
        /// </summary>
        Completed = 2
    }
}
