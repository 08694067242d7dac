namespace Jalrinix.WorkList.Works
{
    /// <summary>
    /// 工作清单条目状态
    /// </summary>
    public enum WorkListItemState
    {
        /// <summary>
        /// 待办
        /// </summary>
        待办
    }
}
