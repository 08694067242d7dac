/*
 * Holds the WorkList settings group name as a compile-time constant.
 */
namespace Jalrinix.WorkList.Settings;

public static class WorkListSettings
{
    public const string GroupName = "WorkList";
}
