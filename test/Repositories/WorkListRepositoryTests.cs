/*
 * Exercises the work list and work list item repositories. The first test checks filters by user,
 * state, text including tag text, time, entity binding and paging, and it also checks that tags
 * load on read. The second checks item order, eager loading, lookup through a result identifier,
 * and queries by executor and overseer with state and name filters.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.WorkList.Tags;
using Jalrinix.WorkList.Works;
using Volo.Abp.Domain.Repositories;
using Xunit;
using WL = Jalrinix.WorkList.Works.WorkList;

namespace Jalrinix.WorkList;

public class WorkListRepositoryTests : WorkListTestBase
{
    /// <summary>
    /// Every list spans Day(1) to Day(2); the creation day, creator, executor and entity binding
    /// vary per call.
    /// </summary>
    private static WL New(string name, int day, Guid? creator = null, Guid? executor = null, string type = null, string id = null) =>
        new WL(Guid.NewGuid(), name, Audit.Day(1), Audit.Day(2), null, type, id, executor).At(day, creator);

    [Fact]
    public async Task WorkList_filters_user_state_time_tags_sort_and_page()
    {
        var repo = GetRequiredService<IWorkListRepository>();
        var u = Guid.NewGuid();
        var tagId = Guid.NewGuid();
        var a = await repo.InsertAsync(New("beta", 1, creator: u, type: "E", id: "1").AddTag(tagId));
        var b = await repo.InsertAsync(New("gamma", 2, executor: u).SetState(WorkListState.Completed));
        var c = await repo.InsertAsync(New("alpha", 3));
        // The tag is stored after the list that references it, yet the read below still resolves
        // its text.
        await GetRequiredService<IRepository<Tag, Guid>>().InsertAsync(new Tag(tagId, "urgent"));

        Assert.Equal("urgent", (await repo.GetAsync(a.Id)).Tags.Single().Tag.Text);
        Assert.Equal(new[] { c, b, a }, await repo.GetListAsync());
        // u created a and executes b, so both match the user filter.
        Assert.Equal(new[] { b, a }, await repo.GetListAsync(u));
        Assert.Equal(2, await repo.GetCountAsync(u));
        // "urg" reaches a only through its tag text, while "alp" below matches c by name.
        Assert.Equal(new[] { a }, await repo.GetListAsync(filter: "urg"));
        Assert.Equal(new[] { c }, await repo.GetListAsync(filter: "alp"));
        Assert.Equal(new[] { b }, await repo.GetListAsync(state: WorkListState.Completed));
        // All lists share their begin and end times, so only b's creation day 2 falls in this
        // window.
        Assert.Equal(new[] { b }, await repo.GetListAsync(beginTime: Audit.Day(1.5), endTime: Audit.Day(2.5)));
        Assert.Equal(new[] { a }, await repo.GetListAsync(entityTypeName: "E", entityId: "1"));
        Assert.Equal(new[] { a }, await repo.GetListAllAsync("E", "1"));
        // By name the order is alpha, beta, gamma; skipping one and taking one yields beta, which
        // is list a.
        Assert.Equal(new[] { a }, await repo.GetListAsync(sorting: "Name", skipCount: 1, maxResultCount: 1));
    }

    [Fact]
    public async Task WorkListItem_by_sort_and_work_list_details_by_executor_overseer_result()
    {
        var lists = GetRequiredService<IWorkListRepository>();
        var items = GetRequiredService<IWorkListItemRepository>();
        var results = GetRequiredService<IRepository<WorkListItemResult, Guid>>();
        var u = Guid.NewGuid();
        var a = await lists.InsertAsync(New("a", 1, executor: u).AddOverseer(u));
        var b = await lists.InsertAsync(New("b", 2, executor: u).SetState(WorkListState.Completed));
        WorkListItem Item(WL l, int sort) => new(Guid.NewGuid(), l.Id, "i", null, null, null, null, sort: sort);
        var i2 = await items.InsertAsync(Item(a, 2));
        var i1 = await items.InsertAsync(Item(a, 1));
        var bi = await items.InsertAsync(Item(b, 0));
        // Identifier r1 belongs to the result of list a and its item i1; r2 belongs to list b.
        await results.InsertAsync(new WorkListItemResult(Guid.NewGuid(), a.Id, i1.Id, DateTime.Now).SetResultIdentifer("r1"));
        await results.InsertAsync(new WorkListItemResult(Guid.NewGuid(), b.Id, bi.Id, DateTime.Now).SetResultIdentifer("r2"));

        Assert.Equal(new[] { i1, i2 }, await items.GetListAllAsync(a.Id));
        Assert.Equal(new[] { bi, i2 }, await items.GetWorkListItemByIdsAsync(new() { i2.Id, bi.Id }));
        Assert.Equal(new[] { i1, i2 }, (await lists.FindWithDetailsAsync(a.Id)).Items);
        Assert.Null(await lists.FindWithDetailsAsync(Guid.NewGuid()));
        // The identifier on one item's result returns list a with all its items, not only i1.
        var byResult = Assert.Single(await lists.GetListWithDetailsByResultIdentiferAsync("r1"));
        Assert.Equal(a, byResult.List);
        Assert.Equal(new[] { i1, i2 }, byResult.Items);
        // State None does not narrow the result, so both lists of executor u come back newest
        // first.
        Assert.Equal(new[] { b, a }, (await lists.GetListByExecutorAsync(u, WorkListState.None)).Select(x => x.List));
        Assert.Equal(new[] { a }, (await lists.GetListByExecutorAsync(u, skipCount: 1)).Select(x => x.List));
        Assert.Equal(1, await lists.GetCountByExecutorAsync(u, WorkListState.Completed));
        Assert.Equal(new[] { a }, (await lists.GetListByOverseerAsync(u)).Select(x => x.List));
        // Only list a has u as overseer, and its name "a" does not contain "b", so the count is
        // zero.
        Assert.Equal(0, await lists.GetCountByOverseerAsync(u, filer: "b"));
        // Only list b is Completed, and it comes with its single item.
        Assert.Equal(new[] { bi }, Assert.Single(await lists.GetListWithDetailsAsync(state: WorkListState.Completed)).Items);
    }
}
