namespace Jalrinix.WorkList.Works
{
    /// <summary>
    /// 执行结果状态
    /// </summary>
    public enum WorkListItemResultState
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default
    }
}
