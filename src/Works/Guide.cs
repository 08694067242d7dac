/*
 * Models a guide as an entity with a description and a set of file attachments, stored as child
 * rows keyed by guide and file. Attachments are changed through methods that keep at most one row
 * per file and return the guide for chaining.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;


namespace Jalrinix.WorkList.Works
{
    public class Guide : Entity<Guid>
    {
        public virtual string Description { get; set; }

        public Guide(Guid id, string description = null) : base(id)
        {
            Description = description;
            Attachments = new Collection<GuideAttachment>();
        }

        /// <summary>
        /// This is the parameterless constructor for the ORM. It still creates the collection, so
        /// the add and remove methods work on a fresh instance.
        /// </summary>
        private Guide() {
            Attachments = new Collection<GuideAttachment>();
        }
        public virtual ICollection<GuideAttachment> Attachments { get; private set; }

        public virtual Guide AddAttachment(Guid fileId)
        {

            if (!Attachments.Any(x => x.FileId == fileId))
            {
                // This passes this.Id, so the guide's id must already be set, as the public
                // constructor does.
                Attachments.Add(new GuideAttachment(fileId, this.Id));
            }
            return this;
        }
        public virtual Guide RemoveAttachment(Guid fileId)
        {

            Attachments.RemoveAll(x => x.FileId == fileId);
            return this;
        }
    }

    public class GuideAttachment : Entity
    {
        public virtual Guid GuideId { get; set; }
        public virtual Guid FileId { get; set; }

        private GuideAttachment() { }

        public GuideAttachment(Guid fileId, Guid guideId)
        {
            FileId = fileId;
            GuideId = guideId;
        }

        public override object[] GetKeys()
        {
            return new object[] { GuideId, FileId };
        }
    }
}
