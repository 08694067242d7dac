// Stand-in for Volo.Abp.Guids (ABP's guid generator), which NuGet does not serve here.
using System;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Guids
{
    public interface IGuidGenerator
    {
        Guid Create();
    }

    public class SimpleGuidGenerator : IGuidGenerator, ISingletonDependency
    {
        public Guid Create() => Guid.NewGuid();
    }
}
