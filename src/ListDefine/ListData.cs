/*
 * Defines a tenant-scoped, fully audited list definition with name, business name, description,
 * category, parent, linked entity, and release and shared flags. It also adds extension methods
 * that decide whether a given user created a record. The full constructor requires a name and
 * marks the definition as the Basic list type, which has no public setter afterwards. Release and
 * SetShared mutate and return the same instance for chaining.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Jalrinix.WorkList.ListOptions;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Users;

namespace Jalrinix.WorkList.ListDefine;

/// <summary>
///     列表定义
/// </summary>
public class ListData : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    public ListData()
    {
    }

    public ListData(Guid id,
        string name,
        string description = null,
        bool isRelease = false,
        string businessName = null,
        string entityTypeName = null,
        string entityId = null,
        Guid? categoryId = null,
        Guid? parentId = null,
        Guid? tenantId = null)
    {
        Id = id;
        // Check.NotNull throws on a null name, but an empty string still passes.
        Check.NotNull(name, nameof(name));
        Name = name;
        Description = description;
        IsRelease = isRelease;
        BusinessName = businessName;
        EntityId = entityId;
        EntityTypeName = entityTypeName;
        ParentId = parentId;
        CategoryId = categoryId;
        TenantId = tenantId;
        // Every definition built by this constructor starts as Basic, while the parameterless
        // constructor leaves ListDataType at its enum default.
        ListDataType = ListDataType.Basic;

    }

    public virtual ListData SetId(Guid id)
    {
        Id = id;
        return this;
    }

    /// <summary>
    ///     租户标识
    /// </summary>
    public virtual Guid? TenantId { get; set; }

    /// <summary>
    ///     父节点标识
    /// </summary>
    public virtual Guid? ParentId { get; set; }

    /// <summary>
    ///     名称
    /// </summary>
    public virtual string Name { get; set; }


    /// <summary>
    ///     内容描述
    /// </summary>
    public virtual string Description { get; set; }

    /// <summary>
    ///     分类标识
    /// </summary>
    public virtual Guid? CategoryId { get; set; }


    /// <summary>
    ///     业务名称
    /// </summary>
    public virtual string BusinessName { get; set; }

    /// <summary>
    ///     关联实体标识
    /// </summary>
    [StringLength(1024)]
    public virtual string EntityId { get; set; }

    /// <summary>
    ///     实体类型全名称
    /// </summary>
    [StringLength(2048)]
    public virtual string EntityTypeName { get; set; }

    /// <summary>
    ///     获取名称信息
    /// </summary>
    public static string ListDataTypeName => typeof(ListData).FullName;

    /// <summary>
    ///     列表数据类型
    /// </summary>
    public virtual ListDataType ListDataType { get; private set; }

    /// <summary>
    ///     是否发布
    /// </summary>
    public virtual bool IsRelease { get; set; }

    /// <summary>
    ///     是否公用
    /// </summary>
    public virtual bool IsShared { get; private set; }

    /// <summary>
    ///     设置公用
    /// </summary>
    /// <param name="isShared"></param>
    /// <returns></returns>
    public virtual ListData SetShared(bool isShared)
    {
        IsShared = isShared;
        return this;
    }

    public virtual ListData Release()
    {
        IsRelease = true;
        return this;
    }
}

public static class ListDataExtensions
{
    /// <summary>
    /// Returns true only when CreatorId is set and equals the given user. A record with no recorded
    /// creator belongs to nobody, so the result is false for every user.
    /// </summary>
    public static bool IsUserData(this ListData listData, Guid creator)
    {
        if (listData.CreatorId.HasValue)
        {
            return listData.CreatorId.Value == creator;
        }

        return false;
    }

    public static void CheckUserData(this ListData listData, Guid creator)
    {
        // Throws a UserFriendlyException whenever IsUserData is false, including for records with
        // no creator, so callers can guard an edit with a single call.
        if (!IsUserData(listData, creator))
        {
            throw new UserFriendlyException("不允许操作当前数据！");
        }
    }
}
