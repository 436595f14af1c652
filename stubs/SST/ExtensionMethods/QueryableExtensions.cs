// Stands in for the maker's LINQ helpers (SST.ExtensionMethods): WhereIf applies a filter only
// when its condition holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SST.ExtensionMethods
{
    public static class QueryableExtensions
    {
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> source, bool condition, Expression<Func<T, bool>> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }

        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }
    }
}
