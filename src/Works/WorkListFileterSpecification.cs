/*
 * A specification that matches work lists whose name contains the filter text, or that carry any
 * tag whose text contains it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.WorkList.Works
{
    public class WorkListFileterSpecification : Specification<WorkList>
    {
        public string Filter { get; set; }

        public WorkListFileterSpecification(string filter)
        {
            Filter = filter;
        }
        public override Expression<Func<WorkList, bool>> ToExpression()
        {
            // Returned as an expression rather than a delegate, so a LINQ provider can translate
            // it into a query.
            return (o) =>
            (
                o.Name.Contains(Filter)
            || o.Tags.Any(x => x.Tag.Text.Contains(Filter))
            );
        }
    }
}
