using System;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.ListCategories;

/// <summary>
///     列表分类编码提供程序
/// </summary>
public class ListCategoryCodeProvider :
    IListCategoryCodeProvider,
    ITransientDependency
{
    private readonly IListCategoryRepository _listCategorieRepository;

    public ICurrentTenant CurrentTenant { get; set; }

    public ListCategoryCodeProvider(
        IListCategoryRepository listCategories)
    {
        _listCategorieRepository = listCategories;
    }

    public async Task<string> GetNextAsync(Guid? tenantId = null)
    {
        // The count is taken within the given tenant; a null tenantId switches to the host side.
        using (CurrentTenant.Change(tenantId))
        {
            var count = await _listCategorieRepository.TotalCountAsync();
            // The next code is count + 1 padded to five digits, e.g. 41 categories give "00042".
            // Counts above 99999 give longer codes, and deletions or concurrent calls can repeat a
            // code.
            return (count + 1).ToString().PadLeft(5, '0');
        }
    }
}
