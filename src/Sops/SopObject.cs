namespace Jalrinix.WorkList.Sops
{
    /// <summary>
    /// SOP 关联对象类型
    /// </summary>
    public enum SopObject
    {
        ProductTemplateTree,
        ProductTree,
        Device,
        DeviceModel
    }
}
