// Stand-in for Volo.Abp.MemoryDb (ABP's in-memory database provider), which NuGet does not serve here.
// One store for the application; the repository base filters by tenant, fills the creation audit
// properties and publishes the aggregate's events and the automatic entity events on each write.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using Volo.Abp.Auditing;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Events.Distributed;
using Volo.Abp.EventBus;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.MultiTenancy;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Users;

namespace Volo.Abp.Domain.Repositories.MemoryDb
{
    /// <summary>
    /// The application's rows, one list per entity type.
    /// </summary>
    public class MemoryDatabase : ISingletonDependency
    {
        private readonly ConcurrentDictionary<Type, object> _collections = new ConcurrentDictionary<Type, object>();

        public List<TEntity> Collection<TEntity>()
        {
            return (List<TEntity>)_collections.GetOrAdd(typeof(TEntity), _ => new List<TEntity>());
        }
    }

    public class MemoryDbRepository<TEntity, TKey> : IRepository<TEntity, TKey>
        where TEntity : class, IEntity<TKey>
    {
        public IAbpLazyServiceProvider LazyServiceProvider { get; set; }

        protected MemoryDatabase Database => LazyServiceProvider.LazyGetRequiredService<MemoryDatabase>();

        protected ICurrentTenant CurrentTenant => LazyServiceProvider.LazyGetRequiredService<ICurrentTenant>();

        /// <summary>
        /// Fills what the store keeps apart (navigation properties) on a row that is read or published.
        /// </summary>
        protected virtual void IncludeDetails(TEntity entity)
        {
        }

        /// <summary>
        /// The rows of the current tenant (tenant-less rows always), as ABP's tenant filter gives them.
        /// </summary>
        public virtual Task<IQueryable<TEntity>> GetQueryableAsync()
        {
            var tenantId = CurrentTenant.Id;
            var collection = Database.Collection<TEntity>();
            List<TEntity> rows;
            lock (collection)
            {
                // The tenant filter is fixed in code and cannot be switched off, and no
                // soft-delete filter is applied, unlike ABP, whose data filters can be turned off
                // through IDataFilter.
                rows = collection.Where(e => e is not IMultiTenant m || m.TenantId == tenantId).ToList();
            }

            rows.ForEach(IncludeDetails);
            return Task.FromResult(rows.AsQueryable());
        }

        public virtual async Task<TEntity> FindAsync(TKey id, CancellationToken cancellationToken = default)
        {
            return (await GetQueryableAsync()).FirstOrDefault(e => EqualityComparer<TKey>.Default.Equals(e.Id, id));
        }

        public virtual async Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default)
        {
            return (await GetQueryableAsync()).FirstOrDefault(predicate);
        }

        public virtual async Task<TEntity> GetAsync(TKey id, CancellationToken cancellationToken = default)
        {
            return await FindAsync(id, cancellationToken) ?? throw new EntityNotFoundException(typeof(TEntity), id);
        }

        public virtual async Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
        {
            if (entity is ICreationAuditedObject audited)
            {
                if (audited.CreationTime == default)
                {
                    ObjectHelper.TrySetProperty(audited, x => x.CreationTime, () => DateTime.Now);
                }

                if (audited.CreatorId == null)
                {
                    ObjectHelper.TrySetProperty(audited, x => x.CreatorId, () => LazyServiceProvider.LazyGetRequiredService<ICurrentUser>().Id);
                }
            }

            Write(collection => collection.Add(entity));
            // Events are published right after the write, unlike ABP, which hands them to the unit
            // of work and publishes them when it completes.
            await PublishEventsAsync(entity, typeof(EntityCreatedEto<>));
            return entity;
        }

        public virtual async Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
        {
            Write(collection =>
            {
                var index = collection.FindIndex(e => EqualityComparer<TKey>.Default.Equals(e.Id, entity.Id));
                if (index >= 0)
                {
                    collection[index] = entity;
                }
            });
            await PublishEventsAsync(entity, typeof(EntityUpdatedEto<>));
            return entity;
        }

        public virtual async Task DeleteAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default)
        {
            Write(collection => collection.RemoveAll(e => EqualityComparer<TKey>.Default.Equals(e.Id, entity.Id)));
            await PublishEventsAsync(entity, typeof(EntityDeletedEto<>));
        }

        private void Write(Action<List<TEntity>> write)
        {
            var collection = Database.Collection<TEntity>();
            lock (collection)
            {
                write(collection);
            }
        }

        /// <summary>
        /// The aggregate's local and distributed events (cleared first), then the automatic ETO event
        /// of an entity type that AbpDistributedEntityEventOptions selects.
        /// </summary>
        protected virtual async Task PublishEventsAsync(TEntity entity, Type etoEventType)
        {
            var localEventBus = LazyServiceProvider.LazyGetRequiredService<ILocalEventBus>();
            var distributedEventBus = LazyServiceProvider.LazyGetRequiredService<IDistributedEventBus>();
            if (entity is IGeneratesDomainEvents generator)
            {
                var localEvents = generator.GetLocalEvents();
                var distributedEvents = generator.GetDistributedEvents();
                generator.ClearLocalEvents();
                generator.ClearDistributedEvents();
                foreach (var eventData in localEvents)
                {
                    await localEventBus.PublishAsync(eventData.GetType(), eventData);
                }

                foreach (var eventData in distributedEvents)
                {
                    await distributedEventBus.PublishAsync(eventData.GetType(), eventData);
                }
            }

            var options = LazyServiceProvider.LazyGetRequiredService<IOptions<AbpDistributedEntityEventOptions>>().Value;
            var entityType = entity.GetType();
            if (!options.AutoEventSelectors.Any(t => t.IsAssignableFrom(entityType))
                || !options.EtoMappings.TryGetValue(entityType, out var etoType))
            {
                return;
            }

            IncludeDetails(entity);
            var eto = (EntityEto)LazyServiceProvider.LazyGetRequiredService<IObjectMapper>().Map(entityType, etoType, entity);
            eto.EntityType = entityType.FullName;
            eto.KeysAsString = string.Join(",", entity.GetKeys());
            var eventType = etoEventType.MakeGenericType(etoType);
            await distributedEventBus.PublishAsync(eventType, Activator.CreateInstance(eventType, eto));
        }
    }
}
