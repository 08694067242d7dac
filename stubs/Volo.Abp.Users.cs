// Stand-in for Volo.Abp.Users.Abstractions (ABP's current user), which NuGet does not serve here.
// The host (the example, a test) signs a user in for a scope with Change.
using System;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Users
{
    public interface ICurrentUser
    {
        Guid? Id { get; }

        /// <summary>
        /// Acts as the user (null: nobody) until the result is disposed, then restores the previous one.
        /// </summary>
        IDisposable Change(Guid? id);
    }

    public class CurrentUser : AsyncLocalId, ICurrentUser, ISingletonDependency
    {
    }
}
