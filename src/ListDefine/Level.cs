namespace Jalrinix.WorkList.ListDefine
{
    /// <summary>
    /// 明细层级
    /// </summary>
    public enum Level
    {
    }
}
