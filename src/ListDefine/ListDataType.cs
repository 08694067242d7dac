namespace Jalrinix.WorkList.ListDefine
{
    /// <summary>
    /// 列表数据类型
    /// </summary>
    public enum ListDataType
    {
        /// <summary>
        /// 基础
        /// </summary>
        Basic
    }
}
