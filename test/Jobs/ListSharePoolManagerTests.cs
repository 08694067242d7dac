/*
 * Exercises the share-pool manager against the in-memory store. Sharing one template twice leaves
 * a single pool entry that holds the latest name and range. An audit writes a result record and
 * removes the pool entry, and copies the template into company list data only when the result is
 * Apply. Auditing a template that was never shared raises AbpException. Each test builds its
 * templates with CreateTemplateAsync and reads the outcome back through the repositories.
 */
using System;
using System.Threading.Tasks;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.ListSharePool;
using Volo.Abp;
using Xunit;

namespace Jalrinix.WorkList;

public class ListSharePoolManagerTests : WorkListTestBase
{
    [Fact]
    public async Task Sharing_inserts_and_sharing_again_updates_name_and_range()
    {
        var (template, _, _) = await CreateTemplateAsync();
        var manager = GetRequiredService<IListSharePoolManager>();

        await manager.SharedAsync(template, (ListShareRangeType)1);
        template.Name = "新名称";
        // The second share of the same template must update the existing entry, since
        // Assert.Single below fails if a second entry was inserted.
        await manager.SharedAsync(template, (ListShareRangeType)2);

        var entry = Assert.Single(await GetRequiredService<IListSharePoolDataRepository>().GetListAsync());
        Assert.Equal(("新名称", (ListShareRangeType)2), (entry.ListDataName, entry.ShareRange));
    }

    [Fact]
    public async Task Auditing_records_the_result_removes_the_entry_and_copies_only_on_apply()
    {
        var (applied, _, _) = await CreateTemplateAsync("同意");
        var (refused, _, _) = await CreateTemplateAsync("拒绝");
        var manager = GetRequiredService<IListSharePoolManager>();
        await manager.SharedAsync(applied, (ListShareRangeType)1);
        await manager.SharedAsync(refused, (ListShareRangeType)1);
        var auditor = Guid.NewGuid();

        var result = await manager.AuditListSharedRequestAsync(applied.Id, "通用", AuditListShareResultState.Apply, auditor);
        // This passes the enum's default value instead of Apply, so the refused template still
        // gets a result record but no company copy.
        await manager.AuditListSharedRequestAsync(refused.Id, "不通用", default, auditor);

        Assert.Equal((AuditListShareResultState?)AuditListShareResultState.Apply, result.Result);
        // One result exists per audit, whatever its outcome, while the pool is emptied for both
        // templates.
        Assert.Equal(2, await GetRequiredService<IListShareResultRepository>().GetCountAsync());
        Assert.Empty(await GetRequiredService<IListSharePoolDataRepository>().GetListAsync());
        var copy = Assert.Single(await GetRequiredService<ICompanyListDataRepository>().GetListAsync());
        // The single copy must trace back to the applied template through SourceListDataId.
        Assert.Equal(applied.Id, copy.SourceListDataId);
    }

    [Fact]
    public async Task Auditing_a_template_that_is_not_in_the_pool_throws()
    {
        // The template is stored but never passed to SharedAsync, so the pool has no entry for the
        // audit to find.
        var (template, _, _) = await CreateTemplateAsync();

        await Assert.ThrowsAsync<AbpException>(() => GetRequiredService<IListSharePoolManager>()
            .AuditListSharedRequestAsync(template.Id, null, AuditListShareResultState.Apply, Guid.NewGuid()));
    }
}
