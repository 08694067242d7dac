/*
 * Exercises the plan manager's work-list creation. For a plan with two members and a two-item
 * template, it makes one work list per member. Each list takes the plan title and the template
 * description, gets the items in sort order with their result settings, and the plan becomes
 * Active. With no begin time given, a list starts now and keeps the plan's two-hour span, and a
 * plan whose template id is not stored throws EntityNotFoundException.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListResult;
using Jalrinix.WorkList.Plans;
using Jalrinix.WorkList.Works;
using Volo.Abp.Domain.Entities;
using Xunit;

namespace Jalrinix.WorkList;

public class WorkPlanManagerTests : WorkListTestBase
{
    /// <summary>
    /// The plan runs from 8:00 to 10:00 on a fixed day, and this two-hour span is the length
    /// expected on every generated list.
    /// </summary>
    private async Task<WorkPlan> CreatePlanAsync(Guid listDataId)
    {
        var begin = new DateTime(2026, 1, 1, 8, 0, 0);
        var plan = new WorkPlan(Guid.NewGuid(), "日常巡检", listDataId, begin, begin.AddHours(2), default)
            .AddMember(Guid.NewGuid(), "张三")
            .AddMember(Guid.NewGuid(), "李四");
        return await GetRequiredService<IWorkPlanRepository>().InsertAsync(plan);
    }

    [Fact]
    public async Task CreateWorkList_makes_a_list_of_the_template_items_for_each_member()
    {
        var (template, first, _) = await CreateTemplateAsync();
        // These values are set on the already stored first item without an update call, and the
        // assertions below expect the generated first item to carry them.
        first.ResultDataType = ListResultType.String;
        first.ListOptionId = Guid.NewGuid();
        var plan = await CreatePlanAsync(template.Id);
        var begin = new DateTime(2026, 3, 1, 9, 0, 0);

        // With begin at 9:00 on 1 March, each list is expected to run from 9:00 to 11:00, which is
        // the given begin plus the plan's span.
        await GetRequiredService<IWorkPlanManager>().CreateWorkListAsync(plan, begin);

        var lists = await GetRequiredService<IWorkListRepository>().GetListAllAsync(typeof(WorkPlan).FullName, plan.GetEntityId());
        // Both sides are sorted by name so the check does not depend on the order the repository
        // returns the lists in.
        Assert.Equal(plan.Members.Select(m => (m.UserId, m.UserName)).OrderBy(x => x.UserName),
            lists.Select(l => (l.Executor.Value, l.ExecutorName)).OrderBy(x => x.ExecutorName));
        var items = GetRequiredService<IWorkListItemRepository>();
        foreach (var list in lists)
        {
            Assert.Equal(("日常巡检", "开机前检查", begin, begin.AddHours(2), (Guid?)template.Id),
                (list.Name, list.Description, list.BeginTime, list.EndTime, list.ListDataId));
            var listItems = await items.GetListAllAsync(list.Id);
            Assert.Equal(new[] { "外观", "油位" }, listItems.Select(x => x.Name));
            Assert.Equal((ListResultType.String, first.ListOptionId), (listItems[0].ResultDataType, listItems[0].ListOptionId));
        }

        Assert.Equal(WorkPlanState.Active, (await GetRequiredService<IWorkPlanRepository>().GetAsync(plan.Id)).State);
    }

    [Fact]
    public async Task CreateWorkList_without_times_begins_now_and_throws_for_a_missing_template()
    {
        var (template, _, _) = await CreateTemplateAsync();
        var manager = GetRequiredService<IWorkPlanManager>();
        var before = DateTime.Now;

        await manager.CreateWorkListAsync(await CreatePlanAsync(template.Id));

        // Two lists exist here, one per member; any one of them is enough to check the timing.
        var list = (await GetRequiredService<IWorkListRepository>().GetListAsync()).First();
        Assert.InRange(list.BeginTime, before, DateTime.Now);
        Assert.Equal(TimeSpan.FromHours(2), list.EndTime - list.BeginTime);
        // The plan points at a random template id that has no stored template.
        var orphan = await CreatePlanAsync(Guid.NewGuid());
        await Assert.ThrowsAsync<EntityNotFoundException>(() => manager.CreateWorkListAsync(orphan));
    }
}
