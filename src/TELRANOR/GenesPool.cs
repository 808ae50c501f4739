/*
 * A ScriptableObject asset holding one FeatureVariantsPoolBase per gene feature, from skin and
 * wings through claws and sound. It links a Gene's features to these pools once. After that it
 * either fills unsealed features from the pools when creating a gene, or looks up each variant's
 * info through them. It also enumerates its pools in the same order they are linked, and can clone
 * a gene by copying its variants feature by feature.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    /// <summary>
    /// Listed in the Unity Create Asset menu as TELRANOR/GenePool.
    /// </summary>
    [CreateAssetMenu(fileName = "GenePool", menuName = "TELRANOR/GenePool")]
    public class GenesPool : ScriptableObject, IEnumerable<FeatureVariantsPoolBase>
    {
        /// <summary>
        /// Each pool field here has a matching line in SetFeatureVariantsPoolsIfNeeded and in
        /// GetEnumerator; a new pool needs both, or genes get no pool for it and enumeration leaves
        /// it out.
        /// </summary>
        [Header("Skin")]
        public FeatureVariantsPoolBase skinBackgroundColorsPool;
        public FeatureVariantsPoolBase skinColorsPool;
        public FeatureVariantsPoolBase skinMaterialsPool;

        [Header("Wing")]
        public FeatureVariantsPoolBase wingShapesPool;
        public FeatureVariantsPoolBase wingMaterialSkinsPool;
        public FeatureVariantsPoolBase wingMaterialBonesPool;
        public FeatureVariantsPoolBase wingColorSkinsPool;
        public FeatureVariantsPoolBase wingColorBonesPool;

        [Header("Tail Accessory")]
        public FeatureVariantsPoolBase tailAccessoryShapesPool;
        public FeatureVariantsPoolBase tailAccessoryColorsPool;

        [Header("Tail")]
        public FeatureVariantsPoolBase tailShapesPool;
        public FeatureVariantsPoolBase tailColorsPool;
        public FeatureVariantsPoolBase tailMaterialsPool;
        public FeatureVariantsPoolBase tailDifferentSkinsPool;
        public FeatureVariantsPoolBase tailGlowColorsPool;

        [Header("Body")]
        public FeatureVariantsPoolBase bodyShapesPool;

        [Header("Belly")]
        public FeatureVariantsPoolBase bellyColorsPool;
        public FeatureVariantsPoolBase bellyMaterialsPool;

        [Header("Cheeks")]
        public FeatureVariantsPoolBase cheeksShapesPool;

        [Header("Ears")]
        public FeatureVariantsPoolBase earsShapesPool;
        public FeatureVariantsPoolBase earsInSideMaterialsPool;
        public FeatureVariantsPoolBase earsInsideColorsPool;

        [Header("Hair")]
        public FeatureVariantsPoolBase hairShapesPool;

        [Header("Eyebrows")]
        public FeatureVariantsPoolBase eyebrowsShapesPool;
        public FeatureVariantsPoolBase eyebrowsColorsPool;
        public FeatureVariantsPoolBase eyebrowsMaterialsPool;

        [Header("Eyes")]
        public FeatureVariantsPoolBase eyeShapesPool;
        public FeatureVariantsPoolBase eyeMaterialBigsPool;
        public FeatureVariantsPoolBase eyeColorBigsPool;
        public FeatureVariantsPoolBase eyeColorSmallsPool;

        [Header("Mouth")]
        public FeatureVariantsPoolBase mouthShapesPool;

        [Header("Nose")]
        public FeatureVariantsPoolBase noseShapesPool;
        public FeatureVariantsPoolBase noseColorsPool;
        public FeatureVariantsPoolBase noseMaterialsPool;
        public FeatureVariantsPoolBase noseGlowColorsPool;

        [Header("Mustache")]
        public FeatureVariantsPoolBase mustacheShapesPool;
        public FeatureVariantsPoolBase mustacheColorsPool;

        [Header("Neck Accessory")]
        public FeatureVariantsPoolBase neckAccessoryShapesPool;
        public FeatureVariantsPoolBase neckAccessoryColorsPool;

        [Header("Claw")]
        public FeatureVariantsPoolBase clawShapesPool;
        public FeatureVariantsPoolBase clawColorsPool;
        public FeatureVariantsPoolBase clawMaterialsPool;

        [Header("Sound")]
        public FeatureVariantsPoolBase soundsPool;

        /// <summary>
        /// Builds a new gene, or completes presetGene in place and returns that same instance.
        /// Sealed features keep their stored variants and only have their infos looked up; every
        /// other feature is filled afresh by its pool.
        /// </summary>
        public Gene CreateGene(CatRarity catRarity, Gene presetGene = null)
        {
            // The shared lucky factor is set to the requested rarity before any feature is filled
            // and stays set after this returns.
            GameEntry.Instance.luckyFactor.LuckyRarity = catRarity;
            var gene = presetGene != null ? presetGene : new Gene();
            // Pools must be linked before the loop, since both branches go through
            // feature.featureVariantsPool.
            SetFeatureVariantsPoolsIfNeeded(gene);

            foreach (Feature feature in gene) {
                if (feature.isSealed) { // so it fill GeneData from saved gene data
                    SetFeatureVariantsInfo(feature);
                    continue;
                }

                feature.featureVariantsPool.FillFeature(feature);
            }

            // Set before CorrectGene runs, so any later SetFeatureVariantsInfoIfNeeded call on
            // this gene returns at once.
            gene.hasFeatureVariantsInfo = true;
            GeneCorrector.CorrectGene(gene);
            return gene;
        }

        /// <summary>
        /// Flag-guarded entry used, for example, by GeneSuppressor.SuppressGene: the first call
        /// resolves infos, and later calls do nothing.
        /// </summary>
        public void SetFeatureVariantsInfoIfNeeded(Gene gene)
        {
            if (gene.hasFeatureVariantsInfo) {
                return;
            }

            SetFeatureVariantsInfo(gene);
        }

        /// <summary>
        /// Re-resolves the info of both variants of every feature the gene yields, linking pools
        /// first if the gene has none yet.
        /// </summary>
        public void SetFeatureVariantsInfo(Gene gene)
        {
            SetFeatureVariantsPoolsIfNeeded(gene);
            foreach (Feature feature in gene) {
                SetFeatureVariantsInfo(feature);
            }
            // Set after the loop, so the flag means every feature has been resolved.
            gene.hasFeatureVariantsInfo = true;
        }

        /// <summary>
        /// Returns a new Gene whose features receive clones of the source's variants A and B. Only
        /// variants are copied; the new gene's pools, flags and sealing are left as a new Gene has
        /// them.
        /// </summary>
        public Gene CloneGene(Gene gene)
        {
            var newGene = new Gene();

            var currentGeneEnumerator = gene.GetEnumerator();
            var newGeneEnumerator = newGene.GetEnumerator();

            // Infos are resolved on the source before its variants are cloned; the enumerators
            // above have not advanced yet.
            SetFeatureVariantsInfoIfNeeded(gene);

            // Both enumerators walk features in the same order, so the n-th source feature pairs
            // with the n-th copy feature. The loop stops when either runs out, and && leaves the
            // second enumerator unadvanced once the first ends.
            while (currentGeneEnumerator.MoveNext() && newGeneEnumerator.MoveNext()) {
                var feature = currentGeneEnumerator.Current;
                var newFeature = newGeneEnumerator.Current;

                newFeature.variantA = feature.variantA.Clone();
                newFeature.variantB = feature.variantB.Clone();
            }

            return newGene;
        }

        /// <summary>
        /// Asks the feature's pool for the info matching each variant; the pool must already be
        /// linked, or the null pool throws.
        /// </summary>
        public static void SetFeatureVariantsInfo(Feature feature)
        {
            feature.variantA.featureVariantInfo = feature.featureVariantsPool.GetFeatureVariantInfo(feature.variantA);
            feature.variantB.featureVariantInfo = feature.featureVariantsPool.GetFeatureVariantInfo(feature.variantB);
        }

        /// <summary>
        /// Runs once per gene instance because of hasFeatureVariantsPool; pools linked by an
        /// earlier CreateGene or SetFeatureVariantsInfo call are not reassigned, even if this
        /// asset's fields change.
        /// </summary>
        void SetFeatureVariantsPoolsIfNeeded(Gene gene)
        {

            if (gene.hasFeatureVariantsPool) {
                return;
            }

            // Each gene feature gets the pool of the same name, in the same order GetEnumerator
            // yields them.
            gene.skinColorBackground.featureVariantsPool = skinBackgroundColorsPool;
            gene.skinColor.featureVariantsPool = skinColorsPool;
            gene.skinMaterial.featureVariantsPool = skinMaterialsPool;
            gene.wingShape.featureVariantsPool = wingShapesPool;
            gene.wingMaterialSkin.featureVariantsPool = wingMaterialSkinsPool;
            gene.wingMaterialBone.featureVariantsPool = wingMaterialBonesPool;
            gene.wingColorSkin.featureVariantsPool = wingColorSkinsPool;
            gene.wingColorBone.featureVariantsPool = wingColorBonesPool;
            gene.tailAccessoryShape.featureVariantsPool = tailAccessoryShapesPool;
            gene.taillAccessoryColor.featureVariantsPool = tailAccessoryColorsPool;

            gene.tailShape.featureVariantsPool = tailShapesPool;
            gene.tailColor.featureVariantsPool = tailColorsPool;
            gene.tailMaterial.featureVariantsPool = tailMaterialsPool;
            gene.tailDifferentSkin.featureVariantsPool = tailDifferentSkinsPool;
            gene.tailGlowColor.featureVariantsPool = tailGlowColorsPool;

            gene.bodyShape.featureVariantsPool = bodyShapesPool;

            gene.bellyColor.featureVariantsPool = bellyColorsPool;
            gene.bellyMaterial.featureVariantsPool = bellyMaterialsPool;

            gene.cheeksShape.featureVariantsPool = cheeksShapesPool;

            gene.earsShape.featureVariantsPool = earsShapesPool;
            gene.earsInSideMaterial.featureVariantsPool = earsInSideMaterialsPool;
            gene.earsInsideColor.featureVariantsPool = earsInsideColorsPool;
            gene.hairShape.featureVariantsPool = hairShapesPool;
            gene.eyebrowsShape.featureVariantsPool = eyebrowsShapesPool;
            gene.eyebrowsColor.featureVariantsPool = eyebrowsColorsPool;
            gene.eyebrowsMaterial.featureVariantsPool = eyebrowsMaterialsPool;
            gene.eyeShape.featureVariantsPool = eyeShapesPool;
            gene.eyeMaterialBig.featureVariantsPool = eyeMaterialBigsPool;
            gene.eyeColorBig.featureVariantsPool = eyeColorBigsPool;
            gene.eyeColorSmall.featureVariantsPool = eyeColorSmallsPool;
            gene.mouthShape.featureVariantsPool = mouthShapesPool;
            gene.noseShape.featureVariantsPool = noseShapesPool;
            gene.noseColor.featureVariantsPool = noseColorsPool;
            gene.noseMaterial.featureVariantsPool = noseMaterialsPool;
            gene.noseGlowColor.featureVariantsPool = noseGlowColorsPool;
            gene.mustacheShape.featureVariantsPool = mustacheShapesPool;
            gene.mustacheColor.featureVariantsPool = mustacheColorsPool;
            gene.neckAccessoryShape.featureVariantsPool = neckAccessoryShapesPool;
            gene.neckAccessoryColor.featureVariantsPool = neckAccessoryColorsPool;
            gene.clawShape.featureVariantsPool = clawShapesPool;
            gene.clawColor.featureVariantsPool = clawColorsPool;
            gene.clawMaterial.featureVariantsPool = clawMaterialsPool;
            gene.sound.featureVariantsPool = soundsPool;

            gene.hasFeatureVariantsPool = true;
        }

        /// <summary>
        /// Yields all 43 pool fields in declaration order, including any field that holds null.
        /// </summary>
        public IEnumerator<FeatureVariantsPoolBase> GetEnumerator()
        {
            yield return skinBackgroundColorsPool;
            yield return skinColorsPool;
            yield return skinMaterialsPool;
            yield return wingShapesPool;
            yield return wingMaterialSkinsPool;
            yield return wingMaterialBonesPool;
            yield return wingColorSkinsPool;
            yield return wingColorBonesPool;
            yield return tailAccessoryShapesPool;
            yield return tailAccessoryColorsPool;
            yield return tailShapesPool;
            yield return tailColorsPool;
            yield return tailMaterialsPool;
            yield return tailDifferentSkinsPool;
            yield return tailGlowColorsPool;
            yield return bodyShapesPool;
            yield return bellyColorsPool;
            yield return bellyMaterialsPool;
            yield return cheeksShapesPool;
            yield return earsShapesPool;
            yield return earsInSideMaterialsPool;
            yield return earsInsideColorsPool;
            yield return hairShapesPool;
            yield return eyebrowsShapesPool;
            yield return eyebrowsColorsPool;
            yield return eyebrowsMaterialsPool;
            yield return eyeShapesPool;
            yield return eyeMaterialBigsPool;
            yield return eyeColorBigsPool;
            yield return eyeColorSmallsPool;
            yield return mouthShapesPool;
            yield return noseShapesPool;
            yield return noseColorsPool;
            yield return noseMaterialsPool;
            yield return noseGlowColorsPool;
            yield return mustacheShapesPool;
            yield return mustacheColorsPool;
            yield return neckAccessoryShapesPool;
            yield return neckAccessoryColorsPool;
            yield return clawShapesPool;
            yield return clawColorsPool;
            yield return clawMaterialsPool;
            yield return soundsPool;
        }

        /// <summary>
        /// Non-generic form required by IEnumerable; it forwards to the typed enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
