/*
 * Creates list options and adds items to them, generating each new item id with GuidGenerator.
 * Items are added through ListOption.AddItem, which skips any label the option already has. Only
 * AddItemsAsync and CreateAsync write to the repository; AddItem leaves saving to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListResult;
using Volo.Abp;
using Volo.Abp.Domain.Services;
using Volo.Abp.DependencyInjection;

namespace Jalrinix.WorkList.ListOptions;

/// <summary>
///     列表定义选项-领域管理
/// </summary>
public class ListOptionManager :
    DomainService,
    IListOptionManager,
    ITransientDependency
{
    private readonly IListOptionRepository _listOptionRepository;

    public ListOptionManager(IListOptionRepository listOptions)
    {
        _listOptionRepository = listOptions;
    }


    /// <summary>
    ///     添加项目
    /// </summary>
    /// <param name="option"></param>
    /// <param name="label"></param>
    /// <param name="value"></param>
    /// <param name="parentId"></param>
    /// <param name="isOther"></param>
    /// <param name="dataType"></param>
    /// <returns></returns>
    public ListOptionItem AddItem(ListOption option,
        string label,
        string value,
        Guid? parentId = null,
        bool isOther = false,
        ListResultType dataType = ListResultType.String)
    {
        var id = GuidGenerator.Create();
        option.AddItem(id, label, value, parentId, isOther, dataType);
        // The new item is found by the id just generated, so when the label already exists nothing
        // is added and null is returned. For example, adding "Red" twice returns the item the
        // first time and null the second.
        return option.Items.FirstOrDefault(x => x.Id == id);
    }

    /// <summary>
    ///     批量添加选项项
    /// </summary>
    /// <param name="option"></param>
    /// <param name="items"></param>
    /// <returns></returns>
    public async Task<ListOption> AddItemsAsync(ListOption option,List<NameValue> items)
    {
        foreach (var item in items)
        {
            // Each name becomes a label and each value a value, with no parent, no other-option
            // flag and the String data type. Names already present are skipped silently.
            option.AddItem(GuidGenerator.Create(), item.Name, item.Value);
        }

        return await _listOptionRepository.UpdateAsync(option);
    }

    /// <summary>
    ///     创建新的项
    /// </summary>
    /// <param name="option"></param>
    /// <returns></returns>
    /// <exception cref="AbpException"></exception>
    public async Task<ListOption> CreateAsync(ListOption option)
    {
        //检查当前租户内名称是否唯一
        if (await FindByNameAsync(option.Name) != null)
        {
            throw new AbpException("名称必须唯一");
        }

        return await _listOptionRepository.InsertAsync(option);
    }

    public async Task<ListOption> FindByNameAsync(string listOptionName)
    {
        return await _listOptionRepository.FindByNameAsync(listOptionName);
    }
}
