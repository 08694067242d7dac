/*
 * Exercises the company list data repositories on lists with fixed creation days and items
 * inserted out of sort order. The tests pin down newest-first default order, filters by entity
 * type, name substring and business name, paging after a name sort, and eager loading of items
 * ordered by sort. They also cover which lists count as unbound, exact name lookup, and queries
 * that pair lists with the items matching an item-level entity binding.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.WorkList.CompanyListDatas;
using Xunit;

namespace Jalrinix.WorkList;

public class CompanyListDataRepositoryTests : WorkListTestBase
{
    [Fact]
    public async Task CompanyListData_filters_details_unbound_and_name()
    {
        var lists = GetRequiredService<ICompanyListDataRepository>();
        var items = GetRequiredService<ICompanyListDataItemRepository>();
        // The four lists share business "B" and differ in binding: type T with id "1", type T with
        // no id, type T with an empty id, and type U with no id.
        var bound = await lists.InsertAsync(new CompanyListData(Guid.NewGuid(), "sop a", "B", entityTypeName: "T", entityId: "1").At(1));
        var nul = await lists.InsertAsync(new CompanyListData(Guid.NewGuid(), "sop b", "B", entityTypeName: "T").At(2));
        var empty = await lists.InsertAsync(new CompanyListData(Guid.NewGuid(), "other", "B", entityTypeName: "T", entityId: "").At(3));
        var otherType = await lists.InsertAsync(new CompanyListData(Guid.NewGuid(), "sop d", "B", entityTypeName: "U").At(4));
        var i2 = await items.InsertAsync(new CompanyListDataItem(Guid.NewGuid(), bound.Id, null, "i2", null, 2));
        var i1 = await items.InsertAsync(new CompanyListDataItem(Guid.NewGuid(), bound.Id, null, "i1", null, 1));

        // Without filters the order is newest first by creation day: 4, 3, 2, 1.
        Assert.Equal(new[] { otherType, empty, nul, bound }, await lists.GetListAsync());
        // "other" lacks "sop" and "sop d" has type U, which leaves nul (day 2) before bound (day
        // 1).
        Assert.Equal(new[] { nul, bound }, await lists.GetListAsync("T", filter: "sop", businessName: "B"));
        Assert.Equal(2, await lists.GetCountAsync("T", filter: "sop", businessName: "B"));
        // By name the order is other, sop a, sop b, sop d; skipping one and taking one yields "sop
        // a", which is bound.
        Assert.Equal(new[] { bound }, await lists.GetListAsync(sorting: "Name", skipCount: 1, maxResultCount: 1));
        // The items come back as i1 (sort 1) before i2 (sort 2), although i2 was inserted first.
        Assert.Equal(new[] { i1, i2 }, Assert.Single(await lists.GetListWithDetailsAsync("T", "1")).Items);
        Assert.Equal(new[] { i1, i2 }, (await lists.GetWithDetailsAsync(bound.Id)).Items);
        // An unknown id yields null rather than an exception.
        Assert.Null(await lists.GetWithDetailsAsync(Guid.NewGuid()));
        // Only the list with id "1" counts as bound, so type T leaves empty (day 3) and nul (day
        // 2).
        Assert.Equal(new[] { empty, nul }, (await lists.GetUnboundSopsAsync("T")).Select(x => x.List));
        // Without a type, "other" drops out on the name filter, leaving otherType (day 4) and nul
        // (day 2).
        Assert.Equal(new[] { otherType, nul }, (await lists.GetUnboundSopsAsync(filter: "sop")).Select(x => x.List));
        Assert.Equal(2, await lists.GetUnboundSopsCountAsync(filter: "sop"));
        Assert.Equal(nul, await lists.FindByNameAsync("sop b", "B"));
        // The name must match exactly; "sop" alone finds nothing, and a differing business name
        // also misses.
        Assert.Null(await lists.FindByNameAsync("sop"));
        Assert.Null(await lists.FindByNameAsync("sop b", "C"));
    }

    [Fact]
    public async Task CompanyListDataItem_sops_by_item_entity_with_matching_items()
    {
        var lists = GetRequiredService<ICompanyListDataRepository>();
        var items = GetRequiredService<ICompanyListDataItemRepository>();
        var a = await lists.InsertAsync(new CompanyListData(Guid.NewGuid(), "a", "B", entityTypeName: "T", entityId: "1").At(1));
        var b = await lists.InsertAsync(new CompanyListData(Guid.NewGuid(), "b", "B", entityTypeName: "T", entityId: "2").At(2));
        var c = await lists.InsertAsync(new CompanyListData(Guid.NewGuid(), "c", "B", entityTypeName: "U", entityId: "1").At(3));
        // Each item is bound to entity type "I" with the given id, and its sort value sets its
        // place within its list.
        CompanyListDataItem Item(CompanyListData l, string id, int sort) =>
            new(Guid.NewGuid(), l.Id, null, "i", null, sort, entityTypeName: "I", entityId: id);
        var a9 = await items.InsertAsync(Item(a, "9", 2));
        var a8 = await items.InsertAsync(Item(a, "8", 1));
        await items.InsertAsync(Item(b, "8", 0));
        await items.InsertAsync(Item(c, "9", 0));

        // Only list a has type T and an item bound to I/9, and hit.Items holds just that matching
        // item, not a8.
        var hit = Assert.Single(await items.GetListSopByItemEntityAsync("T", null, "I", "9"));
        Assert.Equal(a, hit.List);
        Assert.Equal(new[] { a9 }, hit.Items);
        // With only the list id "1", lists a and c match and come newest first, and each carries
        // all its items ordered by sort.
        var byList = await items.GetListSopByItemEntityAsync(sopEntityId: "1");
        Assert.Equal(new[] { c, a }, byList.Select(x => x.List));
        Assert.Equal(new[] { a8, a9 }, byList[1].Items);
        Assert.Equal(new[] { a8, a9 }, await items.GetListAllAsync(a.Id));
    }
}
