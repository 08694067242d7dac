/*
 * Defines a tenant-scoped, fully audited category with a code, a name of up to 64 characters, a
 * description of up to 512, and an optional parent id that lets categories form a tree. Code and
 * tenant are fixed once constructed. Name, description and parent change through chaining setters
 * that return the same instance.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Users;

namespace Jalrinix.WorkList.ListCategories;

/// <summary>
///     列表分类
/// </summary>
public class ListCategory :
    FullAuditedAggregateRoot<Guid>,
    IMultiTenant
{
    /// <summary>
    ///     租户标识
    /// </summary>
    public virtual Guid? TenantId { get; private set; }

    private ListCategory()
    {
    }

    public ListCategory(Guid id, string code, string name, string description,
        Guid? parentId = null, Guid? tenantId = null)
    {
        // Id is assigned directly, and no argument is validated, so a null code or name is
        // accepted.
        Id = id;
        Code = code;
        Name = name;
        Description = description;
        ParentId = parentId;
        TenantId = tenantId;
    }

    public virtual string Code { get; private set; }

    /// <summary>
    ///     名称
    /// </summary>
    [StringLength(64)]
    public virtual string Name { get; private set; }

    /// <summary>
    ///     设置名称
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public virtual ListCategory SetName(string name)
    {
        Name = name;
        return this;
    }


    /// <summary>
    ///     说明
    /// </summary>
    [StringLength(512)]
    public virtual string Description { get; set; }

    /// <summary>
    ///     设置说明消息
    /// </summary>
    /// <param name="description"></param>
    /// <returns></returns>
    public virtual ListCategory SetDescription(string description)
    {
        Description = description;
        return this;
    }

    public virtual Guid? ParentId { get; private set; }

    /// <summary>
    ///     设置父级目录
    /// </summary>
    /// <param name="parentId"></param>
    /// <returns></returns>
    public virtual ListCategory SetParentId(Guid? parentId = null)
    {
        // Calling with no argument clears the parent, making this a root category.
        ParentId = parentId;
        return this;
    }
}
