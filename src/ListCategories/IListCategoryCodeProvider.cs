/*
 * Returns the next list category code as a string, optionally for a given tenant.
 */
using Volo.Abp.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace Jalrinix.WorkList.ListCategories
{
    public interface IListCategoryCodeProvider : ITransientDependency
    {
        Task<string> GetNextAsync(Guid? tenantId = null);
    }
}
