// Replaces the wall-design program's business library (KReaBusinessLibrary): its collection helper.
using System;
using System.Collections.Generic;

namespace KReaBusinessLibrary
{
    public static class Extensions
    {
        /// <summary>
        /// Runs the action on each item, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }
    }
}
