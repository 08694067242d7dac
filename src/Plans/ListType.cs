namespace Jalrinix.WorkList.Plans
{
    /// <summary>
    /// 计划对象类型
    /// </summary>
    public enum ListType
    {
    }
}
