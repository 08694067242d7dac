/*
 * Coordinates list definitions, their items and the attachments linked to those items. Attachments
 * are never stored on items: each read asks the attachment manager for links under
 * ListDataItem.FullTypeName and the item's GetEntityId key, then fills the unmapped Attachments
 * property. Removal runs top down. RemoveListAsync refuses a list still referenced by a work list,
 * then removes each item. Each item removal first unlinks its attachments, deleting any attachment
 * left with no links, before deleting the item row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.WorkList.Works;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;
using Volo.Abp.Linq;
using Volo.Abp.Uow;

namespace Jalrinix.WorkList.ListDefine;

/// <summary>
///     列表定义管理
/// </summary>
public class ListDataManager :
    DomainService,
    IListDataManager,
    ITransientDependency
{
    private readonly IListDataRepository _listDataRepository;
    private readonly IListDataItemRepository _listDataItemRepository;
    private readonly IAttachmentManager _attachmentManager;
    private readonly IWorkListRepository _workListRepository;

    public ListDataManager(
        IWorkListRepository workListRepository,
        IListDataRepository listDataRepository,
        IListDataItemRepository listDataItems,
        IAttachmentManager attachmentManager)
    {
        _workListRepository = workListRepository;
        _listDataRepository = listDataRepository;
        _listDataItemRepository = listDataItems;
        _attachmentManager = attachmentManager;
    }


    /// <summary>
    ///     通过特定的实体查找列表数据
    /// </summary>
    /// <param name="entityTypeName"></param>
    /// <param name="entityId"></param>
    /// <returns></returns>
    public async Task<ListData> FindAsync(string entityTypeName, string entityId)
    {
        return await _listDataRepository.FindAsync(x => x.EntityTypeName == entityTypeName && x.EntityId == entityId);
    }

    /// <summary>
    ///     通过名称查找
    /// </summary>
    /// <param name="entityTypeName"></param>
    /// <param name="entityId"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public async Task<ListData> FindByNameAsync(string entityTypeName, string entityId, string name)
    {
        // Adds the name to the entity match, so several definitions linked to one entity can be
        // told apart by name.
        return await _listDataRepository.FindAsync(x =>
            x.EntityTypeName == entityTypeName && x.EntityId == entityId && x.Name == name);
    }

    /// <summary>
    ///     通过名称查找符合的明细值
    /// </summary>
    /// <param name="listDataId"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public async Task<ListDataItem> FindItemByNameAsync(Guid listDataId, string name)
    {
        return await _listDataItemRepository.FindAsync(x => x.ListDataId == listDataId && x.Name == name);
    }

    /// <summary>
    ///     根据列表主键查找查找明细
    /// </summary>
    /// <param name="listDataId"></param>
    /// <returns></returns>
    public async Task<List<ListDataItem>> FindItemsAsync(Guid listDataId)
    {
        // Passing int.MaxValue as maxResultCount lifts the page limit, so every item of the list
        // is returned. Each item then costs one more attachment lookup, so a list of 200 items
        // makes 200 extra calls.
        var items = await _listDataItemRepository.GetListAsync(listDataId, maxResultCount: int.MaxValue);
        foreach (var item in items)
        {
            item.Attachments = await GetAttachmentsAsync(item);
        }

        return items;
    }


    /// <summary>
    ///     获取附件集合
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public async Task<List<Attachment>> GetAttachmentsAsync(ListDataItem item)
    {
        var links = await _attachmentManager.GetListByEntityAsync(ListDataItem.FullTypeName, item.GetEntityId());
        // Returns only the file side of each link; an item with no links yields an empty list.
        return links.Select(x => x.File).ToList();
    }

    /// <summary>
    ///     在数据集中创建一个附件
    ///     仅建立与附件的连接，不对数据做处理
    ///     函数会判断是否 新建附件
    /// </summary>
    /// <param name="item"></param>
    /// <param name="attachment"></param>
    public async Task<Attachment> LinkAttachmentToItemAsync(ListDataItem item, Attachment attachment)
    {
        // Looks up the passed attachment by Id first. If none exists, the passed object is created
        // and then linked. Otherwise the stored attachment is linked and returned, and the passed
        // object's other values are not used.
        var attachmentEntity = await _attachmentManager.FindAsync(attachment.Id);
        if (attachmentEntity == null) //新建附件
        {
            attachment = await _attachmentManager.CreateAsync(attachment);
            await _attachmentManager.LinkEntityAsync(attachment.Id, ListDataItem.FullTypeName, item.GetEntityId());
            return attachment;
        }

        await _attachmentManager.LinkEntityAsync(attachmentEntity.Id, ListDataItem.FullTypeName, item.GetEntityId());
        return attachmentEntity;
    }

    /// <summary>
    ///     移除附件
    /// </summary>
    /// <param name="item"></param>
    /// <param name="fileTokens"></param>
    public async Task RemoveAttachmentAsync(ListDataItem item, params string[] fileTokens)
    {
        // Removes the item's link to each attachment found by token, and deletes the attachment
        // once nothing else links it; tokens the item does not hold are skipped.
        foreach (var fileToken in fileTokens)
        {
            // The item's attachments are fetched again for every token, so each pass sees the
            // links removed by earlier passes.
            var file = (await GetAttachmentsAsync(item)).FirstOrDefault(x => x.FileToken == fileToken);
            if (file != null)
            {
                await _attachmentManager.UnlinkEntityAsync(file.Id, ListDataItem.FullTypeName, item.GetEntityId());
                // Deletion waits until no link at all remains, so an attachment still linked to
                // another entity survives.
                if ((await _attachmentManager.GetListByAttachmentAsync(file.Id)).Count == 0)
                {
                    await _attachmentManager.DeleteAsync(file.Id);
                }
            }
        }
    }

    /// <summary>
    ///     根据列表id移除列表
    /// </summary>
    /// <param name="listDataId"></param>
    /// <returns></returns>
    /// <exception cref="BusinessException"></exception>
    [UnitOfWork]
    public async Task RemoveListAsync(Guid listDataId)
    {
        var listData = await _listDataRepository.FindAsync(listDataId);
        // An unknown listDataId is ignored without error.
        if (listData != null)
        {
            //检查是否有被数据集引用
            if (await AsyncExecuter.AnyAsync(
                    (await _workListRepository.GetQueryableAsync()).Where(x =>
                        x.ListDataId.HasValue && x.ListDataId.Value == listDataId)))
            {
                // The error carries the list's name under ListDataTitle so the message can show
                // which list is in use.
                throw new BusinessException("WorkList:100010")
                    .WithData("ListDataTitle", listData.Name);
            }

            // Items are removed before the definition itself, and the UnitOfWork attribute runs
            // all these deletions within one unit of work.
            var items = await FindItemsAsync(listDataId);
            foreach (var item in items)
            {
                await RemoveListDataItem(item);
            }

            await _listDataRepository.DeleteAsync(listData);
        }
    }

    /// <summary>
    ///     移除明细
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private async Task RemoveListDataItem(ListDataItem item)
    {
        //删除附件
        var files = await GetAttachmentsAsync(item);
        // Passing every token the item holds removes all its links, and deletes the attachments no
        // other entity links, before the item row is deleted.
        await RemoveAttachmentAsync(item, files.Select(x => x.FileToken).ToArray());

        await _listDataItemRepository.DeleteAsync(item);
    }

    /// <summary>
    ///     移除指定明细条目
    /// </summary>
    /// <param name="listDataItemId"></param>
    public async Task RemoveListItemAsync(Guid listDataItemId)
    {
        var item = await _listDataItemRepository.FindAsync(listDataItemId);
        // An unknown item id is ignored without error.
        if (item != null)
        {
            await RemoveListDataItem(item);
        }
    }

    /// <summary>
    ///     根据指定的Id 查找包含子表 的明细数据
    /// </summary>
    /// <param name="listDataId"></param>
    /// <returns></returns>
    public async Task<ListDataWithDetails> FindWithDetailsAsync(Guid listDataId)
    {
        var list = await _listDataRepository.GetWithDetailsAsync(listDataId);
        if (list == null)
        {
            return null;
        }

        // The null-conditional covers a result whose Items is null, and an empty collection skips
        // the loop as well.
        if (list.Items?.Count()>0)
        {
            foreach (var item in list.Items)
            {
                item.Attachments = await GetAttachmentsAsync(item);
            }
        }
    
        return list;
    }
}

/// <summary>
///     包含附件，子表等 完整信息
/// </summary>
public class ListDataWithDetails
{
    public ListDataWithDetails()
    {
    }

    public ListDataWithDetails(ListData list,
        IEnumerable<ListDataItem> items)
    {
        List = list;
        Items = items;
    }

    public ListData List { get; set; }

    public IEnumerable<ListDataItem> Items { get; set; }
}


public static class ListDataWithDetailsExtensions
{
    public static bool IsNull(this ListDataWithDetails data)
    {
        // As an extension method this can be called on a null reference, and it treats a wrapper
        // without a List the same as no result.
        return data == null || data.List == null;
    }
}
