using System;
using System.Linq;
using System.Reflection;

namespace Controllers
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// bootstrap-table's server-side query: keeps the items where the text of a public property
        /// contains search, ignoring case; sorts by the property named by sort, descending where order
        /// is "desc"; then skips offset items and takes limit.
        /// </summary>
        public static IQueryable<T> Search<T>(this IQueryable<T> query, string sort, string order, int offset, int limit, string search)
        {
            var properties = typeof(T).GetProperties();
            if (!string.IsNullOrEmpty(search))
            {
                query = query.Where(item => properties.Any(p => Convert.ToString(p.GetValue(item)).Contains(search, StringComparison.OrdinalIgnoreCase)));
            }
            if (!string.IsNullOrEmpty(sort))
            {
                var property = typeof(T).GetProperty(sort, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                query = order == "desc" ? query.OrderByDescending(item => property.GetValue(item)) : query.OrderBy(item => property.GetValue(item));
            }
            return query.Skip(offset).Take(limit);
        }
    }
}
