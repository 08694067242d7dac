/*
 * Provides two helpers for the in-memory repositories: string-based dynamic sorting followed by
 * paging, and a substring test in which a null text never matches.
 */
using System.Linq;
using System.Linq.Dynamic.Core;

namespace Jalrinix.WorkList;

public static class QueryableExtensions
{
    /// <summary>
    /// 按动态排序字符串（为空时按 defaultSorting）排序后分页
    /// </summary>
    public static IQueryable<T> SortAndPage<T>(this IQueryable<T> query, string sorting, string defaultSorting, int skipCount, int maxResultCount)
    {
        // The sorting string is parsed by System.Linq.Dynamic.Core. Skip runs before Take, so
        // skipCount 10 with maxResultCount 5 returns the 11th to 15th rows.
        return query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? defaultSorting : sorting).Skip(skipCount).Take(maxResultCount);
    }

    /// <summary>
    /// 文本包含匹配，null 值不匹配
    /// </summary>
    public static bool Has(this string text, string part)
    {
        // Contains compares ordinally and is case-sensitive. part must not be null, which is why
        // callers test it with IsNullOrEmpty first.
        return text != null && text.Contains(part);
    }
}
