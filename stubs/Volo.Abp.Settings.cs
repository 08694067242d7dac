// Stand-in for Volo.Abp.Settings (ABP's setting definitions), which NuGet does not serve here.
namespace Volo.Abp.Settings
{
    public interface ISettingDefinitionContext
    {
    }

    public abstract class SettingDefinitionProvider
    {
        public abstract void Define(ISettingDefinitionContext context);
    }
}
