/*
 * Turns template lists into company-owned copies and manages attachments for company lists and
 * their rows. CopyFromListDataAsync reads a template with its items, saves a new list, then saves
 * a copy of each item together with newly created attachment records. Every attachment operation
 * uses the same key: the entity's full type name and its GetEntityId string. Get, Link and Remove
 * therefore have to agree on that pair for links to be found again. FindWithDetailsAsync loads a
 * list, its attachments and its rows, and fills each row's unpersisted attachment list and
 * copy-source name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.AttachmentManagement.Attachments;
using Volo.Abp.Domain.Services;
using Volo.Abp.DependencyInjection;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Uow;

namespace Jalrinix.WorkList.CompanyListDatas
{
    /// <summary>
    /// Registered as a transient dependency, so each resolution gets a new instance.
    /// </summary>
    public interface ICompanyListDataManager : IDomainService, ITransientDependency
    {
        Task<CompanyListDataWithDetails> FindWithDetailsAsync(Guid listDataId);
        Task CopyFromListDataAsync(Guid listDataId);
        Task<CompanyListData> FindByNameAsync(string name, string businessName, string entityTypeName, string entityId);
        Task<CompanyListDataItem> FindItemByNameAsync(Guid companyListDataId, string name, string entityTypeName, string entityId);
        Task<List<Attachment>> GetAttachmentsAsync(CompanyListDataItem item);
        Task<Attachment> LinkAttachmentToItemAsync(CompanyListDataItem item, Attachment attachment);
        Task RemoveAttachmentAsync(CompanyListDataItem item, params string[] fileTokens);

        Task<List<Attachment>> GetAttachmentsAsync(CompanyListData listData);
        Task<Attachment> LinkAttachmentToSopAsync(CompanyListData listData, Attachment attachment);
        Task RemoveAttachmentAsync(CompanyListData listData, params string[] fileTokens);
    }

    public class CompanyListDataManager : DomainService, ICompanyListDataManager, ITransientDependency
    {
        private readonly ICompanyListDataRepository _companyListDataRepository;
        private readonly ICompanyListDataItemRepository _companyListDataItemRepository;
        private readonly IAttachmentManager _attachmentManager;
        /// <summary>
        /// Used here only to read a template item's attachments during copying.
        /// </summary>
        private readonly IListDataManager _listDataManager;
        /// <summary>
        /// The source of the template list that CopyFromListDataAsync copies.
        /// </summary>
        private readonly IListDataRepository _listDataRepository;
        private readonly IListDataItemRepository _listDataItemRepository;

        public CompanyListDataManager(ICompanyListDataRepository companyListDatas,
            ICompanyListDataItemRepository companyListDataItems,
            IListDataRepository listDatas,
            IListDataItemRepository listDataItems,
            IAttachmentManager attachmentManager,
            IListDataManager listDataManager)
        {
            _companyListDataRepository = companyListDatas;
            _companyListDataItemRepository = companyListDataItems;
            _listDataRepository = listDatas;
            _listDataItemRepository = listDataItems;
            _attachmentManager = attachmentManager;
            this._listDataManager = listDataManager;
        }

        /// <summary>
        /// All writes run inside one unit of work. If the template is missing or has no List, the
        /// method returns without creating anything. Only item attachments are re-created; no
        /// attachment is linked to the new list itself.
        /// </summary>
        [UnitOfWork]
        public async Task CopyFromListDataAsync(Guid listDataId)
        {
            var listData = await _listDataRepository.GetWithDetailsAsync(listDataId);
            if (listData == null || listData.List == null)
            {
                return;
            }

            var companyListData = CompanyListData.FromListData(GuidGenerator.Create(), listData.List);
            // Passes true to save straight away, so the list row is stored before any of its
            // items.
            await _companyListDataRepository.InsertAsync(companyListData, true);

            foreach (var item in listData.Items)
            {
                // The new row has fresh ids at this point, so GetEntityId can build the attachment
                // key before the row itself is inserted.
                var companyListDataItem = CompanyListDataItem.FromListDataItem(GuidGenerator.Create(), companyListData.Id, item);

                var attachments = await _listDataManager.GetAttachmentsAsync(item);
                foreach (var attachment in attachments)
                {
                    // Creates a new attachment record with the same token, name, type and size as
                    // the template's attachment, and 0 as the last argument. The template's own
                    // record is not linked to the new row.
                    var newAttachment = await _attachmentManager.CreateAsync(attachment.FileToken, attachment.FileName, attachment.FileType, attachment.FileSize, 0);
                    await LinkAttachmentToItemAsync(companyListDataItem, newAttachment);
                }
                await _companyListDataItemRepository.InsertAsync(companyListDataItem, true);
            }
        }

        /// <summary>
        /// Passes all four filters straight to the repository.
        /// </summary>
        public async Task<CompanyListData> FindByNameAsync(string name, string businessName, string entityTypeName, string entityId)
        {
            return await _companyListDataRepository.FindByNameAsync(name, businessName, entityTypeName, entityId);
        }

        /// <summary>
        /// A row matches only when all four values are equal. Returns null when no row matches.
        /// </summary>
        public async Task<CompanyListDataItem> FindItemByNameAsync(Guid companyListDataId, string name, string entityTypeName, string entityId)
        {
            return await _companyListDataItemRepository.FindAsync(i => i.CompanyListDataId == companyListDataId
                        && i.Name == name
                        && i.EntityTypeName == entityTypeName
                        && i.EntityId == entityId);
        }

        /// <summary>
        /// Returns null when the list id is not found. Otherwise each row costs its own attachment
        /// query, plus one list lookup if it has a copy source. Example: 3 rows, 2 of them copied,
        /// gives one list lookup, one list-attachment query, one row query, 2 source lookups and 3
        /// row-attachment queries, 8 calls in all.
        /// </summary>
        public async Task<CompanyListDataWithDetails> FindWithDetailsAsync(Guid listDataId)
        {
            var listData = await _companyListDataRepository.FindAsync(listDataId);
            if (listData == null)
            {
                return null;
            }
            listData.Attachments = await GetAttachmentsAsync(listData);

            var items = await _companyListDataItemRepository.GetListAllAsync(listDataId);
            foreach (var item in items)
            {
                if (item.CopyFromDataId != null)
                {
                    var copyFromData = await _companyListDataRepository.FindAsync(item.CopyFromDataId.Value);
                    // Stays null if the copy-source list has been deleted.
                    item.CopyFromDataName = copyFromData?.Name;
                }

                item.Attachments = await GetAttachmentsAsync(item);
            }

            return new CompanyListDataWithDetails
            {
                List = listData,
                Items = items
            };
        }

        /// <summary>
        /// Each link record found under the row's key is mapped to its File, so the result holds
        /// the attachments themselves, not the link records.
        /// </summary>
        public async Task<List<Attachment>> GetAttachmentsAsync(CompanyListDataItem item)
        {
            var list = await _attachmentManager.GetListByEntityAsync(typeof(CompanyListDataItem).FullName, item.GetEntityId());
            return list.Select(x => x.File).ToList();
        }

        /// <summary>
        /// If the given attachment's Id is not stored yet, the record is created first and the
        /// created one is linked. Otherwise the stored record is linked and returned, and the other
        /// field values of the passed object are not used.
        /// </summary>
        public async Task<Attachment> LinkAttachmentToItemAsync(CompanyListDataItem item, Attachment attachment)
        {
            var attachmentEntity = await _attachmentManager.FindAsync(attachment.Id);
            if (attachmentEntity == null)
            {
                attachment = await _attachmentManager.CreateAsync(attachment);
                await _attachmentManager.LinkEntityAsync(attachment.Id, typeof(CompanyListDataItem).FullName, item.GetEntityId());
                return attachment;
            }
            else
            {
                await _attachmentManager.LinkEntityAsync(attachmentEntity.Id, typeof(CompanyListDataItem).FullName, item.GetEntityId());
                return attachmentEntity;
            }
        }

        /// <summary>
        /// Removes the item's link to each attachment found by token, and deletes the attachment
        /// once nothing else links it; tokens the item does not hold are skipped.
        /// </summary>
        public async Task RemoveAttachmentAsync(CompanyListDataItem item, params string[] fileTokens)
        {
            foreach (var token in fileTokens)
            {
                // Re-reads the row's attachments for every token. If the same token is passed
                // twice, the link is already gone the second time, so that occurrence is skipped.
                var att = (await GetAttachmentsAsync(item)).FirstOrDefault(x => x.FileToken == token);
                if (att != null)
                {
                    await _attachmentManager.UnlinkEntityAsync(att.Id, typeof(CompanyListDataItem).FullName, item.GetEntityId());
                    // An empty result means no entity of any type still links the attachment, so
                    // the record itself is deleted. Attachments still linked elsewhere are kept.
                    if ((await _attachmentManager.GetListByAttachmentAsync(att.Id)).Count == 0)
                    {
                        await _attachmentManager.DeleteAsync(att.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Works like the row overload, but the key is CompanyListData's full type name and the
        /// list's own GetEntityId.
        /// </summary>
        public async Task<List<Attachment>> GetAttachmentsAsync(CompanyListData listData)
        {
            var list = await this._attachmentManager.GetListByEntityAsync(typeof(CompanyListData).FullName, listData.GetEntityId());
            return list.Select(x => x.File).ToList();
        }

        /// <summary>
        /// Mirrors LinkAttachmentToItemAsync, except the link key is the list's type and its
        /// GetEntityId.
        /// </summary>
        public async Task<Attachment> LinkAttachmentToSopAsync(CompanyListData listData, Attachment attachment)
        {
            var attachmentEntity = await this._attachmentManager.FindAsync(attachment.Id);
            if (attachmentEntity == null)
            {
                attachment = await this._attachmentManager.CreateAsync(attachment);
                await this._attachmentManager.LinkEntityAsync(attachment.Id, typeof(CompanyListData).FullName, listData.GetEntityId());
                return attachment;
            }
            else
            {
                await this._attachmentManager.LinkEntityAsync(attachmentEntity.Id, typeof(CompanyListData).FullName, listData.GetEntityId());
                return attachmentEntity;
            }
        }

        /// <summary>
        /// Same as the item overload: only the list's own links are removed by token.
        /// </summary>
        public async Task RemoveAttachmentAsync(CompanyListData listData, params string[] fileTokens)
        {
            foreach (var token in fileTokens)
            {
                // Re-queried for each token, as in the row overload, so a repeated token is
                // skipped after its first removal.
                var att = (await GetAttachmentsAsync(listData)).FirstOrDefault(x => x.FileToken == token);
                if (att != null)
                {
                    await this._attachmentManager.UnlinkEntityAsync(att.Id, typeof(CompanyListData).FullName, listData.GetEntityId());
                    if ((await this._attachmentManager.GetListByAttachmentAsync(att.Id)).Count == 0)
                    {
                        await this._attachmentManager.DeleteAsync(att.Id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returned by the manager and the repositories to hand over a list together with its rows.
    /// </summary>
    public class CompanyListDataWithDetails
    {
        /// <summary>
        /// Leaves both List and Items null.
        /// </summary>
        public CompanyListDataWithDetails()
        {

        }

        public CompanyListDataWithDetails(CompanyListData list, IEnumerable<CompanyListDataItem> items)
        {
            List = list;
            Items = items;
        }

        public CompanyListData List { get; set; }
        public IEnumerable<CompanyListDataItem> Items { get; set; }
    }

    public static class CompanyListDataWithDetailsExtensions
    {
        /// <summary>
        /// Checks only the wrapper and its List. A result with a List but null or empty Items
        /// counts as not null.
        /// </summary>
        public static bool IsNull(this CompanyListDataWithDetails data)
        {
            return data == null || data.List == null;
        }
    }
}
