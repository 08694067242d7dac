/*
 * Defines a tenant-scoped, fully audited aggregate holding a list record's name, business name,
 * description, category, parent and linked entity, plus release and shared flags. It is usually
 * built from an existing ListData through FromListData, which keeps that record's Id and type in
 * SourceListDataId and SourceListType. Later changes go through Update, SetEntity,
 * SetSourceListData, Release and SetShared. Each of these mutates this instance and returns it, so
 * calls can be chained. Attachments travel with the object but are not stored with its row.
 */
using Jalrinix.WorkList.ListDefine;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.CompanyListDatas;

public class CompanyListData :
    FullAuditedAggregateRoot<Guid>,
    IMultiTenant
{
    /// <summary>
    /// 获取实体信息
    /// </summary>
    /// <returns></returns>
    public string GetEntityId()
    {
        // The key is built from this aggregate's Id under the name CompanyListDataId, so it only
        // identifies the record once the constructor has assigned Id.
        return EntityTypeHelper.GetString(new Dictionary<string, object>
        {
            {"CompanyListDataId",Id}
        });
    }

    /// <summary>
    /// Kept private so that callers outside the class must supply an id and a name through the
    /// public constructor or FromListData.
    /// </summary>
    private CompanyListData() { }

    /// <summary>
    /// The id goes to the base aggregate, and every other argument is copied as given with no null
    /// or length checks. IsShared, Level and ListDataType keep their defaults.
    /// </summary>
    public CompanyListData(Guid id, string name, string businessName, bool isRelease = false,
        string description = null, Guid? sourceListDataId = null, ListDataType? sourceListType = null,
        Guid? categoryId = null,
        Guid? tenantId = null,
        string entityTypeName = null,
        string entityId = null,
        Guid? parentId = null)
        : base(id)
    {
        Name = name;
        BusinessName = businessName;
        Description = description;
        SourceListDataId = sourceListDataId;
        SourceListType = sourceListType;
        CategoryId = categoryId;
        TenantId = tenantId;
        ParentId = parentId;
        EntityId = entityId;
        EntityTypeName = entityTypeName;
        IsRelease = isRelease;
    }
    public static CompanyListData FromListData(Guid id,ListData listData)
    {
        // Copies name, business name, release flag, description, category and tenant, and records
        // the source's Id and ListDataType as the source link. ParentId, EntityId and
        // EntityTypeName stay null, and IsShared is not copied, so a shared source yields an
        // unshared copy.
        return new CompanyListData(id, listData.Name, listData.BusinessName, listData.IsRelease,
              listData.Description, listData.Id, listData.ListDataType, listData.CategoryId, listData.TenantId);
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="name"></param>
    /// <param name="description"></param>
    /// <param name="businessName"></param>
    /// <param name="sourceListDataId"></param>
    /// <returns></returns>
    public virtual CompanyListData Update( Guid id, string name, string businessName,
        string description = null, Guid? sourceListDataId = null,
        ListDataType? sourceListType = null, Guid? categoryId = null)
    {
        // Changes apply only when the passed id equals this aggregate's Id; on a mismatch the call
        // changes nothing and still returns this instance. Release state, sharing, parent and
        // linked entity are never touched here.
        if (Id == id)
        {
            Name = name;
            BusinessName = businessName;
            Description = description;
            SourceListDataId = sourceListDataId;
            SourceListType = sourceListType;
            CategoryId = categoryId;
        }
        return this;
    }


    /// <summary>
    /// 租户标识
    /// </summary>
    public virtual Guid? TenantId { get; set; }

    /// <summary>
    /// 父节点标识
    /// </summary>
    public virtual Guid? ParentId { get; set; }


    /// <summary>
    /// 名称
    /// </summary>
    public virtual string Name { get; set; }


    /// <summary>
    /// 内容描述
    /// </summary>
    public virtual string Description { get; set; }

    /// <summary>
    /// 分类标识
    /// </summary>
    public virtual Guid? CategoryId { get; set; }


    /// <summary>
    /// 业务名称
    /// </summary>
    public virtual string BusinessName { get; set; }

    /// <summary>
    /// 关联实体标识
    /// </summary>
    [StringLength(1024)]
    public virtual string EntityId { get; private set; }
    /// <summary>
    /// 实体类型全名称
    /// </summary>
    [StringLength(2048)]
    public virtual string EntityTypeName { get; private set; }
    /// <summary>
    /// 设置关联实体
    /// </summary>
    /// <param name="entityTypeName"></param>
    /// <param name="entityId"></param>
    /// <returns></returns>
    public virtual CompanyListData SetEntity(string entityTypeName, string entityId)
    {
        EntityId = entityId;
        EntityTypeName = entityTypeName;
        return this;
    }
    /// <summary>
    /// 是否发布
    /// </summary>
    public virtual bool IsRelease { get; set; }

    /// <summary>
    /// 发布
    /// </summary>
    /// <returns></returns>
    public virtual CompanyListData Release()
    {
        IsRelease = true;
        return this;
    }
    /// <summary>
    /// 是否公用
    /// </summary>
    public virtual bool IsShared { get; private set; }

    /// <summary>
    /// 公用设置
    /// </summary>
    /// <param name="isShared"></param>
    /// <returns></returns>
    public virtual CompanyListData SetShared(bool isShared)
    {
        IsShared = isShared;
        return this;
    }

    /// <summary>
    /// 数据类型
    /// </summary>
    public virtual ListDataType ListDataType { get; private set; }


    /// <summary>
    /// 列表来源标识
    /// </summary>
    public virtual Guid? SourceListDataId { get; private set; }

    /// <summary>
    /// 列表来源类型
    /// </summary>
    public virtual ListDataType? SourceListType { get; private set; }

    public virtual CompanyListData SetSourceListData(Guid? sourceListDataId,ListDataType? listDataType)
    {
        // Both fields are overwritten together, so passing nulls clears the source link entirely.
        SourceListDataId=sourceListDataId;
        SourceListType=listDataType;

        return this;
    }

    /// <summary>
    /// 明细层级
    /// </summary>
    public virtual Level Level { get; set; }


    /// <summary>
    /// Excluded from mapping, so after loading it holds nothing until a caller fills it in.
    /// </summary>
    [NotMapped]
    public virtual IEnumerable<Attachment> Attachments { get; set; }

    public static string FullName = typeof(CompanyListData).FullName;
}
