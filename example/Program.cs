/*
 * Starts the ABP application over the in-memory repositories. Then, while acting as a freshly
 * generated user, it inserts a list template with two items, links an attachment to the first
 * item, shares the template and approves the share request. Finally it looks up the company list
 * by the template's name and business name and prints it with each item's attachment file names.
 * The lookup runs after the audit call, and the company list is expected to exist by then.
 */
using System;
using System.Linq;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.WorkList;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.ListSharePool;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Users;

// Creates the ABP application with the module, and as one user stores a template, shares it,
// approves it and prints the company copy.
using var application = await AbpApplicationFactory.CreateAsync<WorkListExampleModule>(options => options.UseAutofac());
// Module initialization has to finish before any service is resolved from the provider.
await application.InitializeAsync();
var services = application.ServiceProvider;

var userId = Guid.NewGuid();
// Change returns a disposable that restores the previous identity, so only the calls inside this
// block run as userId; the same id is passed to the audit call below.
using (services.GetRequiredService<ICurrentUser>().Change(userId))
{
    var listDatas = services.GetRequiredService<IListDataRepository>();
    var listDataItems = services.GetRequiredService<IListDataItemRepository>();
    var template = await listDatas.InsertAsync(new ListData(Guid.NewGuid(), "设备日常点检", "每日开机前检查", businessName: "Device"));
    // The inserted item is kept so the attachment can be linked to it; the sort values 1 and 2
    // give the two items their order.
    var appearance = await listDataItems.InsertAsync(new ListDataItem(Guid.NewGuid(), template.Id, "检查外观", sort: 1));
    await listDataItems.InsertAsync(new ListDataItem(Guid.NewGuid(), template.Id, "检查油位", sort: 2));
    await services.GetRequiredService<IListDataManager>().LinkAttachmentToItemAsync(appearance,
        new Attachment(Guid.NewGuid(), "token-appearance", "外观示意.png", "image/png", 2048));

    var sharePool = services.GetRequiredService<IListSharePoolManager>();
    await sharePool.SharedAsync(template, default);
    await sharePool.AuditListSharedRequestAsync(template.Id, "通用模板", AuditListShareResultState.Apply, userId);

    var companyLists = services.GetRequiredService<ICompanyListDataManager>();
    // The two null arguments drop the entity-type and entity-id criteria, so the match is on name
    // and business name only.
    var copy = await companyLists.FindByNameAsync(template.Name, template.BusinessName, null, null);
    var details = await companyLists.FindWithDetailsAsync(copy.Id);
    Console.WriteLine($"Company list: {details.List.Name} (from template {details.List.SourceListDataId})");
    foreach (var item in details.Items)
    {
        // Printing "none" when there are no attachments avoids an empty string after the label.
        var files = item.Attachments.Any() ? string.Join(", ", item.Attachments.Select(a => a.FileName)) : "none";
        Console.WriteLine($"  {item.Sort}. {item.Name}; attachments: {files}");
    }
}

// ShutdownAsync stops the modules, and the using declaration disposes the application when the
// program ends.
await application.ShutdownAsync();
