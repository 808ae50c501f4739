/*
 * Derives a cat's rarity and numeric rarity score from its gene. A static constructor builds a
 * score for each rarity once per run, equal to the E weight divided by that rarity's weight from
 * the game settings, so GameEntry must be ready before this class is first used. Each counted
 * feature contributes the score of its rarest switched-on variant. The gene's rarity is the rarest
 * of these.
 */
using System.Collections.Generic;

namespace TELRANOR
{
    public static class GeneRarityComputer
    {
        private static bool inited;
        private static Dictionary<CatRarity, float> featureRarityScores;

        static GeneRarityComputer() {
            Init();
        }

        public static void FillRarityAndRarityScore(CatData catData) {
            var geneRarity = ComputeRarityAndRarityScore(catData.Gene);

            catData.rarityScore = geneRarity.rarityScore;
            catData.rarity = geneRarity.rarity;
        }

        public static GeneRarity ComputeRarityAndRarityScore(Gene gene) {
            var result = new GeneRarity();

            var featuresCount = 0;
            float rarityScoreSum = 0;

            CatRarity rarest = CatRarity.A;
            foreach (var feature in gene) {
                // Features whose pool opts out add nothing to the rarest rarity or to the average.
                if (feature.featureVariantsPool.countAsCatRarity == false) {
                    continue;
                }

                var featureRarity = GetFeatureRarity(feature);
                if (featureRarity > rarest) {
                    rarest = featureRarity;
                }

                featuresCount += 1;
                rarityScoreSum += featureRarityScores[featureRarity];
            }

            // The average score times 1000, truncated, is added to a lead of 10000 per rarity
            // step. Example: if the rarest rarity converts to 2 and the average is 0.25, the score
            // is 30000 + 250 = 30250.
            result.rarityScoreComponent = (int)(rarityScoreSum / featuresCount * 1000);
            result.rarityScoreLead = ((int)rarest + 1) * 10000;
            result.rarityScore = result.rarityScoreLead + result.rarityScoreComponent;
            result.rarity = rarest;

            return result;
        }

        private static void Init() {
            InitFeatureRarityScores();

            inited = true;
        }

        private static void InitFeatureRarityScores() {
            featureRarityScores = new Dictionary<CatRarity, float>();

            var gameSettingCommon = GameEntry.Instance.gameSettingCommon;
            var rarestWeight = gameSettingCommon.GetRarityWeight(CatRarity.E);
            SetFeatureRarityScore(CatRarity.A, rarestWeight);
            SetFeatureRarityScore(CatRarity.B, rarestWeight);
            SetFeatureRarityScore(CatRarity.C, rarestWeight);
            SetFeatureRarityScore(CatRarity.D, rarestWeight);
            SetFeatureRarityScore(CatRarity.E, rarestWeight);
            SetFeatureRarityScore(CatRarity.F, rarestWeight);
        }

        private static void SetFeatureRarityScore(CatRarity catRarity, float rarestWeight) {
            // Example: with weight 8 for this rarity and 2 for E the score is 0.25, and equal
            // weights give 1.
            featureRarityScores[catRarity] = rarestWeight / GameEntry.Instance.gameSettingCommon.GetRarityWeight(catRarity);
        }

        /// <summary>
        /// Starts at A, so a feature with neither variant on counts as A.
        /// </summary>
        private static CatRarity GetFeatureRarity(Feature feature) {
            var featureRarity = CatRarity.A;

            if (feature.variantA.isOn) {
                featureRarity = feature.variantA.rarity;
            }

            if (feature.variantB.isOn && feature.variantB.rarity > featureRarity) {
                featureRarity = feature.variantB.rarity;
            }

            return featureRarity;
        }

        public struct GeneRarity
        {
            public CatRarity rarity;
            public int rarityScoreComponent;
            public int rarityScoreLead;
            public int rarityScore;
        }
    }
}
