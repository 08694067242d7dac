// Stand-in for the maker's module Jalrinix.AttachmentManagement, which NuGet does not serve here:
// attachments and their links to entities, kept in memory for the application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Guids;

namespace Jalrinix.AttachmentManagement.Attachments
{
    public class Attachment : Entity<Guid>
    {
        public Attachment(Guid id, string fileToken, string fileName, string fileType, long fileSize) : base(id)
        {
            FileToken = fileToken;
            FileName = fileName;
            FileType = fileType;
            FileSize = fileSize;
        }

        public virtual string FileToken { get; private set; }

        public virtual string FileName { get; private set; }

        public virtual string FileType { get; private set; }

        public virtual long FileSize { get; private set; }
    }

    /// <summary>
    /// One attachment linked to one entity, given by its type name and entity id string.
    /// </summary>
    public class AttachmentEntityLink
    {
        public AttachmentEntityLink(Attachment file, string entityTypeName, string entityId)
        {
            File = file;
            EntityTypeName = entityTypeName;
            EntityId = entityId;
        }

        public Attachment File { get; }

        public string EntityTypeName { get; }

        public string EntityId { get; }
    }

    public interface IAttachmentManager
    {
        Task<Attachment> CreateAsync(Attachment attachment);

        /// <summary>
        /// A new attachment record for a stored file; sort is taken as the caller passes it and not kept.
        /// </summary>
        Task<Attachment> CreateAsync(string fileToken, string fileName, string fileType, long fileSize, int sort);

        Task<Attachment> FindAsync(Guid id);

        /// <summary>
        /// Deletes the attachment together with all its links.
        /// </summary>
        Task DeleteAsync(Guid id);

        Task LinkEntityAsync(Guid attachmentId, string entityTypeName, string entityId);

        /// <summary>
        /// Removes one link; the attachment and its other links stay.
        /// </summary>
        Task UnlinkEntityAsync(Guid attachmentId, string entityTypeName, string entityId);

        Task<List<AttachmentEntityLink>> GetListByEntityAsync(string entityTypeName, string entityId);

        Task<List<AttachmentEntityLink>> GetListByAttachmentAsync(Guid attachmentId);
    }

    public class AttachmentManager : IAttachmentManager, ISingletonDependency
    {
        private readonly List<Attachment> _attachments = new List<Attachment>();
        private readonly List<AttachmentEntityLink> _links = new List<AttachmentEntityLink>();
        private readonly IGuidGenerator _guidGenerator;

        public AttachmentManager(IGuidGenerator guidGenerator)
        {
            _guidGenerator = guidGenerator;
        }

        public Task<Attachment> CreateAsync(Attachment attachment)
        {
            lock (_attachments)
            {
                _attachments.Add(attachment);
            }

            return Task.FromResult(attachment);
        }

        public Task<Attachment> CreateAsync(string fileToken, string fileName, string fileType, long fileSize, int sort)
        {
            return CreateAsync(new Attachment(_guidGenerator.Create(), fileToken, fileName, fileType, fileSize));
        }

        public Task<Attachment> FindAsync(Guid id)
        {
            lock (_attachments)
            {
                return Task.FromResult(_attachments.FirstOrDefault(a => a.Id == id));
            }
        }

        public Task DeleteAsync(Guid id)
        {
            lock (_attachments)
            {
                _attachments.RemoveAll(a => a.Id == id);
                _links.RemoveAll(l => l.File.Id == id);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Linking an unknown attachment, or one already linked to the entity, changes nothing.
        /// </summary>
        public Task LinkEntityAsync(Guid attachmentId, string entityTypeName, string entityId)
        {
            lock (_attachments)
            {
                var file = _attachments.FirstOrDefault(a => a.Id == attachmentId);
                if (file != null && !_links.Any(l => l.File == file && l.EntityTypeName == entityTypeName && l.EntityId == entityId))
                {
                    _links.Add(new AttachmentEntityLink(file, entityTypeName, entityId));
                }
            }

            return Task.CompletedTask;
        }

        public Task UnlinkEntityAsync(Guid attachmentId, string entityTypeName, string entityId)
        {
            lock (_attachments)
            {
                _links.RemoveAll(l => l.File.Id == attachmentId && l.EntityTypeName == entityTypeName && l.EntityId == entityId);
            }

            return Task.CompletedTask;
        }

        public Task<List<AttachmentEntityLink>> GetListByAttachmentAsync(Guid attachmentId)
        {
            lock (_attachments)
            {
                return Task.FromResult(_links.Where(l => l.File.Id == attachmentId).ToList());
            }
        }

        public Task<List<AttachmentEntityLink>> GetListByEntityAsync(string entityTypeName, string entityId)
        {
            lock (_attachments)
            {
                return Task.FromResult(_links.Where(l => l.EntityTypeName == entityTypeName && l.EntityId == entityId).ToList());
            }
        }
    }
}
