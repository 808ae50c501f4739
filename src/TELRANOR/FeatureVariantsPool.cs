/*
 * Generic ScriptableObject pool that keeps variant infos of one type in six lists, one per rarity
 * A to F, and fills features from them. The first FillFeature call runs Init, which records which
 * of the A to E lists have entries and numbers every entry in all six lists by its index. Each
 * fill then draws two variants independently, each by picking a rarity from the recorded set and a
 * random entry of that rarity, and switches on only the rarer one. GetFeatureVariantInfo and the
 * index-based FillFeatureVariant turn a stored rarity and variant id back into an info.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    /// <summary>
    /// Describes features (variants) that can be potentially acquired.
    /// </summary>
    public class FeatureVariantsPool<T> : FeatureVariantsPoolBase where T : FeatureVariantInfo
    {
        /// <summary>
        /// An entry's index in its list is its variant id, so reordering or inserting entries
        /// changes which info a stored rarity and id resolve to.
        /// </summary>
        [Header("Common")]
        public List<T> aVariants = new List<T>();
        public List<T> bVariants = new List<T>();
        public List<T> cVariants = new List<T>();
        public List<T> dVariants = new List<T>();
        public List<T> eVariants = new List<T>();
        public List<T> fVariants = new List<T>();

        /// <summary>
        /// Excluded from serialization, so the lazy Init runs again on the first FillFeature after
        /// each load.
        /// </summary>
        [System.NonSerialized]
        private bool inited;

        /// <summary>
        /// Set only in Init, so the one-argument FillFeatureVariant depends on Init having run,
        /// which FillFeature ensures.
        /// </summary>
        private CatRarity[] availableRarities;
        private float rarestWeight;

        /// <summary>
        /// Unity editor validation hook: an empty A list is reported with the pool asset's name but
        /// not blocked.
        /// </summary>
        public void OnValidate() {
            if (aVariants == null || aVariants.Count == 0) {
                Debug.LogErrorFormat("aVariants null or empty, name: {0}", name);
            }
        }

        /// <summary>
        /// Throws ArgumentException for a null feature; otherwise replaces both of its variants
        /// with newly created ones.
        /// </summary>
        public override void FillFeature(Feature feature) {
            if (feature == null) {
                throw new System.ArgumentException();
            }

            if (!inited) {
                Init();
            }

            // The two draws are independent, so both variants can share a rarity and even the same
            // info.
            try {
                feature.variantA = GetRandomFeatureVariant();
                feature.variantB = GetRandomFeatureVariant();
                SwitchVariants(feature);
            } catch (System.Exception e) {
                // Logs which pool asset failed, then throws again so the caller still sees the
                // failure.
                Debug.LogErrorFormat("Failed to GetRandomFeature, pool: {0}", name);
                throw e;
            }
        }

        /// <summary>
        /// Uses the rarity and variantId already stored on the variant and needs no Init; a rarity
        /// outside A to F throws NotImplementedException carrying the pool name.
        /// </summary>
        public override FeatureVariantInfo GetFeatureVariantInfo(FeatureVariant featureVariant) {
            List<T> featureVariants;
            switch (featureVariant.rarity) {
                case CatRarity.A:
                    featureVariants = aVariants;
                    break;
                case CatRarity.B:
                    featureVariants = bVariants;
                    break;
                case CatRarity.C:
                    featureVariants = cVariants;
                    break;
                case CatRarity.D:
                    featureVariants = dVariants;
                    break;
                case CatRarity.E:
                    featureVariants = eVariants;
                    break;
                case CatRarity.F:
                    featureVariants = fVariants;
                    break;
                default:
                    throw new System.NotImplementedException(name);
            }

            // An id outside the list throws from the indexer; the pool name is logged and the
            // exception rethrown as is.
            try {
                return featureVariants[featureVariant.variantId];
            } catch (System.Exception) {
                Debug.LogError(name);

                throw;
            }
        }

        /// <summary>
        /// Picks a rarity through CatRarityHelper from the rarities Init found non-empty, then a
        /// random entry from that rarity's list.
        /// </summary>
        public override void FillFeatureVariant(FeatureVariant featureVariant) {
            if (featureVariant == null) {
                throw new System.ArgumentException();
            }

            var rarity = CatRarityHelper.PickFeatureRarity(availableRarities);
            var featureVariantInfo = GetRandomFeatureVariantInfo(rarity);

            FillFeatureVariant(featureVariant, rarity, featureVariantInfo);
        }

        /// <summary>
        /// Rebuilds a variant from a known rarity and list index; an index outside the list throws
        /// ArgumentOutOfRangeException from the list indexer.
        /// </summary>
        public override void FillFeatureVariant(FeatureVariant featureVariant, CatRarity rarity, int variantId) {
            FeatureVariantInfo featureVariantInfo;
            switch (rarity) {
                case CatRarity.A:
                    featureVariantInfo = aVariants[variantId];
                    break;
                case CatRarity.B:
                    featureVariantInfo = bVariants[variantId];
                    break;
                case CatRarity.C:
                    featureVariantInfo = cVariants[variantId];
                    break;
                case CatRarity.D:
                    featureVariantInfo = dVariants[variantId];
                    break;
                case CatRarity.E:
                    featureVariantInfo = eVariants[variantId];
                    break;
                case CatRarity.F:
                    featureVariantInfo = fVariants[variantId];
                    break;
                default:
                    throw new System.NotImplementedException();
            }

            FillFeatureVariant(featureVariant, rarity, featureVariantInfo);
        }

        /// <summary>
        /// The id is copied from the info, which Init set to the info's list index, so after Init
        /// it equals the index used to find it.
        /// </summary>
        private void FillFeatureVariant(FeatureVariant featureVariant, CatRarity rarity, FeatureVariantInfo featureVariantInfo) {
            featureVariant.featureVariantInfo = featureVariantInfo;
            featureVariant.rarity = rarity;
            featureVariant.variantId = featureVariantInfo.variantId;
        }

        /// <summary>
        /// Leaves exactly one variant on: the higher rarity, with ties going to variant A. Example:
        /// A at C and B at E turns B on and A off.
        /// </summary>
        private static void SwitchVariants(Feature feature) {
            if (feature.variantA.rarity >= feature.variantB.rarity) {
                feature.variantA.isOn = true;
                feature.variantB.isOn = false;
            } else if (feature.variantA.rarity < feature.variantB.rarity) {
                feature.variantA.isOn = false;
                feature.variantB.isOn = true;
            }
        }

        private FeatureVariant GetRandomFeatureVariant() {
            var result = new FeatureVariant();

            FillFeatureVariant(result);

            return result;
        }

        /// <summary>
        /// Only A to E are handled here; Init never offers F to the rarity pick.
        /// </summary>
        private FeatureVariantInfo GetRandomFeatureVariantInfo(CatRarity rarity) {
            FeatureVariantInfo result;
            switch (rarity) {
                case CatRarity.A:
                    result = aVariants.GetRandomItem();
                    break;
                case CatRarity.B:
                    result = bVariants.GetRandomItem();
                    break;
                case CatRarity.C:
                    result = cVariants.GetRandomItem();
                    break;
                case CatRarity.D:
                    result = dVariants.GetRandomItem();
                    break;
                case CatRarity.E:
                    result = eVariants.GetRandomItem();
                    break;
                default:
                    throw new System.NotImplementedException();
            }

            return result;
        }

        /// <summary>
        /// The flag is set last, so if either step throws, Init runs again on the next fill.
        /// </summary>
        private void Init() {
            InitAvailableFeatureRarities();
            AssignFeatureVariantIds();

            inited = true;
        }

        /// <summary>
        /// Adds a rarity only if its list has entries, in A to E order, and never adds F. Example:
        /// non-empty A and C lists give [A, C].
        /// </summary>
        private void InitAvailableFeatureRarities() {
            var allowedRarities = new List<CatRarity>();

            if (aVariants.Count > 0) {
                allowedRarities.Add(CatRarity.A);
                rarestWeight = GameEntry.Instance.gameSettingCommon.rarityWeightA;
            }

            if (bVariants.Count > 0) {
                allowedRarities.Add(CatRarity.B);
                rarestWeight = GameEntry.Instance.gameSettingCommon.rarityWeightB;
            }

            if (cVariants.Count > 0) {
                allowedRarities.Add(CatRarity.C);
                rarestWeight = GameEntry.Instance.gameSettingCommon.rarityWeightC;
            }

            if (dVariants.Count > 0) {
                allowedRarities.Add(CatRarity.D);
                rarestWeight = GameEntry.Instance.gameSettingCommon.rarityWeightD;
            }

            if (eVariants.Count > 0) {
                allowedRarities.Add(CatRarity.E);
                rarestWeight = GameEntry.Instance.gameSettingCommon.rarityWeightE;
            }

            availableRarities = allowedRarities.ToArray();
        }

        /// <summary>
        /// All six lists, F included, are numbered, so index-based lookups also work for F entries.
        /// </summary>
        private void AssignFeatureVariantIds() {
            AssignFeatureVariantIds(aVariants);
            AssignFeatureVariantIds(bVariants);
            AssignFeatureVariantIds(cVariants);
            AssignFeatureVariantIds(dVariants);
            AssignFeatureVariantIds(eVariants);
            AssignFeatureVariantIds(fVariants);
        }

        private void AssignFeatureVariantIds(List<T> featureVariantInfoList) {
            for (var i = 0; i < featureVariantInfoList.Count; i++) {
                featureVariantInfoList[i].variantId = i;
            }
        }
    }
}
