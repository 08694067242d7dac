/*
 * Pairs one SopObject kind with a Guid; both properties are freely settable.
 */
using System;

namespace Jalrinix.WorkList.Sops
{
    /// <summary>
    /// SOP 关联对象的类型与标识
    /// </summary>
    public class ObjectTypeId
    {
        public SopObject SopObject { get; set; }

        public Guid SopObjectId { get; set; }
    }
}
