namespace Jalrinix.WorkList.ListSharePool
{
    /// <summary>
    /// 共享审核结果
    /// </summary>
    public enum AuditListShareResultState
    {
        /// <summary>
        /// 同意
        /// </summary>
        Apply = 1
    }
}
