/*
 * Shared static database naming settings: a settable table prefix and schema, and a fixed
 * connection string name.
 */
using Volo.Abp.Data;

namespace Jalrinix.WorkList
{
    public static class WorkListDbProperties
    {
        public static string DbTablePrefix { get; set; } = "App";

        public static string DbSchema { get; set; } = null;

        public const string ConnectionStringName = "WorkList";
    }
}
