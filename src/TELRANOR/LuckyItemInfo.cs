/*
 * Settings for a lucky item: the rarity granted, the number of cats, and the total collects spread
 * across them.
 */
using System;

namespace TELRANOR
{
    [Serializable]
    public class LuckyItemInfo
    {
        public CatRarity rarity;
        public int catsCount;
        public int collectsCount;
    }
}
