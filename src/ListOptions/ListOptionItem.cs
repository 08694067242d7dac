using System;
using Jalrinix.WorkList.ListResult;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.WorkList.ListOptions;

/// <summary>
/// One selectable entry of a ListOption; ParentId allows items to form a tree within the option,
/// and IsOther marks an entry that accepts free input.
/// </summary>
public class ListOptionItem : Entity<Guid>
{
    private ListOptionItem()
    {
    }

    /// <summary>
    ///     创建一名列表选项条目
    /// </summary>
    /// <param name="id"></param>
    /// <param name="optionId">选项标识</param>
    /// <param name="label"></param>
    /// <param name="value"></param>
    /// <param name="parentId"></param>
    /// <param name="isOther"></param>
    /// <param name="dataType"></param>
    public ListOptionItem(Guid id,
        Guid optionId,
        string label,
        string value,
        Guid? parentId = null,
        bool isOther = false,
        ListResultType dataType = ListResultType.String)
    {
        // ListOptionId is set from the owning option's Id, so the option must have its Id assigned
        // before items are added.
        Id = id;
        ListOptionId = optionId;
        Label = label;
        Value = value;
        ParentId = parentId;
        IsOther = isOther;
        DataType = dataType;
    }

    /// <summary>
    ///     所属
    /// </summary>
    public virtual Guid ListOptionId { get; set; }

    /// <summary>
    ///     展示文字
    /// </summary>
    public virtual string Label { get; set; }

    /// <summary>
    ///     值
    /// </summary>
    public virtual string Value { get; set; }

    /// <summary>
    ///     是否具有其他选项
    /// </summary>
    public virtual bool IsOther { get; set; }

    /// <summary>
    ///     父节点标识
    /// </summary>
    public virtual Guid? ParentId { get; set; }

    /// <summary>
    ///     数据类型
    /// </summary>
    public virtual ListResultType DataType { get; set; }
}
