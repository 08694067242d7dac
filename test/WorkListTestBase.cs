using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Autofac;
using Volo.Abp.Modularity;
using Xunit;

namespace Jalrinix.WorkList;

[DependsOn(typeof(WorkListMemoryDbModule), typeof(AbpAutofacModule))]
public class WorkListTestModule : AbpModule
{
}

/// <summary>
/// Starts a new application with the module and the in-memory store for each test.
/// </summary>
public abstract class WorkListTestBase : IAsyncLifetime
{
    private IAbpApplicationWithInternalServiceProvider _application;

    protected T GetRequiredService<T>() => _application.ServiceProvider.GetRequiredService<T>();

    public async Task InitializeAsync()
    {
        _application = await AbpApplicationFactory.CreateAsync<WorkListTestModule>(options => options.UseAutofac());
        await _application.InitializeAsync();
    }

    public async Task DisposeAsync()
    {
        await _application.ShutdownAsync();
        _application.Dispose();
    }
}
