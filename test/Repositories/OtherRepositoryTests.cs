/*
 * Exercises the remaining repositories and the category code provider, mostly on a few entities
 * with fixed creation days. It covers tenant isolation of categories, sequential five-digit
 * category codes counted per tenant, option lookup and paging, and share-pool and share-result
 * filters. It also covers plans listed for their creator within a creation-time window, and user
 * relationships found by target.
 */
using System;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListCategories;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.ListOptions;
using Jalrinix.WorkList.ListSharePool;
using Jalrinix.WorkList.Plans;
using Jalrinix.WorkList.Users;
using Volo.Abp.MultiTenancy;
using Xunit;

namespace Jalrinix.WorkList;

public class OtherRepositoryTests : WorkListTestBase
{
    [Fact]
    public async Task ListCategory_reads_the_current_tenant_only()
    {
        var repo = GetRequiredService<IListCategoryRepository>();
        var tenant = Guid.NewGuid();
        // The host and the tenant each hold code 00001, and each scope sees only its own row.
        var host = await repo.InsertAsync(new ListCategory(Guid.NewGuid(), "00001", "h", null));
        var own = await repo.InsertAsync(new ListCategory(Guid.NewGuid(), "00001", "t", null, tenantId: tenant));
        // Disposing the scope returns to the host, which is why the read after the block sees only
        // the host row.
        using (GetRequiredService<ICurrentTenant>().Change(tenant))
        {
            Assert.Equal(new[] { own }, await repo.GetListAllAsync());
        }

        Assert.Equal(new[] { host }, await repo.GetListAllAsync());
    }

    [Fact]
    public async Task CategoryCode_counts_the_given_tenant_only()
    {
        var repo = GetRequiredService<IListCategoryRepository>();
        var codes = GetRequiredService<IListCategoryCodeProvider>();
        // With no categories yet, the provider hands out 00001 and then 00002.
        var a = await repo.InsertAsync(new ListCategory(Guid.NewGuid(), await codes.GetNextAsync(), "a", null));
        await repo.InsertAsync(new ListCategory(Guid.NewGuid(), await codes.GetNextAsync(), "b", null));

        // A tenant with no categories of its own starts again at 00001.
        Assert.Equal("00001", await codes.GetNextAsync(Guid.NewGuid()));
        Assert.Equal("00003", await codes.GetNextAsync());
        // A deleted category does not bring back the code that "b" holds.
        await repo.DeleteAsync(a);
        Assert.Equal("00003", await codes.GetNextAsync());
    }

    [Fact]
    public async Task ListOption_by_exact_name_filter_sort_and_page()
    {
        var repo = GetRequiredService<IListOptionRepository>();
        var a = await repo.InsertAsync(new ListOption(Guid.NewGuid(), "color").At(1));
        var b = await repo.InsertAsync(new ListOption(Guid.NewGuid(), "colour").At(2));
        var c = await repo.InsertAsync(new ListOption(Guid.NewGuid(), "size").At(3));

        Assert.Equal(a, await repo.FindByNameAsync("color"));
        // Only an exact name is found; a prefix returns null.
        Assert.Null(await repo.FindByNameAsync("col"));
        Assert.Equal(new[] { c, b, a }, await repo.GetListAsync());
        // "col" matches both color and colour, newest first.
        Assert.Equal(new[] { b, a }, await repo.GetListAsync("col"));
        Assert.Equal(2, await repo.GetCountAsync("col"));
        // By name the order is color, colour, size; skipping two leaves size.
        Assert.Equal(new[] { c }, await repo.GetListAsync(sorting: "Name", skipCount: 2, maxResultCount: 1));
    }

    [Fact]
    public async Task ListSharePoolData_filter_type_sort_and_by_list()
    {
        var repo = GetRequiredService<IListSharePoolDataRepository>();
        // Each entry gets a random list data id, so FindByListDataAsync can target one entry.
        ListSharePoolData New(string name, ListDataType type, int day) =>
            new ListSharePoolData(Guid.NewGuid(), Guid.NewGuid(), type, name, default).At(day);
        var a = await repo.InsertAsync(New("alpha", ListDataType.Basic, 1));
        var b = await repo.InsertAsync(New("alpine", (ListDataType)1, 2));
        var c = await repo.InsertAsync(New("beta", ListDataType.Basic, 3));

        Assert.Equal(new[] { c, b, a }, await repo.GetListAsync(null));
        // "alp" matches alpha and alpine, and b, created with the cast value 1, is excluded by the
        // Basic type filter.
        Assert.Equal(new[] { a }, await repo.GetListAsync("alp", ListDataType.Basic));
        Assert.Equal(1, await repo.GetCountAsync("alp", ListDataType.Basic));
        // By name, alpha sorts before alpine and beta, so one result is a.
        Assert.Equal(new[] { a }, await repo.GetListAsync(sorting: "ListDataName", maxResultCount: 1));
        Assert.Equal(b, await repo.FindByListDataAsync(b.ListDataId));
    }

    [Fact]
    public async Task ListShareResult_filters_name_or_reason_sort_and_count()
    {
        var repo = GetRequiredService<IListShareResultRepository>();
        ListShareResult New(string name, string reason, int day) =>
            new ListShareResult(Guid.NewGuid(), Guid.NewGuid(), ListDataType.Basic, name, default, reason).At(day);
        var a = await repo.InsertAsync(New("key list", "x", 1));
        var b = await repo.InsertAsync(New("other", "needs key", 2));
        var c = await repo.InsertAsync(New("third", "y", 3));

        Assert.Equal(new[] { c, b, a }, await repo.GetListAsync());
        // "key" matches a through its name and b through its reason.
        Assert.Equal(new[] { b, a }, await repo.GetListAsync("key"));
        Assert.Equal(2, await repo.GetCountAsync("key"));
        // Sorted by ListDataName, "key list" comes before "other", and only a is returned.
        Assert.Equal(new[] { a }, await repo.GetListAsync("key", "ListDataName", 1));
    }

    [Fact]
    public async Task WorkPlan_by_initiator_title_and_creation_time()
    {
        var repo = GetRequiredService<IWorkPlanRepository>();
        var u = Guid.NewGuid();
        // Every plan spans Day(1) to Day(2), so only the day passed to At, its creation day,
        // differs between them.
        WorkPlan New(string title, int day, Guid creator) =>
            new WorkPlan(Guid.NewGuid(), title, Guid.NewGuid(), Audit.Day(1), Audit.Day(2), default).At(day, creator);
        var a = await repo.InsertAsync(New("plan a", 1, u));
        var b = await repo.InsertAsync(New("plan b", 2, u));
        var c = await repo.InsertAsync(New("misc", 3, u));
        // This plan belongs to another creator, so none of u's queries return it.
        await repo.InsertAsync(New("plan x", 2, Guid.NewGuid()));

        Assert.Equal(new[] { c, b, a }, await repo.GetListByUserIdAsync(u));
        // Between Day(1.5) and Day(2.5) only creation day 2 falls, and of u's plans titled "plan"
        // that is b.
        Assert.Equal(new[] { b }, await repo.GetListByUserIdAsync(u, "plan", Audit.Day(1.5), Audit.Day(2.5)));
        Assert.Equal(2, await repo.GetCountByUserIdAsync(u, "plan"));
        // Newest first gives c, b, a, so one after one skipped is b.
        Assert.Equal(new[] { b }, await repo.GetListByUserIdAsync(u, skipCount: 1, maxResultCount: 1));
    }

    [Fact]
    public async Task UserRelationship_by_target()
    {
        var repo = GetRequiredService<IUserRelationshipRepository>();
        var target = Guid.NewGuid();
        var r = await repo.InsertAsync(new UserRelationship(Guid.NewGuid(), target, Guid.NewGuid()));
        // Here the target id is passed in the other position, so the lookup by target does not
        // return this relationship.
        await repo.InsertAsync(new UserRelationship(Guid.NewGuid(), Guid.NewGuid(), target));

        Assert.Equal(new[] { r }, await repo.GetListByTargetAsync(target));
    }
}
