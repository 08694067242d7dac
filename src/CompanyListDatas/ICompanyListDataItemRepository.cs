/*
 * Adds two queries for company list rows to the generic repository: every row of one list, and
 * lists with their details picked by the entity they and their rows are linked to.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.WorkList.CompanyListDatas
{
    public interface ICompanyListDataItemRepository : IRepository<CompanyListDataItem, Guid>
    {
        /// <summary>
        /// FindWithDetailsAsync calls this to load every row of one list, with no paging.
        /// </summary>
        Task<List<CompanyListDataItem>> GetListAllAsync(Guid listDataId, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// All four entity filters are optional and default to null. The result pairs lists with
        /// their rows.
        /// </summary>
        Task<List<CompanyListDataWithDetails>> GetListSopByItemEntityAsync(string sopEntityTypeName = null, string sopEntityId = null, string sopItemEntityTypeName = null, string sopItemEntityId = null, CancellationToken cancellationToken = default);
    }
}
