// Stand-in for Volo.Abp.AutoMapper and Volo.Abp.ObjectMapping (ABP's object mapping), which NuGet does
// not serve here. It hands on to AutoMapper 14.0.0: the profiles of the added modules' assemblies
// make one configuration, checked at start where AddMaps asked for validation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        object Map(Type sourceType, Type destinationType, object source);
    }
}

namespace Volo.Abp.AutoMapper
{
    public class AbpAutoMapperModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddSingleton<AutoMapperObjectMapper>();
        }

        public override void OnApplicationInitialization(ApplicationInitializationContext context)
        {
            // Builds the configuration now, so a profile that fails its check stops the start.
            context.ServiceProvider.GetRequiredService<AutoMapperObjectMapper>();
        }
    }

    public class AbpAutoMapperOptions
    {
        public List<Assembly> Assemblies { get; } = new List<Assembly>();

        public List<Assembly> ValidatedAssemblies { get; } = new List<Assembly>();

        /// <summary>
        /// Loads the profiles of the module's assembly; with validate, each must pass AutoMapper's configuration check.
        /// </summary>
        public void AddMaps<TModule>(bool validate = false)
        {
            Assemblies.AddIfNotContains(typeof(TModule).Assembly);
            if (validate)
            {
                ValidatedAssemblies.AddIfNotContains(typeof(TModule).Assembly);
            }
        }
    }

    public class AutoMapperObjectMapper : IObjectMapper
    {
        private readonly IMapper _mapper;

        public AutoMapperObjectMapper(IOptions<AbpAutoMapperOptions> options)
        {
            var configuration = new MapperConfiguration(cfg => cfg.AddMaps(options.Value.Assemblies));
            foreach (var profileType in options.Value.ValidatedAssemblies.SelectMany(a => a.GetTypes())
                         .Where(t => typeof(Profile).IsAssignableFrom(t) && !t.IsAbstract))
            {
                ((global::AutoMapper.Internal.IGlobalConfiguration)configuration).AssertConfigurationIsValid(profileType.FullName);
            }

            _mapper = configuration.CreateMapper();
        }

        public object Map(Type sourceType, Type destinationType, object source)
        {
            return _mapper.Map(source, sourceType, destinationType);
        }
    }

    public static class AbpAutoMapperServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the object mapper over the AutoMapper configuration.
        /// </summary>
        public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        {
            return services.AddSingleton<IObjectMapper>(sp => sp.GetRequiredService<AutoMapperObjectMapper>());
        }
    }

    public static class AutoMapperExpressionExtensions
    {
        public static IMappingExpression<TSource, TDestination> Ignore<TSource, TDestination, TMember>(
            this IMappingExpression<TSource, TDestination> mappingExpression,
            Expression<Func<TDestination, TMember>> destinationMember)
        {
            return mappingExpression.ForMember(destinationMember, options => options.Ignore());
        }
    }
}
