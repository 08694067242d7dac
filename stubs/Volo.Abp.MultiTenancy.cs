// Stand-in for Volo.Abp.MultiTenancy (ABP's multi-tenancy package), which NuGet does not serve here:
// the tenant marker and the current tenant, changed for a scope by the host.
using System;
using System.Threading;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy
{
    public interface IMultiTenant
    {
        Guid? TenantId { get; }
    }

    public interface ICurrentTenant
    {
        Guid? Id { get; }

        /// <summary>
        /// Switches to the tenant (null: the host) until the result is disposed, then restores the previous one.
        /// </summary>
        IDisposable Change(Guid? id);
    }

    public class CurrentTenant : AsyncLocalId, ICurrentTenant, ISingletonDependency
    {
    }
}

namespace Volo.Abp
{
    /// <summary>
    /// An id of the current async flow (the tenant, the user), changed for a scope and then restored.
    /// </summary>
    public abstract class AsyncLocalId
    {
        private readonly AsyncLocal<Guid?> _id = new AsyncLocal<Guid?>();

        public Guid? Id => _id.Value;

        public IDisposable Change(Guid? id)
        {
            var parent = _id.Value;
            _id.Value = id;
            return new DisposeAction(() => _id.Value = parent);
        }
    }
}
