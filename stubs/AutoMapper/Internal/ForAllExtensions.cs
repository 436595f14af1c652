// Stands in for AutoMapper.Internal's ForAll extension of older AutoMapper releases, which
// AutoMapper 14 (the version this project uses) no longer has: runs the action on each item.
using System;
using System.Collections.Generic;

namespace AutoMapper.Internal
{
    public static class ForAllExtensions
    {
        public static void ForAll<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }
    }
}
