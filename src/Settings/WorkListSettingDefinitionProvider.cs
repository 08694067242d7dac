/*
 * Setting definition provider whose Define adds nothing, so the module contributes no settings.
 */
using Volo.Abp.Settings;

namespace Jalrinix.WorkList.Settings
{
    public class WorkListSettingDefinitionProvider : SettingDefinitionProvider
    {
        public override void Define(ISettingDefinitionContext context)
        {
        }
    }
}
