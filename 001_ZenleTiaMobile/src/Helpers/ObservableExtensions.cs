/*
 * Extension methods that bulk-edit an ObservableCollection one item at a time, so each change
 * raises its own notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZenleTia.Mobile.Helpers
{
    public static class ObservableExtensions
    {
        public static int RemoveAll<T>(this ObservableCollection<T> coll, System.Func<T, bool> condition)
        {
            // Matches are copied out first because removing while enumerating the collection would
            // throw. Each Remove drops one equal item, so duplicates that match are all removed,
            // and the count of matches is returned.
            var itemsToRemove = coll.Where(condition).ToList();

            foreach (var itemToRemove in itemsToRemove)
            {
                coll.Remove(itemToRemove);
            }

            return itemsToRemove.Count;
        }

        public static void ClearAddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            collection.AddRange(items);
        }

        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var i in items)
            {
                collection.Add(i);
            }
        }

        /// <summary>
        /// Does the same as AddRange.
        /// </summary>
        public static void Concat<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var i in items)
            {
                collection.Add(i);
            }
        }
    }
}
