// Stand-in for Volo.Abp.Specifications (ABP's specification pattern), which NuGet does not serve here.
using System;
using System.Linq.Expressions;

namespace Volo.Abp.Specifications
{
    public abstract class Specification<T>
    {
        /// <summary>
        /// The condition as an expression, for a query's Where.
        /// </summary>
        public abstract Expression<Func<T, bool>> ToExpression();
    }
}
