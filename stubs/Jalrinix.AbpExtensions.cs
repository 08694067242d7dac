// Stand-in for the maker's modules Jalrinix.AbpExtensions.Core and Jalrinix.AbpExtensions.Users,
// which NuGet does not serve here: the modules, and entity keys held as JSON strings (System.Text.Json).
using System.Collections.Generic;
using System.Text.Json;
using Volo.Abp.Modularity;

namespace Jalrinix.AbpExtensions.Core
{
    public class HdAbpExtensionCoreModule : AbpModule
    {
    }
}

namespace Jalrinix.AbpExtensions.Users
{
    public class HdAbpExtensionsUsersModule : AbpModule
    {
    }
}

namespace Jalrinix.AbpExtensions.Core.EntityExtensions
{
    public static class EntityTypeHelper
    {
        /// <summary>
        /// The key parts as one JSON string, in the dictionary's order.
        /// </summary>
        public static string GetString(this Dictionary<string, object> dictionary)
        {
            return JsonSerializer.Serialize(dictionary);
        }

        /// <summary>
        /// Reads back what GetString wrote; malformed text throws.
        /// </summary>
        public static T GetEntityType<T>(string entityId)
        {
            return JsonSerializer.Deserialize<T>(entityId);
        }
    }

    /// <summary>
    /// An entity that attachments and other modules address by a string id.
    /// </summary>
    public interface IHasEntityId
    {
        string GetEntityId();
    }

    /// <summary>
    /// An entity whose string id combines several keys.
    /// </summary>
    public interface IHasExtraEntityId
    {
        string GetEntityId();
    }

    public class EntityTypeDto
    {
        public EntityTypeDto(string entityTypeName, string entityId)
        {
            EntityTypeName = entityTypeName;
            EntityId = entityId;
        }

        public string EntityTypeName { get; set; }

        public string EntityId { get; set; }
    }
}
