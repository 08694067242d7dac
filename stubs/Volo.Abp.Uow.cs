// Stand-in for Volo.Abp.Uow (ABP's unit of work), which NuGet does not serve here.
// The attribute opens no transaction: the in-memory store writes at once.
using System;

namespace Volo.Abp.Uow
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Interface)]
    public class UnitOfWorkAttribute : Attribute
    {
    }
}
