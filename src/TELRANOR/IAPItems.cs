/*
 * Maps in-game purchase items to store product ids, which are string constants. GetItemId converts
 * the serialized Item enum. GetCoinsPackIAPId and GetLuckyItemIAPId convert zero-based pack
 * indices, the same indices PurchaseResultHandler uses when a purchase completes. Each method
 * throws ArgumentOutOfRangeException for any value it does not map.
 */
using System;

namespace TELRANOR
{
    public static class IAPItems
    {
        public const string RemoveAdsId     = "catumlab_removeads";
        public const string CoinsPack_1_Id  = "CatumLab_CoinsPack_1";
        public const string CoinsPack_2_Id  = "CatumLab_CoinsPack_2";
        public const string CoinsPack_3_Id  = "CatumLab_CoinsPack_3";
        public const string LuckyPack_1_Id  = "CatumLab_LuckyPack_1";
        public const string LuckyPack_2_Id  = "CatumLab_LuckyPack_2";
        public const string LuckyPack_3_Id  = "CatumLab_LuckyPack_3";
        public const string LuckyPack_4_Id  = "CatumLab_LuckyPack_4";

        /// <summary>
        /// Unity serializes enum fields by integer value, so inserting or reordering members
        /// changes which item existing inspector settings point to.
        /// </summary>
        [Serializable]
        public enum Item
        {
            RemoveAds,
            CoinsPack_1,
            CoinsPack_2,
            CoinsPack_3,
            LuckyPack_1,
            LuckyPack_2,
            /// <summary>
            /// No member maps to LuckyPack_4_Id; that id is reached only through
            /// GetLuckyItemIAPId(3) or the constant itself.
            /// </summary>
            LuckyPack_3,
        }



        public static string GetCoinsPackIAPId(int coinsPackid)
        {
            // Indices are zero-based: 0 gives CoinsPack_1_Id.
            switch (coinsPackid)
            {
                case 0: return CoinsPack_1_Id;
                case 1: return CoinsPack_2_Id;
                case 2: return CoinsPack_3_Id;
            }

            throw new ArgumentOutOfRangeException("coinsPackid");
        }

        public static string GetLuckyItemIAPId(int luckyPackId)
        {
            switch (luckyPackId)
            {
                case 0: return LuckyPack_1_Id;
                case 1: return LuckyPack_2_Id;
                case 2: return LuckyPack_3_Id;
                case 3: return LuckyPack_4_Id;
            }

            throw new ArgumentOutOfRangeException("luckyPackId");
        }

        public static string GetItemId(Item item)
        {
            switch (item)
            {
                case Item.RemoveAds:    return RemoveAdsId;
                case Item.CoinsPack_1:  return CoinsPack_1_Id;
                case Item.CoinsPack_2:  return CoinsPack_2_Id;
                case Item.CoinsPack_3:  return CoinsPack_3_Id;
                case Item.LuckyPack_1:  return LuckyPack_1_Id;
                case Item.LuckyPack_2:  return LuckyPack_2_Id;
                case Item.LuckyPack_3:  return LuckyPack_3_Id;
            }

            throw new ArgumentOutOfRangeException("item");
        }
    }
}
