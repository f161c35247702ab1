/*
 * Returns the first element that matches the predicate, stopping there. No match or an empty
 * sequence yields default(T), such as null.
 */
using System;
using System.Collections.Generic;

namespace ScageBusinessLibrary.Shared
{
    public static class FindFirstExtension
    {
        public static T FindFirst<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
        {
            foreach(var element in enumerable)
            {
                if (predicate(element))
                    return element;
            }
            return default;
        }
    }
}
