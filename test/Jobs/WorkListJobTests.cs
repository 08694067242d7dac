/*
 * Checks the side effects that follow repository writes: a manager read answered from cache, a
 * plan's state that follows a work list bound to it, and distributed events for created and
 * updated entities. The recorder is a singleton handler for object payloads, so every event the
 * application delivers lands in one list that a test can filter by type once the writes are done.
 * A work list is bound to a plan by passing the plan's full type name and entity id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.Plans;
using Jalrinix.WorkList.Tags;
using Jalrinix.WorkList.Works;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities.Events.Distributed;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EventBus.Distributed;
using Xunit;

namespace Jalrinix.WorkList;

/// <summary>
/// Records every distributed event the application delivers.
/// </summary>
public class DistributedEventRecorder : IDistributedEventHandler<object>, ISingletonDependency
{
    /// <summary>
    /// Each test starts a new application from the base class, so this singleton's list begins
    /// empty for every test.
    /// </summary>
    public List<object> Events { get; } = new List<object>();

    public Task HandleEventAsync(object eventData)
    {
        Events.Add(eventData);
        return Task.CompletedTask;
    }
}

public class WorkListJobTests : WorkListTestBase
{
    private static Works.WorkList NewWorkList(string entityTypeName = null, string entityId = null)
    {
        // Builds a one-hour work list starting now; the optional type name and id bind it to an
        // owning entity such as a plan.
        return new Works.WorkList(Guid.NewGuid(), "点检", DateTime.Now, DateTime.Now.AddHours(1), null, entityTypeName, entityId);
    }

    [Fact]
    public async Task GetById_serves_a_second_read_from_the_cache()
    {
        var repository = GetRequiredService<IWorkListRepository>();
        var workList = await repository.InsertAsync(NewWorkList());
        var manager = GetRequiredService<IWorkListManager>();

        Assert.Same(workList, await manager.GetByIdAsync(workList.Id));
        await repository.DeleteAsync(workList);
        // The list was deleted from the repository, yet the same instance comes back, so the
        // second read did not reach the store.
        Assert.Same(workList, await manager.GetByIdAsync(workList.Id));
    }

    [Fact]
    public async Task A_stored_work_list_of_a_plan_makes_the_plan_active_then_completed()
    {
        var plans = GetRequiredService<IWorkPlanRepository>();
        var plan = await plans.InsertAsync(new WorkPlan(Guid.NewGuid(), "巡检", Guid.NewGuid(), DateTime.Now, DateTime.Now.AddDays(1), default));
        var other = await plans.InsertAsync(new WorkPlan(Guid.NewGuid(), "其他", Guid.NewGuid(), DateTime.Now, DateTime.Now.AddDays(1), default));
        var workLists = GetRequiredService<IWorkListRepository>();

        var workList = await workLists.InsertAsync(NewWorkList(typeof(WorkPlan).FullName, plan.GetEntityId()));
        // This list is bound through the type name "Other", so the second plan stays at its
        // default state; only the WorkPlan full type name is matched.
        await workLists.InsertAsync(NewWorkList("Other", other.GetEntityId()));
        Assert.Equal(WorkPlanState.Active, (await plans.GetAsync(plan.Id)).State);
        Assert.Equal(default, (await plans.GetAsync(other.Id)).State);

        // Completing the bound work list moves the plan from Active to Completed.
        await workLists.UpdateAsync(workList.SetState(WorkListState.Completed));
        Assert.Equal(WorkPlanState.Completed, (await plans.GetAsync(plan.Id)).State);
    }

    [Fact]
    public async Task Storing_entities_publishes_their_etos_and_state_changes()
    {
        var tag = await GetRequiredService<IRepository<Tag, Guid>>().InsertAsync(new Tag(Guid.NewGuid(), "紧急"));
        var workLists = GetRequiredService<IWorkListRepository>();
        var workList = await workLists.InsertAsync(NewWorkList().AddTag(tag.Id));
        var list = await GetRequiredService<ICompanyListDataRepository>().InsertAsync(new CompanyListData(Guid.NewGuid(), "清单", "Device"));
        await GetRequiredService<ICompanyListDataItemRepository>().InsertAsync(new CompanyListDataItem(Guid.NewGuid(), list.Id, null, "外观", null, 1));
        await workLists.UpdateAsync(workList.SetState(WorkListState.Completed));

        // Resolving the singleton returns the same recorder instance that handled the events
        // raised above.
        var events = GetRequiredService<DistributedEventRecorder>().Events;
        Assert.Equal("紧急", Assert.Single(events.OfType<EntityCreatedEto<TagEto>>()).Entity.Text);
        var created = Assert.Single(events.OfType<EntityCreatedEto<WorkListEto>>()).Entity;
        // KeysAsString holds the list id as text, and the tag text comes from the Tag stored under
        // the id that was added to the list.
        Assert.Equal((workList.Id.ToString(), "紧急"), (created.KeysAsString, Assert.Single(created.Tags).Text));
        Assert.Equal("清单", Assert.Single(events.OfType<EntityCreatedEto<CompanyListDataEto>>()).Entity.Name);
        Assert.Equal("外观", Assert.Single(events.OfType<EntityCreatedEto<CompanyListDataItemEto>>()).Entity.Name);
        Assert.Equal(WorkListState.Completed, Assert.Single(events.OfType<EntityUpdatedEto<WorkListEto>>()).Entity.State);
        // Inserting the list raises the first state change to 进行中, and the update to Completed
        // raises the second, in that order.
        Assert.Equal(new[] { WorkListState.进行中, WorkListState.Completed },
            events.OfType<WorkListStateChangedDistributedEventData>().Select(x => x.CurrentState));
    }
}
