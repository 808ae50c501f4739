/*
 * Picks the text that describes the current cat sort, from one normal and one inversed string per
 * sort mode set in the Inspector. GetCurrentValue packs mode and order into a single int, while
 * GetString reads both settings straight from player data instead of unpacking the value it is
 * given.
 */
using FMod;
using UnityEngine;

namespace TELRANOR
{
    public class CatSortOrderDecriptionDisplayer : ValueDisplayer<int>
    {
        [Header("Time")]
        [SerializeField]
        private string timeNormal;
        [SerializeField]
        private string timeInversed;


        [Header("Favorite")]
        [SerializeField]
        private string favoriteNormal;
        [SerializeField]
        private string favoriteInversed;


        [Header("Rarity")]
        [SerializeField]
        private string rarityNormal;
        [SerializeField]
        private string rarityInversed;


        [Header("Name")]
        [SerializeField]
        private string nameNormal;
        [SerializeField]
        private string nameInversed;

        private PlayerData playerData;

        public void Awake()
        {
            playerData = GameEntry.Instance.playerDataObject.Data;
        }

        protected override string GetString(int value)
        {
            int sortOrder = playerData.catSortOrder;

            // A positive order selects the normal string and any other order the inversed one; a
            // mode with no case here falls through and throws.
            switch (playerData.catSortMode)
            {
                case CatListSorting.SortMode.Time:
                    return sortOrder > 0 ? timeNormal : timeInversed;
                case CatListSorting.SortMode.Favorite:
                    return sortOrder > 0 ? favoriteNormal : favoriteInversed;
                case CatListSorting.SortMode.Rarity:
                    return sortOrder > 0 ? rarityNormal : rarityInversed;
                case CatListSorting.SortMode.Name:
                    return sortOrder > 0 ? nameNormal : nameInversed;
            }

            throw new System.InvalidOperationException();
        }

        protected override int GetCurrentValue()
        {
            // Mode index plus one, times 1000, plus the order: mode index 2 with order -1 gives
            // 2999 and with order 1 gives 3001, so changing either setting changes the value.
            return playerData.catSortOrder + (((int)playerData.catSortMode + 1) * 1000);
        }
    }
}
