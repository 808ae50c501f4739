using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    public static class ListHelper
    {
        public static void CorrectNullList<T>(ref List<T> list)
        {
            if (list == null)
            {
                list = new List<T>();
            }
        }

        public static T GetRandomItem<T>(this IList<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }

        /// <summary>
        /// Example: items with ids 3 and 7 give a dictionary with keys 3 and 7. A repeated id throws.
        /// </summary>
        public static Dictionary<TKey, T> ToDictionary<TKey, T>(this List<T> list) where T : IUnique<TKey>
        {
            var dictionary = new Dictionary<TKey, T>();
            foreach (T item in list)
            {
                dictionary.Add(item.Id, item);
            }
            return dictionary;
        }

        /// <summary>
        /// The form for string ids, callable without type arguments.
        /// </summary>
        public static Dictionary<string, T> ToDictionary<T>(this List<T> list) where T : IUnique<string>
        {
            return ToDictionary<string, T>(list);
        }
    }
}
