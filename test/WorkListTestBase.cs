/*
 * Defines a test module that depends on the in-memory database module and Autofac, and a base
 * class that xUnit drives through IAsyncLifetime. InitializeAsync creates and starts the
 * application before each test, tests resolve services from its provider, and DisposeAsync shuts
 * it down afterwards, so stored data and singletons do not carry over between tests.
 */
using System;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListDefine;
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

    /// <summary>
    /// This works only between InitializeAsync and DisposeAsync, while _application is set and
    /// running.
    /// </summary>
    protected T GetRequiredService<T>() => _application.ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// Stores a template bound to entity Device/d1 with the items 外观 (sort 1) and 油位 (sort 2).
    /// </summary>
    protected async Task<(ListData Template, ListDataItem First, ListDataItem Second)> CreateTemplateAsync(string name = "设备点检")
    {
        var template = await GetRequiredService<IListDataRepository>().InsertAsync(
            new ListData(Guid.NewGuid(), name, "开机前检查", businessName: "Device", entityTypeName: "Device", entityId: "d1"));
        var items = GetRequiredService<IListDataItemRepository>();
        // These sort values fix the order that every test expects: 外观 first, then 油位.
        var first = await items.InsertAsync(new ListDataItem(Guid.NewGuid(), template.Id, "外观", sort: 1));
        var second = await items.InsertAsync(new ListDataItem(Guid.NewGuid(), template.Id, "油位", sort: 2));
        return (template, first, second);
    }

    public async Task InitializeAsync()
    {
        _application = await AbpApplicationFactory.CreateAsync<WorkListTestModule>(options => options.UseAutofac());
        await _application.InitializeAsync();
    }

    public async Task DisposeAsync()
    {
        // The application is shut down before it is disposed, so its modules stop while the
        // service provider still exists.
        await _application.ShutdownAsync();
        _application.Dispose();
    }
}
