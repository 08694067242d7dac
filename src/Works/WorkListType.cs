namespace Jalrinix.WorkList.Works
{
    /// <summary>
    /// 工作清单类型
    /// </summary>
    public enum WorkListType
    {
    }
}
