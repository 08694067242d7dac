/*
 * Operates on template lists and their rows: finding them by entity, name or id, loading a list
 * with details, removing lists or rows, and managing attachments on a row. CompanyListDataManager
 * calls GetAttachmentsAsync on it to copy a template row's attachments.
 */
using Volo.Abp.Domain.Services;
using Volo.Abp.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalrinix.AttachmentManagement.Attachments;

namespace Jalrinix.WorkList.ListDefine
{
    public interface IListDataManager : IDomainService, ITransientDependency
    {
        /// <summary>
        /// Finds a list by the entity type name and id it is linked to.
        /// </summary>
        Task<ListData> FindAsync(string entityTypeName, string entityId);

        Task<List<ListDataItem>> FindItemsAsync(Guid listDataId);

        Task<ListData> FindByNameAsync(string entityTypeName, string entityId, string name);

        Task<ListDataItem> FindItemByNameAsync(Guid listDataId, string name);

        Task<Attachment> LinkAttachmentToItemAsync(ListDataItem item, Attachment attachment);

        Task<List<Attachment>> GetAttachmentsAsync(ListDataItem item);

        Task RemoveAttachmentAsync(ListDataItem item, params string[] fileTokens);

        Task RemoveListAsync(Guid listDataId);

        Task RemoveListItemAsync(Guid listDataItemId);

        /// <summary>
        /// Returns the template list with its rows as one wrapper.
        /// </summary>
        Task<ListDataWithDetails> FindWithDetailsAsync(Guid listDataId);
    }
}
