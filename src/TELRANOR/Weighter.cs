using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    public static class Weighter
    {
        /// <summary>
        /// Picks an item with a chance in proportion to its weight; items weighing 0 or less are
        /// never picked unless no item weighs more, when the first item comes back.
        /// Example: weights 1 and 3 pick the second item three times in four.
        /// </summary>
        public static T PickOne<T>(List<T> items) where T : IWeighted
        {
            float totalWeight = 0;
            foreach (T item in items)
            {
                totalWeight += Mathf.Max(0, item.Weight);
            }

            float rand = Random.Range(0f, totalWeight);
            T result = items[0];
            foreach (T item in items)
            {
                if (item.Weight <= 0)
                {
                    continue;
                }

                result = item;
                if (rand < item.Weight)
                {
                    break;
                }
                rand -= item.Weight;
            }
            return result;
        }
    }
}
