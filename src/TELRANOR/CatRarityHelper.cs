/*
 * Draws cat and feature rarities by weight through Weighter.PickOne. Cat weights come from the
 * common game settings and are read once, when the static constructor first runs; feature weights
 * come from the luck factor and are rebuilt whenever its LuckyRarity differs from the one last
 * seen. Both draws refill one shared list, and PickFeatureRarity turns a drawn feature cap into
 * the highest offered rarity that stays within it.
 */
using System.Collections.Generic;

namespace TELRANOR
{
    public static class CatRarityHelper
    {
        private static int[] standardRarityScores;

        /// <summary>
        /// LuckyRarity as it was at the last feature-table build; a mismatch triggers a rebuild.
        /// </summary>
        private static CatRarity lastLuckyRarity;
        private static Dictionary<CatRarity, WeightedRarity> featureWeightedRaritiesDictionary;
        private static Dictionary<CatRarity, WeightedRarity> catWeightedRaritiesDictionary;

        /// <summary>
        /// Scratch list shared by both draws and cleared before each fill, so its contents hold
        /// only until the next draw.
        /// </summary>
        private static List<WeightedRarity> weightedRarities;

        /// <summary>
        /// Runs on first use of the class and reads GameEntry.Instance, so the game entry must
        /// exist before any rarity is picked.
        /// </summary>
        static CatRarityHelper()
        {
            weightedRarities = new List<WeightedRarity>();

            InitCatWeightedRaritiesDictionary();
            PrepareFeatureWeightedRaritiesDictionary();
        }

        public static CatRarity PickFeatureRarity(params CatRarity[] availableRarities)
        {
            PrepareWeightedRaritiesDictionaryIfNeeded();
            CatRarity maxRarity = GetFeatureMaxRarity();
            // A is the fallback, returned when no offered rarity lies above A and within the cap,
            // including for an empty array.
            var minRarity = CatRarity.A;
            foreach(var rarity in availableRarities)
            {
                // Keeps the highest qualifying rarity regardless of array order: with B, D and F
                // offered and a cap of D, B replaces A, D replaces B and F is over the cap, so D
                // is returned.
                if(rarity > minRarity && rarity <= maxRarity)
                    minRarity = rarity;
            }

            return minRarity;
        }

        public static CatRarity GetCatMaxRarity()
        {
            // Draws over all six settings weights A to F; they are never reloaded after the static
            // constructor.
            weightedRarities.Clear();
            weightedRarities.Add(catWeightedRaritiesDictionary[CatRarity.A]);
            weightedRarities.Add(catWeightedRaritiesDictionary[CatRarity.B]);
            weightedRarities.Add(catWeightedRaritiesDictionary[CatRarity.C]);
            weightedRarities.Add(catWeightedRaritiesDictionary[CatRarity.D]);
            weightedRarities.Add(catWeightedRaritiesDictionary[CatRarity.E]);
            weightedRarities.Add(catWeightedRaritiesDictionary[CatRarity.F]);

            return Weighter.PickOne(weightedRarities).Rarity;
        }

        private static void InitCatWeightedRaritiesDictionary()
        {
            catWeightedRaritiesDictionary = new Dictionary<CatRarity, WeightedRarity>();
            var gameSetting = GameEntry.Instance.gameSettingCommon;
            catWeightedRaritiesDictionary[CatRarity.A] = new WeightedRarity(CatRarity.A, gameSetting.rarityWeightA);
            catWeightedRaritiesDictionary[CatRarity.B] = new WeightedRarity(CatRarity.B, gameSetting.rarityWeightB);
            catWeightedRaritiesDictionary[CatRarity.C] = new WeightedRarity(CatRarity.C, gameSetting.rarityWeightC);
            catWeightedRaritiesDictionary[CatRarity.D] = new WeightedRarity(CatRarity.D, gameSetting.rarityWeightD);
            catWeightedRaritiesDictionary[CatRarity.E] = new WeightedRarity(CatRarity.E, gameSetting.rarityWeightE);
            catWeightedRaritiesDictionary[CatRarity.F] = new WeightedRarity(CatRarity.F, gameSetting.rarityWeightF);
        }

        private static void PrepareFeatureWeightedRaritiesDictionary()
        {
            // The dictionary is kept across rebuilds and its five entries overwritten.
            if(featureWeightedRaritiesDictionary == null)
            {
                featureWeightedRaritiesDictionary = new Dictionary<CatRarity, WeightedRarity>();
            }
            var luckyFactor = GameEntry.Instance.luckyFactor;
            featureWeightedRaritiesDictionary[CatRarity.A] = new WeightedRarity(CatRarity.A, luckyFactor.LuckyWeightA);
            featureWeightedRaritiesDictionary[CatRarity.B] = new WeightedRarity(CatRarity.B, luckyFactor.LuckyWeightB);
            featureWeightedRaritiesDictionary[CatRarity.C] = new WeightedRarity(CatRarity.C, luckyFactor.LuckyWeightC);
            featureWeightedRaritiesDictionary[CatRarity.D] = new WeightedRarity(CatRarity.D, luckyFactor.LuckyWeightD);
            featureWeightedRaritiesDictionary[CatRarity.E] = new WeightedRarity(CatRarity.E, luckyFactor.LuckyWeightE);

            // Recorded after the weights, so the next check compares against the luck factor just
            // read.
            lastLuckyRarity = luckyFactor.LuckyRarity;
        }

        private static void PrepareWeightedRaritiesDictionaryIfNeeded()
        {
            // Only a change of LuckyRarity triggers a rebuild; otherwise the LuckyWeight values
            // are reused as last read.
            if(lastLuckyRarity != GameEntry.Instance.luckyFactor.LuckyRarity)
            {
                PrepareFeatureWeightedRaritiesDictionary();
            }
        }

        /// <summary>
        /// The feature table has no F entry, so the drawn cap, and with it PickFeatureRarity's
        /// result, is never F.
        /// </summary>
        private static CatRarity GetFeatureMaxRarity()
        {
            PrepareWeightedRaritiesDictionaryIfNeeded();
            weightedRarities.Clear();
            weightedRarities.Add(featureWeightedRaritiesDictionary[CatRarity.A]);
            weightedRarities.Add(featureWeightedRaritiesDictionary[CatRarity.B]);
            weightedRarities.Add(featureWeightedRaritiesDictionary[CatRarity.C]);
            weightedRarities.Add(featureWeightedRaritiesDictionary[CatRarity.D]);
            weightedRarities.Add(featureWeightedRaritiesDictionary[CatRarity.E]);

            return Weighter.PickOne(weightedRarities).Rarity;
        }

        /// <summary>
        /// Rarity-weight pair handed to Weighter through IWeighted; both fields are set only in the
        /// constructor.
        /// </summary>
        private struct WeightedRarity : IWeighted
        {
            private float weight;
            private CatRarity rarity;

            public WeightedRarity(CatRarity rarity, float weight)
            {
                this.weight = weight;
                this.rarity = rarity;
            }

            public float Weight { get { return this.weight; } }
            public CatRarity Rarity { get { return this.rarity; } }
        }
    }
}
