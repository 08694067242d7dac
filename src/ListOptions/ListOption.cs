using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalrinix.ExtendPropertyManagement;
using Jalrinix.WorkList.ListResult;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Users;

namespace Jalrinix.WorkList.ListOptions;

/// <summary>
///     列表定义选项
/// </summary>
public class ListOption :
    FullAuditedAggregateRoot<Guid>,
    IMultiTenant
{
    /// <summary>
    ///     名称
    /// </summary>
    public virtual string Name { get; private set; }

    /// <summary>
    ///     设置名称
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public virtual ListOption SetName(string name)
    {
        Name = name;
        return this;
    }

    /// <summary>
    ///     租户标识
    /// </summary>
    public Guid? TenantId { get; set; }

    /// <summary>
    ///     是否使用
    /// </summary>
    public virtual bool IsUsed { get; private set; }

    /// <summary>
    ///     使用
    /// </summary>
    /// <returns></returns>
    public virtual ListOption Use()
    {
        // One-way flag: nothing shown ever sets IsUsed back to false.
        IsUsed = true;
        return this;
    }


    /// <summary>
    ///     说明
    /// </summary>
    public virtual string Description { get; set; }

    /// <summary>
    ///     选项类型
    /// </summary>
    public virtual ListOptionType OptionType { get; set; }

    /// <summary>
    ///     包含项
    /// </summary>
    public virtual ICollection<ListOptionItem> Items { get; private set; }

    /// <summary>
    ///     添加项目
    /// </summary>
    /// <param name="optionItemId"></param>
    /// <param name="label"></param>
    /// <param name="value"></param>
    /// <param name="parentId">父节点标识</param>
    /// <param name="isOther">是否具有其他选项</param>
    /// <param name="dataType"></param>
    /// <returns></returns>
    public virtual ListOption AddItem(Guid optionItemId,
        string label,
        string value,
        Guid? parentId = null,
        bool isOther = false,
        ListResultType dataType = ListResultType.String)
    {
        // Labels act as the key within an option: adding an item whose label already exists is
        // silently ignored, so the supplied id is then not in Items.
        if (!Items.Any(x => x.Label == label))
        {
            Items.Add(new ListOptionItem(optionItemId, Id, label, value, parentId, isOther, dataType));
        }

        return this;
    }

    /// <summary>
    ///     移除项
    /// </summary>
    /// <param name="label"></param>
    /// <returns></returns>
    public virtual ListOption RemoveItem(string label)
    {
        // Removes every item with this label; an unknown label leaves Items unchanged. RemoveAll
        // here is an extension over ICollection, not List.
        Items.RemoveAll(x => x.Label == label);
        return this;
    }

    /// <summary>
    /// Parameterless constructor for the persistence layer; Items must still be non-null so AddItem
    /// and RemoveItem work on loaded or empty entities.
    /// </summary>
    private ListOption()
    {
        Items = new Collection<ListOptionItem>();
    }

    /// <summary>
    /// The new option starts with an empty item list and IsUsed false; OptionType keeps its default
    /// until set.
    /// </summary>
    public ListOption(Guid id,
        string name,
        string description = null,
        Guid? tenantId = null)
    {
        Id = id;
        Name = name;
        Description = description;
        TenantId = tenantId;
        Items = new Collection<ListOptionItem>();
    }
}
