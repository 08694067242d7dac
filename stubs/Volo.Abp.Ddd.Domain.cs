// Stand-in for Volo.Abp.Ddd.Domain (ABP's DDD domain layer), which NuGet does not serve here:
// entities, aggregate roots with their events, repositories, domain services and the
// distributed entity event options, with the members this module calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Caching;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.EventBus;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.Guids;
using Volo.Abp.Linq;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Reflection;

namespace Volo.Abp.Domain
{
    /// <summary>
    /// Registers the run-time services of the stand-ins: the cache and the event handlers found in DI.
    /// </summary>
    public class AbpDddDomainModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddMemoryCache();
            context.Services.AddSingleton(typeof(IDistributedCache<>), typeof(DistributedCache<>));
        }

        public override void PostConfigureServices(ServiceConfigurationContext context)
        {
            // Every module has registered its services by now; the buses deliver to these types.
            var handlerTypes = context.Services
                .Select(s => s.ImplementationType)
                .Where(t => t != null && (ReflectionHelper.IsAssignableToGenericType(t, typeof(ILocalEventHandler<>))
                                          || ReflectionHelper.IsAssignableToGenericType(t, typeof(IDistributedEventHandler<>))))
                .Distinct()
                .ToList();
            context.Services.AddSingleton(new EventHandlerTypeList(handlerTypes));
        }
    }
}

namespace Volo.Abp.Domain.Entities
{
    public interface IEntity
    {
        object[] GetKeys();
    }

    public interface IEntity<TKey> : IEntity
    {
        TKey Id { get; }
    }

    [Serializable]
    public abstract class Entity : IEntity
    {
        public abstract object[] GetKeys();
    }

    [Serializable]
    public abstract class Entity<TKey> : Entity, IEntity<TKey>
    {
        public virtual TKey Id { get; protected set; }

        protected Entity()
        {
        }

        protected Entity(TKey id)
        {
            Id = id;
        }

        public override object[] GetKeys()
        {
            return new object[] { Id };
        }
    }

    /// <summary>
    /// The events an aggregate collected; the repository publishes and clears them when it saves.
    /// </summary>
    public interface IGeneratesDomainEvents
    {
        List<object> GetLocalEvents();

        List<object> GetDistributedEvents();

        void ClearLocalEvents();

        void ClearDistributedEvents();
    }

    [Serializable]
    public abstract class AggregateRoot<TKey> : Entity<TKey>, IHasExtraProperties, IGeneratesDomainEvents
    {
        private readonly List<object> _localEvents = new List<object>();
        private readonly List<object> _distributedEvents = new List<object>();

        public virtual ExtraPropertyDictionary ExtraProperties { get; protected set; } = new ExtraPropertyDictionary();

        protected AggregateRoot()
        {
        }

        protected AggregateRoot(TKey id) : base(id)
        {
        }

        protected virtual void AddLocalEvent(object eventData) => _localEvents.Add(eventData);

        protected virtual void AddDistributedEvent(object eventData) => _distributedEvents.Add(eventData);

        public virtual List<object> GetLocalEvents() => _localEvents.ToList();

        public virtual List<object> GetDistributedEvents() => _distributedEvents.ToList();

        public virtual void ClearLocalEvents() => _localEvents.Clear();

        public virtual void ClearDistributedEvents() => _distributedEvents.Clear();
    }

    /// <summary>
    /// Thrown by IRepository.GetAsync for an id that is not stored.
    /// </summary>
    public class EntityNotFoundException : AbpException
    {
        /// <summary>
        /// Unlike ABP, whose EntityNotFoundException also keeps the entity type and id as
        /// properties, this stub puts them only into the message text.
        /// </summary>
        public EntityNotFoundException(Type entityType, object id)
            : base($"There is no such an entity. Entity type: {entityType.FullName}, id: {id}")
        {
        }
    }
}

namespace Volo.Abp.Auditing
{
    public interface ICreationAuditedObject
    {
        DateTime CreationTime { get; }

        Guid? CreatorId { get; }
    }
}

namespace Volo.Abp.Domain.Entities.Auditing
{
    /// <summary>
    /// Unlike ABP, whose AuditedAggregateRoot also carries LastModificationTime and LastModifierId,
    /// this stub keeps only the creation time and creator id.
    /// </summary>
    [Serializable]
    public abstract class AuditedAggregateRoot<TKey> : AggregateRoot<TKey>, Volo.Abp.Auditing.ICreationAuditedObject
    {
        public virtual DateTime CreationTime { get; protected set; }

        public virtual Guid? CreatorId { get; protected set; }

        protected AuditedAggregateRoot()
        {
        }

        protected AuditedAggregateRoot(TKey id) : base(id)
        {
        }
    }

    /// <summary>
    /// Unlike ABP, where FullAuditedAggregateRoot adds IsDeleted, DeleterId and DeletionTime for
    /// soft delete, this stub adds no members to its base.
    /// </summary>
    [Serializable]
    public abstract class FullAuditedAggregateRoot<TKey> : AuditedAggregateRoot<TKey>
    {
        protected FullAuditedAggregateRoot()
        {
        }

        protected FullAuditedAggregateRoot(TKey id) : base(id)
        {
        }
    }
}

namespace Volo.Abp.Domain.Entities.Events.Distributed
{
    [Serializable]
    public class EntityEto
    {
        public string EntityType { get; set; }

        public string KeysAsString { get; set; }

        public Dictionary<string, string> Properties { get; set; }
    }

    public class EntityCreatedEto<TEntityEto>
    {
        public EntityCreatedEto(TEntityEto entity) => Entity = entity;

        public TEntityEto Entity { get; set; }
    }

    public class EntityUpdatedEto<TEntityEto>
    {
        public EntityUpdatedEto(TEntityEto entity) => Entity = entity;

        public TEntityEto Entity { get; set; }
    }

    public class EntityDeletedEto<TEntityEto>
    {
        public EntityDeletedEto(TEntityEto entity) => Entity = entity;

        public TEntityEto Entity { get; set; }
    }

    public class AbpDistributedEntityEventOptions
    {
        /// <summary>
        /// Entity types whose created, updated and deleted events are published automatically.
        /// </summary>
        public EntitySelectorList AutoEventSelectors { get; } = new EntitySelectorList();

        /// <summary>
        /// Entity type to the ETO type that carries it.
        /// </summary>
        public EtoMappingDictionary EtoMappings { get; } = new EtoMappingDictionary();
    }

    public class EntitySelectorList : List<Type>
    {
        public void Add<TEntity>() where TEntity : IEntity => Add(typeof(TEntity));
    }

    public class EtoMappingDictionary : Dictionary<Type, Type>
    {
        public void Add<TEntity, TEntityEto>() => this[typeof(TEntity)] = typeof(TEntityEto);
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : class, IEntity<TKey>
    {
        /// <summary>
        /// Unlike ABP, whose FindAsync and GetAsync by id also take an includeDetails flag, this
        /// stub's lookups by id have no such parameter.
        /// </summary>
        Task<TEntity> FindAsync(TKey id, CancellationToken cancellationToken = default);

        /// <summary>
        /// The first entity that matches, or null.
        /// </summary>
        Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default);

        /// <summary>
        /// Throws EntityNotFoundException for an unknown id.
        /// </summary>
        Task<TEntity> GetAsync(TKey id, CancellationToken cancellationToken = default);

        Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

        Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

        Task DeleteAsync(TEntity entity, bool autoSave = false, CancellationToken cancellationToken = default);

        Task<IQueryable<TEntity>> GetQueryableAsync();
    }
}

namespace Volo.Abp.Domain.Services
{
    public interface IDomainService : ITransientDependency
    {
    }

    /// <summary>
    /// Its services come in by property injection, as the Autofac integration does it.
    /// </summary>
    public abstract class DomainService : IDomainService
    {
        public IGuidGenerator GuidGenerator { get; set; }

        public ICurrentTenant CurrentTenant { get; set; }

        public IAsyncQueryableExecuter AsyncExecuter { get; set; }
    }
}
