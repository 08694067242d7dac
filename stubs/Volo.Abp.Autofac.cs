// Stand-in for Volo.Abp.Autofac (ABP's Autofac integration), which NuGet does not serve here.
// It hands on to Autofac.Extensions.DependencyInjection and injects the public settable properties
// of this product's services (assemblies named Jalrinix.*), as ABP applications run.
using Autofac;
using Autofac.Core;
using Autofac.Core.Activators.Reflection;
using Autofac.Core.Resolving.Pipeline;
using Autofac.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.Autofac
{
    public class AbpAutofacModule : AbpModule
    {
    }
}

namespace Volo.Abp
{
    public static class AbpAutofacAbpApplicationCreationOptionsExtensions
    {
        /// <summary>
        /// AbpApplicationFactory builds the container from the registered service provider factory.
        /// </summary>
        public static void UseAutofac(this AbpApplicationCreationOptions options)
        {
            options.Services.AddSingleton<IServiceProviderFactory<ContainerBuilder>>(
                new AutofacServiceProviderFactory(builder => builder.ComponentRegistryBuilder.Registered += OnRegistered));
        }

        private static void OnRegistered(object sender, ComponentRegisteredEventArgs args)
        {
            if (args.ComponentRegistration.Activator is not ReflectionActivator activator
                || activator.LimitType.Assembly.GetName().Name?.StartsWith("Jalrinix") != true)
            {
                return;
            }

            args.ComponentRegistration.PipelineBuilding += (_, pipeline) =>
                pipeline.Use(PipelinePhase.Activation, MiddlewareInsertionMode.EndOfPhase, (context, next) =>
                {
                    next(context);
                    if (context.NewInstanceActivated)
                    {
                        context.InjectProperties(context.Instance!, new DefaultPropertySelector(true));
                    }
                });
        }
    }
}
