using System;
using System.Collections.Generic;
using Volo.Abp;
using Volo.Abp.Domain.Services;
using Volo.Abp.DependencyInjection;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListResult;

namespace Jalrinix.WorkList.ListOptions
{
    /// <summary>
    /// Manages option sets: finding one by name, creating one, and adding items either one at a
    /// time or as name–value pairs.
    /// </summary>
    public interface IListOptionManager : IDomainService, ITransientDependency
    {

        Task<ListOption> FindByNameAsync(string listOptionName);

        Task<ListOption> CreateAsync(ListOption option);

        /// <summary>
        /// Runs synchronously and returns the new item. By default an item has no parent, is not
        /// marked as other, and has the String result type.
        /// </summary>
        ListOptionItem AddItem(ListOption option, string label, string value, Guid? parentId = null, bool isOther = false, ListResultType dataType = ListResultType.String);

        Task<ListOption> AddItemsAsync(ListOption option, List<NameValue> items);
    }

}
