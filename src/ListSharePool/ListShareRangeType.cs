namespace Jalrinix.WorkList.ListSharePool
{
    /// <summary>
    /// 共享范围
    /// </summary>
    public enum ListShareRangeType
    {
    }
}
