/*
 * Holds shared test helpers for creation audit fields, plus tests of the template and template
 * item repositories. Audit.Day maps a day number, fractions allowed, onto a fixed calendar, and At
 * writes CreationTime and CreatorId through ObjectHelper.TrySetProperty and returns the entity for
 * chaining into InsertAsync. The tests cover newest-first order, text filters across name and
 * description, paging after a name sort, public and creator-only listings, business filters, item
 * order by sort, and eager loading.
 */
using System;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListDefine;
using Volo.Abp;
using Volo.Abp.Auditing;
using Xunit;

namespace Jalrinix.WorkList;

/// <summary>
/// Fixes the creation audit fields before insert, so order and time bounds do not depend on the clock.
/// </summary>
public static class Audit
{
    /// <summary>
    /// Day(1) is 2024-01-01 at midnight and Day(2.5) is 2024-01-02 at noon, so fractions give
    /// bounds that fall between creation days.
    /// </summary>
    public static DateTime Day(double day) => new DateTime(2024, 1, 1).AddDays(day - 1);

    public static T At<T>(this T entity, int day, Guid? creator = null) where T : ICreationAuditedObject
    {
        ObjectHelper.TrySetProperty(entity, x => x.CreationTime, () => Day(day));
        // A null creator leaves CreatorId null.
        ObjectHelper.TrySetProperty(entity, x => x.CreatorId, () => creator);
        return entity;
    }
}

public class ListDataRepositoryTests : WorkListTestBase
{
    [Fact]
    public async Task ListData_filters_sort_page_public_and_business()
    {
        var repo = GetRequiredService<IListDataRepository>();
        var u = Guid.NewGuid();
        var a = await repo.InsertAsync(new ListData(Guid.NewGuid(), "m key", "first", businessName: "B", entityTypeName: "T").At(1));
        var b = await repo.InsertAsync(new ListData(Guid.NewGuid(), "z", "has key", businessName: "B").SetShared(true).At(2));
        var c = await repo.InsertAsync(new ListData(Guid.NewGuid(), "a", "third", isRelease: true).SetShared(true).At(3, u));

        // Creation days 3, 2, 1 give c, b, a.
        Assert.Equal(new[] { c, b, a }, await repo.GetListAsync());
        // "key" is matched in a's name "m key" and in b's description "has key", but nowhere in c.
        Assert.Equal(new[] { b, a }, await repo.GetListAsync("key"));
        Assert.Equal(2, await repo.GetCountAsync("key"));
        // By name the order is a, m key, z; skipping one and taking one yields "m key", which is
        // list a.
        Assert.Equal(new[] { a }, await repo.GetListAsync(sorting: "Name", skipCount: 1, maxResultCount: 1));
        Assert.Equal(new[] { c }, await repo.GetListAsync(name: "a", description: "thi", isRelease: true, isShared: true, creator: u));
        // The ids keep a and b, and the shared flag then drops a.
        Assert.Equal(new[] { b }, await repo.GetListAsync(ids: new() { a.Id, b.Id }, isShared: true));
        // The shared lists b and c are returned, while a, which is not shared, is not.
        Assert.Equal(new[] { c, b }, await repo.GetPublicListAsync(creator: u));
        // The creator-only flag narrows the result to c, the one created by u.
        Assert.Equal(new[] { c }, await repo.GetPublicListAsync(onlyCreator: true, creator: u));
        Assert.Equal(1, await repo.GetPublicCountAsync(onlyCreator: true, creator: u));
        Assert.Equal(new[] { a }, await repo.GetListByBusinessAsync("B", entityTypeName: "T"));
        // Business B covers a and b; the extra type filter above leaves only a.
        Assert.Equal(2, await repo.GetCountByBusinessAsync("B"));
    }

    [Fact]
    public async Task ListDataItem_filters_sort_business_and_template_details()
    {
        var lists = GetRequiredService<IListDataRepository>();
        var items = GetRequiredService<IListDataItemRepository>();
        var t = await lists.InsertAsync(new ListData(Guid.NewGuid(), "t", entityTypeName: "E", entityId: "1"));
        var o = await lists.InsertAsync(new ListData(Guid.NewGuid(), "o", entityTypeName: "E", entityId: "2"));
        var i2 = await items.InsertAsync(new ListDataItem(Guid.NewGuid(), t.Id, "second", sort: 2));
        var i1 = await items.InsertAsync(new ListDataItem(Guid.NewGuid(), t.Id, "z first", description: "see key", sort: 1));
        var oi = await items.InsertAsync(new ListDataItem(Guid.NewGuid(), o.Id, "key", sort: 0));

        // Items are filtered by template and come back ordered by sort, i1 before i2.
        Assert.Equal(new[] { i1, i2 }, await items.GetListAsync(t.Id));
        // "key" matches oi by name and i1 by description, and they return in reverse insertion
        // order.
        Assert.Equal(new[] { oi, i1 }, await items.GetListAsync(filterText: "key"));
        Assert.Equal(2, await items.GetCountAsync(filterText: "key"));
        // Both i1 and i2 contain "s" in their names, but only i1 has "see" in its description.
        Assert.Equal(new[] { i1 }, await items.GetListAsync(name: "s", description: "see"));
        // By name the order is key, second, z first, so one after one skipped is "second".
        Assert.Equal(new[] { i2 }, await items.GetListAsync(sorting: "Name", skipCount: 1, maxResultCount: 1));
        Assert.Equal(new[] { i1, i2 }, await items.GetListByBusinessAsync("E", "1"));
        Assert.Equal(new[] { i1, i2 }, (await lists.GetWithDetailsAsync(t.Id)).Items);
        Assert.Null(await lists.GetWithDetailsAsync(Guid.NewGuid()));
        // Entity E/2 selects template o, which is loaded with its single item.
        Assert.Equal(new[] { oi }, Assert.Single(await lists.GetListWithDetailsByEntityTypeAsync("E", "2")).Items);
    }
}
