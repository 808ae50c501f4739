using System;
using System.Collections.Generic;

namespace TELRANOR
{
    public static class CatListSorting
    {
        public enum SortMode
        {
            Time,
            Favorite,
            Rarity,
            Name
        }

        static Dictionary<SortMode, CatCompare> comparisonMethods = new Dictionary<SortMode, CatCompare>
        {
            { SortMode.Time, TimeCompare },
            { SortMode.Favorite, FavouriteCompare },
            { SortMode.Name, NameCompare },
            { SortMode.Rarity, RarityCompare },
        };

        static CatCompare secondaryCompare = NameCompare;
        static CatCompare thirdCompare = TimeCompare;

        public static string ToFriendlyString(this SortMode sortMode)
        {
            switch (sortMode)
            {
                case SortMode.Time:
                    return "Time";
                case SortMode.Favorite:
                    return "Favourite";
                case SortMode.Rarity:
                    return "Rarity";
                case SortMode.Name:
                    return "Name";
                default:
                    throw new NotImplementedException();
            }
        }

        public delegate int CatCompare(CatData x, CatData y);

        public struct CatComparer : IComparer<CatData>
        {
            int sortOrder;

            CatCompare catCompare;

            public CatComparer(SortMode sortMode, int sortOrder)
            {
                this.sortOrder = sortOrder;

                catCompare = comparisonMethods[sortMode];
            }

            public int Compare(CatData x, CatData y)
            {
                var result = catCompare(x, y);

                if (result == 0 && catCompare != secondaryCompare)
                {
                    result = secondaryCompare(x, y);
                }

                if (result == 0 && catCompare != thirdCompare)
                {
                    result = thirdCompare(x, y);
                }

                return result * sortOrder;
            }
        }

        static int TimeCompare(CatData x, CatData y)
        {
            if (y.createdTime > x.createdTime)
            {
                return 1;
            }
            else if (y.createdTime == x.createdTime)
            {
                return 0;
            }

            return -1;
        }

        static int FavouriteCompare(CatData x, CatData y)
        {
            if (x.IsFavourited)
            {
                if (y.IsFavourited)
                {
                    return 0;
                }

                return -1;
            }
            else
            {
                if (y.IsFavourited)
                {
                    return 1;
                }

                return 0;
            }
        }

        static int NameCompare(CatData x, CatData y)
        {
            return string.Compare(x.Name, y.Name, true);
        }

        static int RarityCompare(CatData x, CatData y)
        {
            if (x.rarity == CatRarity.F)
            {
                if (y.rarity == CatRarity.F)
                {
                    return y.createdTime.CompareTo(x.createdTime);
                }

                return -1;
            }

            if (y.rarity == CatRarity.F)
            {
                return 1;
            }

            return y.rarityScore - x.rarityScore;
        }
    }
}
