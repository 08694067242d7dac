namespace Jalrinix.WorkList.Works
{
    /// <summary>
    /// 工作清单状态
    /// </summary>
    public enum WorkListState
    {
        /// <summary>
        /// 未指定（查询时表示不限状态）
        /// </summary>
        None = 0,
        /// <summary>
        /// 进行中
        /// </summary>
        进行中 = 1,
        /// <summary>
        /// 进行中（同 进行中）
        /// </summary>
        Active = 进行中,
        /// <summary>
        /// 已完成
        /// </summary>
        Completed = 2
    }
}
