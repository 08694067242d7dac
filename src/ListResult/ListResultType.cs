namespace Jalrinix.WorkList.ListResult
{
    /// <summary>
    /// 结果数据类型
    /// </summary>
    public enum ListResultType
    {
        /// <summary>
        /// 无结果
        /// </summary>
        Empty,
        /// <summary>
        /// 文本
        /// </summary>
        String
    }
}
