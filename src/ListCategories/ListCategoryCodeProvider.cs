using System;
using System.Linq;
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
    private readonly IListCategoryRepository _listCategoryRepository;

    public ICurrentTenant CurrentTenant { get; set; }

    public ListCategoryCodeProvider(
        IListCategoryRepository listCategories)
    {
        _listCategoryRepository = listCategories;
    }

    public async Task<string> GetNextAsync(Guid? tenantId = null)
    {
        // The codes are read within the given tenant; a null tenantId switches to the host side.
        using (CurrentTenant.Change(tenantId))
        {
            var codes = (await _listCategoryRepository.GetListAllAsync()).Select(x => long.TryParse(x.Code, out var code) ? code : 0);
            // The next code is the highest numeric code + 1 padded to five digits, e.g. "00041" gives
            // "00042", so a deleted category does not bring back a code in use. Codes above 99999 are
            // longer, and concurrent calls can repeat a code.
            return (codes.DefaultIfEmpty().Max() + 1).ToString().PadLeft(5, '0');
        }
    }
}
