/*
 * Non-generic ScriptableObject base, so pools of any variant-info type can be held, filled and
 * queried through one set of abstract calls.
 */
using UnityEngine;

namespace TELRANOR
{
    public abstract class FeatureVariantsPoolBase : ScriptableObject
    {
        public abstract void FillFeature(Feature feature);
        public abstract FeatureVariantInfo GetFeatureVariantInfo(FeatureVariant featureVariant);
        public abstract void FillFeatureVariant(FeatureVariant featureVariant);
        public abstract void FillFeatureVariant(FeatureVariant featureVariant, CatRarity catRarity, int variantId);

        /// <summary>
        /// When false, GeneRarityComputer leaves features using this pool out of a gene's rarity.
        /// </summary>
        [Header("Base")]
        public bool countAsCatRarity = true;
    }
}
