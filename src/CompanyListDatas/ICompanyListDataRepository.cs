/*
 * Provides queries for company lists, most of them returning CompanyListDataWithDetails wrappers.
 * The list and unbound queries take maxResultCount and skipCount for paging. Because the defaults
 * are int.MaxValue and 0, a call that passes neither returns every match. Each count method takes
 * the same filters as its list query but no sorting or paging, so the two can be paired for paged
 * results. The manager uses FindByNameAsync, passing all four filters explicitly.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.WorkList.CompanyListDatas
{
    public interface ICompanyListDataRepository : IRepository<CompanyListData, Guid>
    {
        /// <summary>
        /// Loads one list together with its rows.
        /// </summary>
        Task<CompanyListDataWithDetails> GetWithDetailsAsync(Guid id);

        Task<List<CompanyListDataWithDetails>> GetListWithDetailsAsync(string entityTypeName, string entityId, string filter = null, string businessName = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Filters and paging are optional. GetUnboundSopsCountAsync below takes the same
        /// entityTypeName and filter values for the total.
        /// </summary>
        Task<List<CompanyListDataWithDetails>> GetUnboundSopsAsync(string entityTypeName = null, string filter = null, string sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0, CancellationToken cancellationToken = default);
        Task<int> GetUnboundSopsCountAsync(string entityTypeName = null, string filter = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns the plain lists without rows. GetCountAsync takes the same four filters.
        /// </summary>
        Task<List<CompanyListData>> GetListAsync(
                   string entityTypeName = null,
                   string entityId = null,
                   string filter = null,
                   string businessName = null,
                   string sorting = null,
                   int maxResultCount = int.MaxValue,
                   int skipCount = 0,
                   CancellationToken cancellationToken = default);

        Task<int> GetCountAsync(
                    string entityTypeName = null,
                    string entityId = null,
                    string filter = null,
                    string businessName = null,
                    CancellationToken cancellationToken = default);

        /// <summary>
        /// Only name is required; the business name and entity filters default to null.
        /// </summary>
        Task<CompanyListData> FindByNameAsync(string name, string businessName = null, string entityTypeName = null, string entityId = null, CancellationToken cancellationToken = default);
    }
}
