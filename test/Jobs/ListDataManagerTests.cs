/*
 * Tests the template list manager against the started test application and its in-memory store,
 * using the two-item template that CreateTemplateAsync seeds. The tests cover lookups by entity,
 * by name and by id with item attachments filled in, and linking one attachment to several items.
 * They also cover removal by token and removing whole lists and single items along with their
 * attachments. Removing a template is refused while a work list refers to it, and the data check
 * compares against the user who created the template.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.Works;
using Volo.Abp;
using Volo.Abp.Users;
using Xunit;

namespace Jalrinix.WorkList;

public class ListDataManagerTests : WorkListTestBase
{
    [Fact]
    public async Task Finds_templates_and_items_with_their_attachments()
    {
        var (template, first, _) = await CreateTemplateAsync();
        var manager = GetRequiredService<IListDataManager>();
        await manager.LinkAttachmentToItemAsync(first, new Attachment(Guid.NewGuid(), "t1", "外观.png", "image/png", 10));

        // The template is found by the keys Device and d1, and a lookup by name succeeds only when
        // these keys also match.
        Assert.Equal(template.Id, (await manager.FindAsync("Device", "d1")).Id);
        Assert.Equal(template.Id, (await manager.FindByNameAsync("Device", "d1", "设备点检")).Id);
        Assert.Null(await manager.FindByNameAsync("Device", "d2", "设备点检"));
        Assert.Equal(first.Id, (await manager.FindItemByNameAsync(template.Id, "外观")).Id);
        // Items come back in template order with their attachments filled in; the second item has
        // none.
        var items = await manager.FindItemsAsync(template.Id);
        Assert.Equal("外观.png", Assert.Single(items[0].Attachments).FileName);
        Assert.Empty(items[1].Attachments);
        var details = await manager.FindWithDetailsAsync(template.Id);
        Assert.Equal(new[] { "外观", "油位" }, details.Items.Select(x => x.Name));
        Assert.Single(details.Items.First().Attachments);
        // An unknown template id gives null rather than throwing.
        Assert.Null(await manager.FindWithDetailsAsync(Guid.NewGuid()));
    }

    [Fact]
    public async Task Links_a_known_attachment_again_and_removes_attachments_by_token()
    {
        var (_, first, second) = await CreateTemplateAsync();
        var manager = GetRequiredService<IListDataManager>();
        var id = Guid.NewGuid();
        var stored = await manager.LinkAttachmentToItemAsync(first, new Attachment(id, "t1", "a.png", "image/png", 10));
        // A known id is only linked; the data passed in is ignored.
        var again = await manager.LinkAttachmentToItemAsync(second, new Attachment(id, "t2", "b.png", "image/png", 20));
        // The second link returns the stored attachment instance itself, not the one passed in.
        Assert.Same(stored, again);
        Assert.Equal("a.png", Assert.Single(await manager.GetAttachmentsAsync(second)).FileName);

        // Removing the shared attachment from one item leaves it on the other; the last removal deletes it.
        await manager.RemoveAttachmentAsync(first, "t1", "unknown");
        // The extra unknown token matched nothing and raised no error; only the first item lost
        // t1.
        Assert.Empty(await manager.GetAttachmentsAsync(first));
        Assert.Same(stored, Assert.Single(await manager.GetAttachmentsAsync(second)));

        await manager.RemoveAttachmentAsync(second, "t1");
        Assert.Empty(await manager.GetAttachmentsAsync(second));
        Assert.Null(await GetRequiredService<IAttachmentManager>().FindAsync(id));
    }

    [Fact]
    public async Task RemoveList_is_refused_while_a_work_list_names_the_template_then_removes_items_and_attachments()
    {
        var (template, first, _) = await CreateTemplateAsync();
        var manager = GetRequiredService<IListDataManager>();
        var attachment = await manager.LinkAttachmentToItemAsync(first, new Attachment(Guid.NewGuid(), "t1", "a.png", "image/png", 10));
        var workLists = GetRequiredService<IWorkListRepository>();
        // listDataId ties the work list to the template, which is what blocks the removal below.
        var workList = await workLists.InsertAsync(new Works.WorkList(Guid.NewGuid(), "点检", DateTime.Now, DateTime.Now, null, listDataId: template.Id));

        var exception = await Assert.ThrowsAsync<BusinessException>(() => manager.RemoveListAsync(template.Id));
        Assert.Equal("WorkList:100010", exception.Code);

        await workLists.DeleteAsync(workList);
        // With the work list gone, the removal goes ahead and takes the template, its items and
        // their attachment with it.
        await manager.RemoveListAsync(template.Id);
        Assert.Null(await GetRequiredService<IListDataRepository>().FindAsync(template.Id));
        Assert.Empty(await GetRequiredService<IListDataItemRepository>().GetListAsync(template.Id));
        Assert.Null(await GetRequiredService<IAttachmentManager>().FindAsync(attachment.Id));
    }

    [Fact]
    public async Task RemoveListItem_removes_that_item_only_and_keeps_an_attachment_it_shares()
    {
        var (template, first, second) = await CreateTemplateAsync();
        var manager = GetRequiredService<IListDataManager>();
        var shared = await manager.LinkAttachmentToItemAsync(first, new Attachment(Guid.NewGuid(), "t1", "a.png", "image/png", 10));
        // The same attachment instance is linked to the second item, so it now has two links.
        await manager.LinkAttachmentToItemAsync(second, shared);

        await manager.RemoveListItemAsync(first.Id);
        // Removing an unknown item id is a no-op, not an error.
        await manager.RemoveListItemAsync(Guid.NewGuid());

        var left = Assert.Single(await manager.FindItemsAsync(template.Id));
        Assert.Equal(second.Id, left.Id);
        // The shared attachment lost only the removed item's link and stays on the remaining item.
        Assert.Equal("a.png", Assert.Single(left.Attachments).FileName);
    }

    [Fact]
    public async Task CheckUserData_accepts_the_creator_and_refuses_another_user()
    {
        var userId = Guid.NewGuid();
        ListData template;
        // Creating the template inside this scope lets the store stamp the signed-in user as its
        // creator, because InsertAsync fills CreatorId only while it is null.
        using (GetRequiredService<ICurrentUser>().Change(userId))
        {
            (template, _, _) = await CreateTemplateAsync();
        }

        // The creator passes without an exception, while any other user id throws
        // UserFriendlyException.
        template.CheckUserData(userId);
        Assert.Throws<UserFriendlyException>(() => template.CheckUserData(Guid.NewGuid()));
    }
}
