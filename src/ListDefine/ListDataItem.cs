/*
 * Defines a tenant-scoped line item tied to a list definition through ListDataId, with a name,
 * description, sort order, group, linked entity, result data type and optional list option. Both
 * constructors create the extra-property dictionary. Attachments sit in an unmapped collection
 * that ListDataManager fills by looking them up under FullTypeName and the key from GetEntityId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.ExtendPropertyManagement;
using Jalrinix.WorkList.ListOptions;
using Jalrinix.WorkList.ListResult;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.ListDefine;

/// <summary>
///     列表明细项
/// </summary>
public class ListDataItem :
    Entity<Guid>,
    IMultiTenant,
    IHasExtraProperties,
    IHasEntityId
{
    public static string FullTypeName => typeof(ListDataItem).FullName;

    public string GetEntityId()
    {
        // The key is built from both ListDataId and Id. ListDataManager uses it to link, look up
        // and unlink attachments, so both values should be final before any attachment is linked.
        return EntityTypeHelper.GetString(
            new Dictionary<string, object> { { "ListDataId", ListDataId }, { "ListDataItemId", Id } });
    }

    public ListDataItem()
    {
        // Creating the dictionary here keeps ExtraProperties non-null for items built with the
        // parameterless constructor.
        ExtraProperties = new ExtraPropertyDictionary();
    }


    public ListDataItem(Guid id,
        Guid listDataId,
        string name,
        string group = null,
        string description = null,
        string entityTypeName = null,
        string entityId = null,
        int sort = 0,
        Guid? tenantId = null)
    {
        Id = id;
        ListDataId = listDataId;
        // Id and ListDataId are assigned before this check; it throws on a null name but accepts
        // an empty string.
        Check.NotNull(name, nameof(name));
        Name = name;
        Description = description;
        EntityTypeName = entityTypeName;
        EntityId = entityId;
        Sort = sort;
        Group = group;
        TenantId = tenantId;
        ExtraProperties = new ExtraPropertyDictionary();
    }

    /// <summary>
    ///     租户标识
    /// </summary>
    public virtual Guid? TenantId { get; set; }

    /// <summary>
    ///     所属列表标识
    /// </summary>
    public virtual Guid ListDataId { get; set; }

    /// <summary>
    ///     名称
    /// </summary>
    [StringLength(1024)]
    public virtual string Name { get; set; }

    /// <summary>
    ///     说明
    /// </summary>
    [StringLength(2048)]
    public virtual string Description { get; set; }


    /// <summary>
    ///     排序
    /// </summary>
    public virtual int Sort { get; set; }

    /// <summary>
    ///     分组
    /// </summary>
    public virtual string Group { get; set; }


    /// <summary>
    ///     关联实体标识
    /// </summary>
    [StringLength(1024)]
    public virtual string EntityId { get; private set; }

    /// <summary>
    ///     实体类型全名称
    /// </summary>
    [StringLength(2048)]
    public virtual string EntityTypeName { get; private set; }

    /// <summary>
    ///     设置关联实体信息
    /// </summary>
    /// <param name="entityId"></param>
    /// <param name="entityTypeName"></param>
    /// <returns></returns>
    public virtual ListDataItem SetEntity(string entityId, string entityTypeName)
    {
        // Takes the entity id first and the type name second, the reverse of the order in
        // CompanyListData.SetEntity.
        EntityId = entityId;
        EntityTypeName = entityTypeName;
        return this;
    }

    /// <summary>
    ///     数据类型
    /// </summary>
    public virtual ListResultType ResultDataType { get; set; }

    /// <summary>
    ///     列表选项标识
    /// </summary>
    public virtual Guid? ListOptionId { get; set; }

    /// <summary>
    ///     列表选项
    /// </summary>
    public virtual ListOption ListOption { get; set; }

    /// <summary>
    ///     附件集合
    /// </summary>
    [NotMapped]
    public virtual IEnumerable<Attachment> Attachments { get; set; }

    public virtual ExtraPropertyDictionary ExtraProperties { get; set; }
}
