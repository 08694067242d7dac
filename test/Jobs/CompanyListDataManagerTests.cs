/*
 * Runs the company list manager against the started test application and its in-memory store,
 * seeding templates, company lists, items and attachments through the repositories and managers.
 * The tests cover copying a template into a company list, reading a list with its attachments and
 * copy-source names, and finding lists and items by name. They also cover linking and removing
 * attachments that lists and items may share, checking which links each removal drops and when the
 * attachment itself is deleted.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.ListDefine;
using Xunit;

namespace Jalrinix.WorkList;

public class CompanyListDataManagerTests : WorkListTestBase
{
    [Fact]
    public async Task CopyFromListData_copies_header_items_and_item_attachments()
    {
        // The template has two items and only the first gets an attachment, so the copy can be
        // checked for one attached item and one bare item.
        var (template, first, _) = await CreateTemplateAsync();
        await GetRequiredService<IListDataManager>().LinkAttachmentToItemAsync(first, new Attachment(Guid.NewGuid(), "t1", "a.png", "image/png", 10));
        var manager = GetRequiredService<ICompanyListDataManager>();

        await manager.CopyFromListDataAsync(template.Id);
        // Copying from an unknown id creates nothing, which is why exactly one company list exists
        // afterwards.
        await manager.CopyFromListDataAsync(Guid.NewGuid());

        var copy = Assert.Single(await GetRequiredService<ICompanyListDataRepository>().GetListAsync());
        Assert.Equal((template.Name, template.Description, template.BusinessName, (Guid?)template.Id),
            (copy.Name, copy.Description, copy.BusinessName, copy.SourceListDataId));
        var details = await manager.FindWithDetailsAsync(copy.Id);
        // Copied items keep the template's item order.
        Assert.Equal(new[] { "外观", "油位" }, details.Items.Select(x => x.Name));
        var attachment = Assert.Single(details.Items.First().Attachments);
        Assert.Equal("t1", attachment.FileToken);
        Assert.Empty(details.Items.Last().Attachments);

        // The copy shares the template's token; removing it from the copy item leaves the template's file.
        await manager.RemoveAttachmentAsync(details.Items.First(), "t1");
        Assert.Empty(await manager.GetAttachmentsAsync(details.Items.First()));
        Assert.Single(await GetRequiredService<IListDataManager>().GetAttachmentsAsync(first));
    }

    [Fact]
    public async Task FindWithDetails_fills_attachments_and_the_copy_source_name()
    {
        var lists = GetRequiredService<ICompanyListDataRepository>();
        var source = await lists.InsertAsync(new CompanyListData(Guid.NewGuid(), "源清单", "Device"));
        var list = await lists.InsertAsync(new CompanyListData(Guid.NewGuid(), "清单", "Device"));
        await GetRequiredService<ICompanyListDataItemRepository>().InsertAsync(
            new CompanyListDataItem(Guid.NewGuid(), list.Id, null, "引用项", null, 1).CopyFrom(source.Id));
        var manager = GetRequiredService<ICompanyListDataManager>();
        await manager.LinkAttachmentToSopAsync(list, new Attachment(Guid.NewGuid(), "t1", "sop.pdf", "application/pdf", 10));

        var details = await manager.FindWithDetailsAsync(list.Id);

        Assert.Equal("sop.pdf", Assert.Single(details.List.Attachments).FileName);
        Assert.Equal("源清单", Assert.Single(details.Items).CopyFromDataName);
        // An unknown list id gives null rather than throwing.
        Assert.Null(await manager.FindWithDetailsAsync(Guid.NewGuid()));

        await lists.DeleteAsync(source);
        // Once the source list is deleted, its name can no longer be looked up, and
        // CopyFromDataName comes back null.
        Assert.Null(Assert.Single((await manager.FindWithDetailsAsync(list.Id)).Items).CopyFromDataName);
    }

    [Fact]
    public async Task Finds_by_name_and_links_and_removes_attachments_of_lists_and_items()
    {
        var list = await GetRequiredService<ICompanyListDataRepository>().InsertAsync(new CompanyListData(Guid.NewGuid(), "清单", "Device"));
        var item = await GetRequiredService<ICompanyListDataItemRepository>().InsertAsync(
            new CompanyListDataItem(Guid.NewGuid(), list.Id, null, "外观", null, 1, entityTypeName: "Part", entityId: "p1"));
        var manager = GetRequiredService<ICompanyListDataManager>();

        Assert.Equal(list.Id, (await manager.FindByNameAsync("清单", "Device", null, null)).Id);
        Assert.Equal(item.Id, (await manager.FindItemByNameAsync(list.Id, "外观", "Part", "p1")).Id);
        // The same name with no entity filter finds nothing, because the stored item names Part
        // and p1.
        Assert.Null(await manager.FindItemByNameAsync(list.Id, "外观", null, null));

        await manager.LinkAttachmentToItemAsync(item, new Attachment(Guid.NewGuid(), "t1", "a.png", "image/png", 10));
        await manager.LinkAttachmentToSopAsync(list, new Attachment(Guid.NewGuid(), "t2", "b.png", "image/png", 10));
        // Each overload deletes only its own argument's attachments.
        await manager.RemoveAttachmentAsync(list, "t1");
        await manager.RemoveAttachmentAsync(item, "t2");
        Assert.Single(await manager.GetAttachmentsAsync(item));
        Assert.Single(await manager.GetAttachmentsAsync(list));

        // The item's attachment is also linked to the list: each removal drops one link, and the
        // last one deletes the attachment.
        var shared = Assert.Single(await manager.GetAttachmentsAsync(item));
        // The list now links t1 as well as t2, so t1 has two links.
        await manager.LinkAttachmentToSopAsync(list, shared);
        await manager.RemoveAttachmentAsync(item, "t1");
        // t2 had only the list's link, so this removal deletes it and leaves t1 on the list.
        await manager.RemoveAttachmentAsync(list, "t2");
        Assert.Empty(await manager.GetAttachmentsAsync(item));
        Assert.Same(shared, Assert.Single(await manager.GetAttachmentsAsync(list)));
        // This drops t1's last link, so the attachment manager no longer finds it.
        await manager.RemoveAttachmentAsync(list, "t1");
        Assert.Null(await GetRequiredService<IAttachmentManager>().FindAsync(shared.Id));
    }
}
