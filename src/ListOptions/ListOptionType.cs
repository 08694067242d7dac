namespace Jalrinix.WorkList.ListOptions
{
    /// <summary>
    /// 选项类型
    /// </summary>
    public enum ListOptionType
    {
    }
}
