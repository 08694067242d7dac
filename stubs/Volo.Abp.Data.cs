// Stand-in for Volo.Abp.Data (ABP's data package), which NuGet does not serve here:
// extra properties with their SetProperty/GetProperty extensions.
using System;
using System.Collections.Generic;

namespace Volo.Abp.Data
{
    public interface IHasExtraProperties
    {
        ExtraPropertyDictionary ExtraProperties { get; }
    }

    [Serializable]
    public class ExtraPropertyDictionary : Dictionary<string, object>
    {
    }

    public static class HasExtraPropertiesExtensions
    {
        public static TSource SetProperty<TSource>(this TSource source, string name, object value)
            where TSource : IHasExtraProperties
        {
            source.ExtraProperties[name] = value;
            return source;
        }

        /// <summary>
        /// The stored value, or defaultValue when the name was never set.
        /// </summary>
        public static object GetProperty(this IHasExtraProperties source, string name, object defaultValue = null)
        {
            return source.ExtraProperties.TryGetValue(name, out var value) ? value : defaultValue;
        }
    }
}
