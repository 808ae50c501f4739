/*
 * Ties a rarity range to the exact collects count at which it applies.
 */
using System;
using UnityEngine;

namespace TELRANOR
{
    [Serializable]
    public struct LuckEvent
    {
        public string name;

        public CatRarity catRarityMin;
        public CatRarity catRarityMax;

        public int collectsCount;

        public CatRarity GetRarity()
        {
            // The int overload of Random.Range excludes its maximum, so adding 1 makes
            // catRarityMax reachable.
            return (CatRarity)UnityEngine.Random.Range((int)catRarityMin, (int)catRarityMax + 1);
        }
    }
}
