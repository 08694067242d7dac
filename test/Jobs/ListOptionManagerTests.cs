using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListOptions;
using Jalrinix.WorkList.ListResult;
using Volo.Abp;
using Xunit;

namespace Jalrinix.WorkList;

/// <summary>
/// The shared name "是否" drives both checks: one lookup by name, then a second create with the same
/// name.
/// </summary>
public class ListOptionManagerTests : WorkListTestBase
{
    [Fact]
    public async Task Create_stores_the_option_and_refuses_a_duplicate_name()
    {
        var manager = GetRequiredService<IListOptionManager>();
        var option = await manager.CreateAsync(new ListOption(Guid.NewGuid(), "是否"));

        Assert.Equal(option.Id, (await manager.FindByNameAsync("是否")).Id);
        // A new Id does not get round the name check: the same name is refused with an
        // AbpException.
        await Assert.ThrowsAsync<AbpException>(() => manager.CreateAsync(new ListOption(Guid.NewGuid(), "是否")));
    }

    [Fact]
    public async Task AddItem_skips_a_duplicate_label_and_AddItems_saves_the_option()
    {
        var manager = GetRequiredService<IListOptionManager>();
        var id = Guid.NewGuid();
        await manager.CreateAsync(new ListOption(id, "是否"));
        // A detached copy, as a caller loads it: only a save makes its items the stored ones.
        var option = new ListOption(id, "是否");

        var added = manager.AddItem(option, "是", "1");
        Assert.Equal(("是", ListResultType.String), (added.Label, added.DataType));
        // A label already on the option gives null, and the first value "1" stays.
        Assert.Null(manager.AddItem(option, "是", "2"));
        // The "是" in this batch is skipped as well, so the stored items are ("是", "1") then ("否",
        // "0").
        await manager.AddItemsAsync(option, new List<NameValue> { new NameValue("否", "0"), new NameValue("是", "3") });

        var stored = await GetRequiredService<IListOptionRepository>().FindAsync(id);
        Assert.Equal(new[] { ("是", "1"), ("否", "0") }, stored.Items.Select(x => (x.Label, x.Value)));
    }
}
