/*
 * Tests domain entities built straight from their constructors, with no repository, event bus or
 * started application, so each test reads only the state that an entity method leaves behind. Many
 * tests chain the fluent Add and Remove methods of an aggregate and check that the child row
 * carries the parent's id and that a duplicate add is skipped, keeping the first entry. Others pin
 * down number rules: tag usage counts that stop at zero, and reminder delays counted from a plan's
 * begin date. Some check that Update methods do nothing unless the id passed in matches. The last
 * tests check that entity ids and SOP entity types read back what was written.
 */
using System;
using System.Linq;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.ListOptions;
using Jalrinix.WorkList.Plans;
using Jalrinix.WorkList.Sops;
using Jalrinix.WorkList.Tags;
using Jalrinix.WorkList.Works;
using Xunit;

namespace Jalrinix.WorkList;

/// <summary>
/// Domain rules that need no repository and no started application.
/// </summary>
public class ListOptionTests
{
    [Fact]
    public void AddItem_adds_to_option_and_RemoveItem_removes_only_that_label()
    {
        var option = new ListOption(Guid.NewGuid(), "opt");
        var id = Guid.NewGuid();
        // RemoveItem is given the label, not the id, so the chain leaves only the item added first
        // under label A. The assertion also checks that AddItem stamped the option's id on the
        // child.
        option.AddItem(id, "A", "a").AddItem(Guid.NewGuid(), "B", "b").RemoveItem("B");

        var item = Assert.Single(option.Items);
        Assert.Equal((id, option.Id), (item.Id, item.ListOptionId));
    }

    [Fact]
    public void AddItem_skips_a_label_already_present()
    {
        var option = new ListOption(Guid.NewGuid(), "opt");
        var id = Guid.NewGuid();
        // The duplicate is found by label alone: the second call differs in id and in its third
        // argument and is still dropped.
        option.AddItem(id, "A", "a").AddItem(Guid.NewGuid(), "A", "other");

        // The first item stays; the second id is dropped.
        Assert.Equal(id, Assert.Single(option.Items).Id);
    }
}

public class WorkListTests
{
    /// <summary>
    /// Fixed begin and end dates keep the list independent of the clock; the last constructor
    /// argument is left null.
    /// </summary>
    private static Works.WorkList NewList() =>
        new(Guid.NewGuid(), "list", new DateTime(2025, 1, 1), new DateTime(2025, 1, 2), null);

    [Fact]
    public void AddOverseer_links_user_to_list_and_RemoveOverseer_unlinks_only_that_user()
    {
        var list = NewList();
        var (u1, u2) = (Guid.NewGuid(), Guid.NewGuid());
        // The second overseer is added without a name, so that argument is optional; removal goes
        // by user id.
        list.AddOverseer(u1, "Ann").AddOverseer(u2).RemoveOverseer(u1);

        var overseer = Assert.Single(list.Overseers);
        Assert.Equal((u2, list.Id), (overseer.UserId, overseer.WorkListId));
    }

    [Fact]
    public void AddOverseer_skips_listed_user_keeping_first_name()
    {
        var list = NewList();
        var user = Guid.NewGuid();
        // Duplicates are found by user id, so the later name Bob does not overwrite the stored
        // Ann.
        list.AddOverseer(user, "Ann").AddOverseer(user, "Bob");

        Assert.Equal("Ann", Assert.Single(list.Overseers).UserName);
    }

    [Fact]
    public void AddTag_links_tag_to_list_and_RemoveTag_unlinks_only_that_tag()
    {
        var list = NewList();
        var (t1, t2) = (Guid.NewGuid(), Guid.NewGuid());
        // Tags are linked by id only; removing t1 must leave the t2 link, owned by the list's id.
        list.AddTag(t1).AddTag(t2).RemoveTag(t1);

        var tag = Assert.Single(list.Tags);
        Assert.Equal((t2, list.Id), (tag.TagId, tag.WorkListId));
    }

    [Fact]
    public void AddTag_skips_tag_already_present()
    {
        var list = NewList();
        var tag = Guid.NewGuid();
        // Adding the same tag id twice leaves one link and does not throw.
        list.AddTag(tag).AddTag(tag);

        Assert.Single(list.Tags);
    }
}

public class WorkListItemTests
{
    [Fact]
    public void AddAttachment_binds_file_once_and_RemoveAttachment_removes_only_that_file()
    {
        var item = new WorkListItem(Guid.NewGuid(), Guid.NewGuid(), "item", null, null, null, null);
        var (f1, f2) = (Guid.NewGuid(), Guid.NewGuid());
        // f1 is added twice and f2 once before f2 is removed, so the single remaining attachment
        // proves both the duplicate skip and the targeted removal.
        item.AddAttachment(f1).AddAttachment(f1).AddAttachment(f2).RemoveAttachment(f2);

        var attachment = Assert.Single(item.Attachments);
        Assert.Equal((f1, item.Id), (attachment.FileId, attachment.WorkListItemId));
    }

    [Fact]
    public void Guide_AddAttachment_binds_file_once_and_RemoveAttachment_removes_only_that_file()
    {
        // Guide is built from an id alone and follows the same attachment rules as WorkListItem,
        // with GuideId as the owner column.
        var guide = new Guide(Guid.NewGuid());
        var (f1, f2) = (Guid.NewGuid(), Guid.NewGuid());
        guide.AddAttachment(f1).AddAttachment(f1).AddAttachment(f2).RemoveAttachment(f2);

        var attachment = Assert.Single(guide.Attachments);
        Assert.Equal((f1, guide.Id), (attachment.FileId, attachment.GuideId));
    }
}

public class WorkListItemResultTests
{
    private static WorkListItemResult NewResult() =>
        new(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), new DateTime(2025, 1, 1));

    [Fact]
    public void AddCoExecutor_links_user_to_result_and_RemoveCoExecutor_removes_only_that_name()
    {
        var result = NewResult();
        var userId = Guid.NewGuid();
        // Bob is added with no user id, and removal goes by user name rather than by id.
        result.AddCoExecutor("Ann", userId).AddCoExecutor("Bob").RemoveCoExecutor("Bob");

        var coExecutor = Assert.Single(result.CoExecutors);
        Assert.Equal(("Ann", userId, result.Id),
            (coExecutor.UserName, coExecutor.UserId, coExecutor.WorkListItemResultId));
    }

    [Fact]
    public void AddCoExecutor_skips_known_user_name_even_with_other_user_id()
    {
        var result = NewResult();
        var userId = Guid.NewGuid();
        // Co-executors are keyed by user name: a second Ann with a new user id is skipped, and the
        // first user id stays.
        result.AddCoExecutor("Ann", userId).AddCoExecutor("Ann", Guid.NewGuid());

        Assert.Equal(userId, Assert.Single(result.CoExecutors).UserId);
    }

    [Fact]
    public void AddAttachment_binds_file_once_and_RemoveAttachment_removes_only_that_file()
    {
        var result = NewResult();
        var (f1, f2) = (Guid.NewGuid(), Guid.NewGuid());
        result.AddAttachment(f1).AddAttachment(f1).AddAttachment(f2).RemoveAttachment(f2);

        var attachment = Assert.Single(result.Attachments);
        // On result attachments the owner column is ResultId, and it must hold the result's id.
        Assert.Equal((f1, result.Id), (attachment.FileId, attachment.ResultId));
    }

    [Fact]
    public void GetExtraResult_is_null_until_SetExtraResult_stores_a_value()
    {
        var result = NewResult();
        // A fresh result has no extra value, so GetExtraResult gives null; SetExtraResult returns
        // the result itself, which lets the read be chained.
        Assert.Null(result.GetExtraResult());

        Assert.Equal("42", result.SetExtraResult("42").GetExtraResult());
    }
}

public class TagTests
{
    [Fact]
    public void Usage_count_goes_up_and_down_by_the_number()
    {
        var tag = new Tag(Guid.NewGuid(), "t", 2);
        // Worked example: the tag starts at 2, IncreaseUsageCount(3) makes it 5, and
        // DecreaseUsageCount with no argument takes 1, giving 4.
        tag.IncreaseUsageCount(3);
        tag.DecreaseUsageCount();

        Assert.Equal(4, tag.UsageCount);
    }

    [Fact]
    public void DecreaseUsageCount_clamps_to_zero()
    {
        var tag = new Tag(Guid.NewGuid(), "t", 2);
        // Worked example: 2 minus 5 would be -3, so the count stops at 0 instead.
        tag.DecreaseUsageCount(5);

        Assert.Equal(0, tag.UsageCount);
    }

    [Fact]
    public void DecreaseUsageCount_does_nothing_at_zero()
    {
        // With no count argument the tag starts at 0.
        var tag = new Tag(Guid.NewGuid(), "t");
        // A negative number would raise the count if the call went past the zero check.
        tag.DecreaseUsageCount(-1);

        Assert.Equal(0, tag.UsageCount);
    }
}

public class CompanyListDataTests
{
    [Fact]
    public void Update_applies_only_when_id_matches()
    {
        var data = new CompanyListData(Guid.NewGuid(), "old", "biz");
        var (source, category) = (Guid.NewGuid(), Guid.NewGuid());

        // The first argument must equal the entity's own id; with a random id every field stays
        // untouched.
        data.Update(Guid.NewGuid(), "other", "other");
        Assert.Equal(("old", "biz"), (data.Name, data.BusinessName));

        // With the matching id every argument is applied, including the optional source id, source
        // type and category.
        data.Update(data.Id, "new", "biz2", "desc", source, ListDataType.Basic, category);
        Assert.Equal(("new", "biz2", "desc", source, ListDataType.Basic, category),
            (data.Name, data.BusinessName, data.Description, data.SourceListDataId, data.SourceListType, data.CategoryId));
    }

    [Fact]
    public void FromListData_copies_the_list_and_records_it_as_source()
    {
        // Three ids are passed here; the copy must take CategoryId and TenantId from this list.
        var list = new ListData(Guid.NewGuid(), "name", "desc", true, "biz", "type", "entity",
            Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        var id = Guid.NewGuid();

        var data = CompanyListData.FromListData(id, list);

        Assert.Equal((id, "name", "desc", true, "biz", list.CategoryId, list.TenantId),
            (data.Id, data.Name, data.Description, data.IsRelease, data.BusinessName, data.CategoryId, data.TenantId));
        // The copy records its origin: the list's id as source and Basic as the source type.
        Assert.Equal((list.Id, ListDataType.Basic), (data.SourceListDataId, data.SourceListType));
        // Parent and entity link are not copied.
        Assert.Equal((null, null, null), (data.ParentId, data.EntityTypeName, data.EntityId));
    }
}

public class CompanyListDataItemTests
{
    [Fact]
    public void Update_applies_only_when_companyListDataId_matches()
    {
        var listId = Guid.NewGuid();
        // Update's first argument is checked as in CompanyListData.Update, but against the owning
        // list's id rather than the item's own id.
        var item = new CompanyListDataItem(Guid.NewGuid(), listId, "g", "old", "d", 1);

        item.Update(Guid.NewGuid(), "x", "other", "x", 9);
        Assert.Equal(("g", "old", "d", 1), (item.Group, item.Name, item.Description, item.Sort));

        item.Update(listId, "g2", "new", "d2", 2);
        Assert.Equal(("g2", "new", "d2", 2), (item.Group, item.Name, item.Description, item.Sort));
    }
}

public class WorkPlanTests
{
    /// <summary>
    /// When begin is omitted it is DateTime's default value, so such plans start at the earliest
    /// date and end one day later; the last argument is left at its default.
    /// </summary>
    private static WorkPlan NewPlan(DateTime begin = default) =>
        new(Guid.NewGuid(), "plan", Guid.NewGuid(), begin, begin.AddDays(1), default);

    [Fact]
    public void AddMember_links_user_to_plan_and_RemoveMember_removes_only_that_user()
    {
        var plan = NewPlan();
        var (u1, u2) = (Guid.NewGuid(), Guid.NewGuid());
        // Removing u2 leaves u1, so removal goes by user id.
        plan.AddMember(u1, "Ann").AddMember(u2, "Bob").RemoveMember(u2);

        var member = Assert.Single(plan.Members);
        Assert.Equal((u1, plan.Id), (member.UserId, member.WorkPlanId));
    }

    [Fact]
    public void AddMember_skips_known_user_keeping_first_name()
    {
        var plan = NewPlan();
        var user = Guid.NewGuid();
        // The second add, with Bob, is skipped because the user id repeats, so the first name
        // stays.
        plan.AddMember(user, "Ann").AddMember(user, "Bob");

        Assert.Equal("Ann", Assert.Single(plan.Members).UserName);
    }

    [Fact]
    public void GetIdFromEntityId_reads_back_the_plan_id()
    {
        var plan = NewPlan();

        // GetEntityId and GetIdFromEntityId must round-trip the plan's id.
        Assert.Equal(plan.Id, WorkPlan.GetIdFromEntityId(plan.GetEntityId()));
    }

    [Fact]
    public void GetIdFromEntityId_gives_null_for_a_malformed_id()
    {
        // A string that is not a well-formed entity id gives null, not an exception.
        Assert.Null(WorkPlan.GetIdFromEntityId("not a key"));
    }

    [Fact]
    public void Remind_times_count_from_begin_date()
    {
        var begin = new DateTime(2025, 1, 1, 12, 0, 0);
        var plan = NewPlan(begin);
        plan.TodoRemindMinutes = 10;
        plan.TimeoutRemindMinutes = 15;
        var now = begin.AddHours(-1);

        Assert.Equal(TimeSpan.FromMinutes(50), plan.GetTodoRemindTime(now));
        Assert.Equal(TimeSpan.FromMinutes(75), plan.GetTimeoutRemindTime(now));
    }

    [Fact]
    public void Remind_times_are_zero_for_zero_minutes()
    {
        var begin = new DateTime(2025, 1, 1, 12, 0, 0);
        var plan = NewPlan(begin);
        // With both minute settings left at zero, both delays are zero rather than the 60 minutes
        // left until begin.
        var now = begin.AddHours(-1);

        Assert.Equal(TimeSpan.Zero, plan.GetTodoRemindTime(now));
        Assert.Equal(TimeSpan.Zero, plan.GetTimeoutRemindTime(now));
    }
}

public class SopEntityTypeHelperTests
{
    private readonly SopEntityTypeHelper _helper = new();

    [Fact]
    public void GetEntityTypeId_reads_back_what_SetEntityType_wrote()
    {
        // Each SopObject has its own case in both switches.
        foreach (var sopObject in Enum.GetValues<SopObject>())
        {
            var id = Guid.NewGuid();
            // SetEntityType builds the entity type and id from the enum value and the id, and
            // GetEntityTypeId must parse both back.
            var typeId = _helper.GetEntityTypeId(_helper.SetEntityType(sopObject, id));

            Assert.Equal((sopObject, id), (typeId.SopObject, typeId.SopObjectId));
        }
    }

    [Fact]
    public void GetEntityTypeId_leaves_SopObject_at_default_for_unknown_type()
    {
        var id = Guid.NewGuid();
        // An unknown type name still gives the parsed id, while SopObject stays at the enum's
        // default value.
        var typeId = _helper.GetEntityTypeId(new EntityTypeDto("Unknown.Type", id.ToString()));

        Assert.Equal((default(SopObject), id), (typeId.SopObject, typeId.SopObjectId));
    }
}
