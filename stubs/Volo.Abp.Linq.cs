// Stand-in for the async query executer of Volo.Abp.Ddd.Domain, which NuGet does not serve here;
// the in-memory store runs the query at once.
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Linq
{
    public interface IAsyncQueryableExecuter
    {
        Task<bool> AnyAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default);
    }

    public class AsyncQueryableExecuter : IAsyncQueryableExecuter, ISingletonDependency
    {
        public Task<bool> AnyAsync<T>(IQueryable<T> queryable, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(queryable.Any());
        }
    }
}
