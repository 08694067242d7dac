/*
 * Provides queries for template list rows. GetListAsync and GetCountAsync take the same optional
 * filters, and only the list version adds sorting and paging. By default, with int.MaxValue and
 * skipCount 0, it returns every match. GetListByBusinessAsync requires both an entity type name
 * and an entity id and offers no paging.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.WorkList.ListDefine
{
    public interface IListDataItemRepository : IRepository<ListDataItem, Guid>
    {
        Task<List<ListDataItem>> GetListAsync(
                    Guid? listDataId = null,
                    string filterText = null,
                    string name = null,
                    string description = null,
                    string sorting = null,
                    int maxResultCount = int.MaxValue,
                    int skipCount = 0,
                    CancellationToken cancellationToken = default);
        Task<List<ListDataItem>> GetListByBusinessAsync(
                   string entityTypeName,
                   string entityId,
                   CancellationToken cancellationToken = default);

        /// <summary>
        /// The count comes back as a long. GetListAsync above takes the same filters.
        /// </summary>
        Task<long> GetCountAsync(
                    Guid? listDataId = null,
                    string filterText = null,
                    string name = null,
                    string description = null,
                    CancellationToken cancellationToken = default);
    }
}
