using System;
using System.ComponentModel.DataAnnotations;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.ListOptions;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Events.Distributed;

namespace Jalrinix.WorkList.CompanyListDatas;

/// <summary>
/// Event payload carrying the CompanyListData fields for distributed events; it must be
/// serializable to cross process boundaries.
/// </summary>
[Serializable]
public class CompanyListDataEto : EntityEto,
    IHasExtraProperties
{
    /// <summary>
    /// Id is declared here as well as the entity keys carried by EntityEto.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// 租户标识
    /// </summary>
    public Guid? TenantId { get; set; }

    /// <summary>
    /// 父节点标识
    /// </summary>
    public Guid? ParentId { get; set; }


    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; set; }


    /// <summary>
    /// 内容描述
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// 分类标识
    /// </summary>
    public Guid? CategoryId { get; set; }


    /// <summary>
    /// 业务名称
    /// </summary>
    public string BusinessName { get; set; }

    /// <summary>
    /// 关联实体标识
    /// </summary>
    [StringLength(1024)]
    public string EntityId { get; set; }
    /// <summary>
    /// 实体类型全名称
    /// </summary>
    [StringLength(2048)]
    public string EntityTypeName { get; set; }

    /// <summary>
    /// 是否发布
    /// </summary>
    public bool IsRelease { get; set; }


    /// <summary>
    /// 是否公用
    /// </summary>
    public bool IsShared { get; set; }


    /// <summary>
    /// 数据类型
    /// </summary>
    public ListDataType ListDataType { get; set; }


    /// <summary>
    /// 列表来源标识
    /// </summary>
    public Guid? SourceListDataId { get; set; }

    /// <summary>
    /// 列表来源类型
    /// </summary>
    public ListDataType? SourceListType { get; set; }

    /// <summary>
    /// 明细层级
    /// </summary>
    public Level Level { get; set; }

    /// <summary>
    /// Extra properties travel with the event; this class does not initialize them, so they may be
    /// null.
    /// </summary>
    public ExtraPropertyDictionary ExtraProperties { get; set; }
}
