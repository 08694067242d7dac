/*
 * Adds two queries for list categories: a total count returned as a long, and every category,
 * unpaged.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.WorkList.ListCategories
{
    public interface IListCategoryRepository : IRepository<ListCategory, Guid>
    {
        Task<long> TotalCountAsync(CancellationToken cancellationToken = default);

        Task<List<ListCategory>> GetListAllAsync(CancellationToken cancellationToken = default);
    }
}
