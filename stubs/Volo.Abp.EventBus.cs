// Stand-in for Volo.Abp.EventBus (ABP's local and distributed event buses), which NuGet does not serve here.
// Both deliver in process to the handler services in DI, as ABP does when no broker is configured.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Reflection;

namespace Volo.Abp.EventBus
{
    public interface ILocalEventHandler<in TEvent>
    {
        Task HandleEventAsync(TEvent eventData);
    }

    public interface ILocalEventBus
    {
        Task PublishAsync(Type eventType, object eventData);
    }

    /// <summary>
    /// The handler types registered in DI, collected after all modules configured their services.
    /// </summary>
    public class EventHandlerTypeList
    {
        public EventHandlerTypeList(List<Type> handlerTypes)
        {
            HandlerTypes = handlerTypes;
        }

        public List<Type> HandlerTypes { get; }
    }

    /// <summary>
    /// Resolves, in a new scope, each handler whose handler interface takes the event's type, and awaits it.
    /// </summary>
    public abstract class InProcessEventBus
    {
        private readonly IServiceScopeFactory _serviceScopeFactory;
        private readonly EventHandlerTypeList _handlerTypes;
        private readonly Type _handlerInterface;

        protected InProcessEventBus(IServiceScopeFactory serviceScopeFactory, EventHandlerTypeList handlerTypes, Type handlerInterface)
        {
            _serviceScopeFactory = serviceScopeFactory;
            _handlerTypes = handlerTypes;
            _handlerInterface = handlerInterface;
        }

        public async Task PublishAsync(Type eventType, object eventData)
        {
            using var scope = _serviceScopeFactory.CreateScope();
            foreach (var handlerType in _handlerTypes.HandlerTypes)
            {
                foreach (var handlerInterface in ReflectionHelper.GetImplementedGenericTypes(handlerType, _handlerInterface)
                             .Where(i => i.GenericTypeArguments[0].IsAssignableFrom(eventType)))
                {
                    var handler = scope.ServiceProvider.GetRequiredService(handlerType);
                    await (Task)handlerInterface.GetMethod("HandleEventAsync")!.Invoke(handler, new[] { eventData })!;
                }
            }
        }
    }

    public class LocalEventBus : InProcessEventBus, ILocalEventBus, ISingletonDependency
    {
        public LocalEventBus(IServiceScopeFactory serviceScopeFactory, EventHandlerTypeList handlerTypes)
            : base(serviceScopeFactory, handlerTypes, typeof(ILocalEventHandler<>))
        {
        }
    }
}

namespace Volo.Abp.EventBus.Distributed
{
    public interface IDistributedEventHandler<in TEvent>
    {
        Task HandleEventAsync(TEvent eventData);
    }

    public interface IDistributedEventBus
    {
        Task PublishAsync(Type eventType, object eventData);
    }

    public class LocalDistributedEventBus : InProcessEventBus, IDistributedEventBus, ISingletonDependency
    {
        public LocalDistributedEventBus(IServiceScopeFactory serviceScopeFactory, EventHandlerTypeList handlerTypes)
            : base(serviceScopeFactory, handlerTypes, typeof(IDistributedEventHandler<>))
        {
        }
    }
}
