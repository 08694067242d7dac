/*
 * Provides queries for template lists. There are three pairs of list and count methods: general,
 * public and by business. Each count takes the same filters as its list but no sorting or paging.
 * The general and business counts return long, while the public count returns int. Paged queries
 * default to int.MaxValue and skipCount 0, so they return every match unless narrowed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.WorkList.ListDefine
{
    public interface IListDataRepository : IRepository<ListData, Guid>
    {
        /// <summary>
        /// CopyFromListDataAsync treats a null result, or a result whose List is null, as nothing
        /// to copy.
        /// </summary>
        Task<ListDataWithDetails> GetWithDetailsAsync(Guid id);
        /// <summary>
        /// Both entity values are required, while businessName and filter are optional. There is no
        /// paging.
        /// </summary>
        Task<List<ListDataWithDetails>> GetListWithDetailsByEntityTypeAsync(string entityTypeName, string entityId,
                   string businessName = null,
                   string filter = null,
                   CancellationToken cancellationToken = default);
        /// <summary>
        /// Every filter, including the id list, defaults to null. GetCountAsync takes the same
        /// filters.
        /// </summary>
        Task<List<ListData>> GetListAsync(
                    string filterText = null,
                    string name = null,
                    string description = null,
                    Guid? parentId = null,
                    bool? isRelease = null,
                    bool? isShared = null,
                    Guid? categoryId = null,
                    List<Guid> ids = null,
                    Guid? creator = null,
                    string sorting = null,
                    int maxResultCount = int.MaxValue,
                    int skipCount = 0,
                    CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes a bool onlyCreator next to a nullable creator id. GetPublicCountAsync takes the
        /// same filters.
        /// </summary>
        Task<List<ListData>> GetPublicListAsync(
                    string filter = null,
                    List<Guid> ids = null,
                    bool onlyCreator = false,
                    Guid? creator = null,
                    string sorting = null,
                    int maxResultCount = int.MaxValue,
                    int skipCount = 0,
                    CancellationToken cancellationToken = default);
        Task<int> GetPublicCountAsync(string filter = null,
                    List<Guid> ids = null,
                    bool onlyCreator = false,
                    Guid? creator = null,
                    CancellationToken cancellationToken = default);
        Task<long> GetCountAsync(
                    string filterText = null,
                    string name = null,
                    string description = null,
                    Guid? parentId = null,
                    bool? isRelease = null,
                    bool? isShared = null,
                    Guid? categoryId = null,
                    List<Guid> ids = null,
                    Guid? creator = null,
                    CancellationToken cancellationToken = default);
        /// <summary>
        /// businessName is required and every other filter is optional. GetCountByBusinessAsync
        /// takes the same filters without sorting or paging.
        /// </summary>
        Task<List<ListData>> GetListByBusinessAsync(
                    string businessName,
                    string entityTypeName = null,
                    string entityId = null,
                    string filter = null,
                    Guid? parentId = null,
                    bool? isRelease = null,
                    bool? isShared = null,
                    Guid? categoryId = null,
                    List<Guid> ids = null,
                    string sorting = null,
                    int maxResultCount = int.MaxValue,
                    int skipCount = 0,
                    CancellationToken cancellationToken = default);
        Task<long> GetCountByBusinessAsync(
                    string businessName,
                    string entityTypeName = null,
                    string entityId = null,
                    string filter = null,
                    Guid? parentId = null,
                    bool? isRelease = null,
                    bool? isShared = null,
                    Guid? categoryId = null,
                    List<Guid> ids = null,
                    CancellationToken cancellationToken = default);
    }
}
