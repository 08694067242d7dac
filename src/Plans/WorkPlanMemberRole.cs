namespace Jalrinix.WorkList.Plans
{
    /// <summary>
    /// 计划成员角色
    /// </summary>
    public enum WorkPlanMemberRole
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default
    }
}
