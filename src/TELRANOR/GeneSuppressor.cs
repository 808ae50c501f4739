/*
 * Resets gene features that the cat's chosen material or shape cannot display, so they fall back
 * to trivial variants. SuppressGene first makes sure every feature knows its variant info. It then
 * checks each material's textures and each shape's colour, glow and part slots, reading only the
 * first active variant of that material or shape. A missing slot suppresses the features tied to
 * it: SuppressFeature swaps in a trivial variant A and turns variant B off, while
 * SuppressFeatureVariant swaps one variant and keeps its on state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    public static class GeneSuppressor
    {
        public static void SuppressGene(Gene gene)
        {
            // Both passes read featureVariantInfo from variants, so the infos must be resolved
            // before either runs.
            GameEntry.Instance.genesPool.SetFeatureVariantsInfoIfNeeded(gene);
            SuppressGeneByMaterials(gene);
            SuppressGeneByShapes(gene);
        }

        static void SuppressGeneByMaterials(Gene gene)
        {
            // Only skin has a background colour; the other calls pass null, which SuppressFeature
            // ignores.
            SuppressByMaterial(gene.skinMaterial, gene.skinColorBackground, gene.skinColor);
            SuppressByMaterial(gene.wingMaterialBone, null, gene.wingColorBone);
            SuppressByMaterial(gene.wingMaterialSkin, null, gene.wingColorSkin);
            SuppressByMaterial(gene.tailMaterial, null, gene.tailColor);
            SuppressByMaterial(gene.bellyMaterial, null, gene.bellyColor);
            SuppressByMaterial(gene.earsInSideMaterial, null, gene.earsInsideColor);
            SuppressByMaterial(gene.eyebrowsMaterial, null, gene.eyebrowsColor);
            SuppressByMaterial(gene.eyeMaterialBig, null, gene.eyeColorBig);
            SuppressByMaterial(gene.noseMaterial, null, gene.noseColor);
            SuppressByMaterial(gene.clawMaterial, null, gene.clawColor);
        }

        static void SuppressGeneByShapes(Gene gene)
        {
            // List A holds features drawn in the shape's colorPartA, list B those in colorPartB;
            // shapes with one shared colour feature pass null lists and that feature as
            // sharedColor.
            SuppressByShape(gene.wingShape, null,
                GetTempFeaturesListA(gene.wingColorSkin, gene.wingMaterialSkin),
                GetTempFeaturesListB(gene.wingColorBone, gene.wingMaterialBone));

            SuppressByShape(gene.tailAccessoryShape, null, null, null, gene.taillAccessoryColor);
            SuppressByShape(gene.tailShape, gene.tailGlowColor,
                GetTempFeaturesListA(gene.tailColor, gene.tailMaterial),
                GetTempFeaturesListB());

            SuppressByShape(gene.bodyShape, null,
                GetTempFeaturesListA(),
                GetTempFeaturesListB(gene.bellyColor, gene.bellyMaterial));

            SuppressByShape(gene.earsShape, null,
                GetTempFeaturesListA(),
                GetTempFeaturesListB(gene.earsInsideColor, gene.earsInSideMaterial));

            SuppressByShape(gene.eyebrowsShape, null,
                GetTempFeaturesListA(gene.eyebrowsColor, gene.eyebrowsMaterial),
                GetTempFeaturesListB());

            SuppressByShape(gene.eyeShape, null,
                GetTempFeaturesListA(gene.eyeColorBig, gene.eyeMaterialBig),
                GetTempFeaturesListB(gene.eyeColorSmall));

            SuppressByShape(gene.noseShape, gene.noseGlowColor,
                GetTempFeaturesListA(gene.noseColor, gene.noseMaterial),
                GetTempFeaturesListB());

            SuppressByShape(gene.mustacheShape, null, null, null, gene.mustacheColor);
            SuppressByShape(gene.neckAccessoryShape, null, null, null, gene.neckAccessoryColor);

            SuppressByShape(gene.clawShape, null,
                GetTempFeaturesListA(gene.clawColor, gene.clawMaterial),
                GetTempFeaturesListB());
        }

        /// <summary>
        /// Shared scratch lists reused by every SuppressByShape call; each getter clears and
        /// refills its list, so a returned list is valid only until the next call of the same
        /// getter.
        /// </summary>
        static List<Feature> tempFeatureListA = new List<Feature>();
        static List<Feature> tempFeatureListB = new List<Feature>();

        static List<Feature> GetTempFeaturesListA(params Feature[] features)
        {
            return GetTempFeaturesList(tempFeatureListA, features);
        }

        static List<Feature> GetTempFeaturesListB(params Feature[] features)
        {
            return GetTempFeaturesList(tempFeatureListB, features);
        }

        static List<Feature> GetTempFeaturesList(List<Feature> list, params Feature[] features)
        {
            list.Clear();
            foreach (Feature feature in features) {
                list.Add(feature);
            }
            return list;
        }

        /// <summary>
        /// Example: a mustache shape with colorPartA but no colorPartB or glowPart ignores the null
        /// glowColor, leaves part A alone, and gives mustacheColor a trivial variant B that keeps
        /// the old on state. An empty list suppresses nothing, just like null.
        /// </summary>
        public static void SuppressByShape(Feature shape, Feature glowColor,
            List<Feature> associationA, List<Feature> associationB, Feature sharedColor = null)
        {
            FeatureVariant firstActiveVariant = shape.GetFirstActiveVariant();
            var shapeVariantInfo = (firstActiveVariant.featureVariantInfo as ShapeFeatureVariantInfo);

            if (shapeVariantInfo.glowPart == null) {
                SuppressFeature(glowColor);
            }
            if (shapeVariantInfo.colorPartA == null) {

                if (associationA != null) {
                    foreach (Feature feature in associationA) {
                        SuppressFeature(feature);
                    }
                }

                // Part A of a shared colour feature is variant 1 and part B is variant 2; turnOff
                // false keeps each replaced variant's on state.
                SuppressFeatureVariant(sharedColor, 1, false);
            }
            if (shapeVariantInfo.colorPartB == null) {

                if (associationB != null) {
                    foreach (Feature feature in associationB) {
                        SuppressFeature(feature);
                    }
                }

                SuppressFeatureVariant(sharedColor, 2, false);
            }
        }

        /// <summary>
        /// Requires colorAB to be non-null whenever colorTextureA is set, since its variant B is
        /// written directly.
        /// </summary>
        public static void SuppressByMaterial(Feature material, Feature backgroundColor, Feature colorAB)
        {
            FeatureVariant firstActiveVariant = material.GetFirstActiveVariant();
            var materialVariantInfo = (firstActiveVariant.featureVariantInfo as MaterialFeatureVariantInfo);

            // A material with a solid texture suppresses the background colour, when one is given.
            if (materialVariantInfo.solidTexture != null) {
                SuppressFeature(backgroundColor);
            }

            // Without texture A the whole colour feature is suppressed; with texture A but no
            // texture B only its variant B is switched off, keeping variant A.
            if (materialVariantInfo.colorTextureA == null) {
                SuppressFeature(colorAB);
            } else {
                if (materialVariantInfo.colorTextureB == null) {
                    colorAB.variantB.isOn = false;
                }
            }
        }

        public static void SuppressFeature(Feature feature)
        {
            if (feature == null) {
                return;
            }

            // Sealed features, such as those CreateGene restores from saved data, are never
            // changed here.
            if (feature.isSealed) {
                return;
            }

            FeatureVariant trivialFeatureVariant = GetTrivialFeatureVariant(feature);
            trivialFeatureVariant.isOn = true;
            feature.variantA = trivialFeatureVariant;
            feature.variantB.isOn = false;
        }

        public static FeatureVariant GetTrivialFeatureVariant(Feature feature)
        {
            // A fresh variant per call, filled from the feature's own pool with rarity A, so no
            // variant object is shared between features.
            var featureVariant = new FeatureVariant();
            feature.featureVariantsPool.FillFeatureVariant(featureVariant, CatRarity.A, 0);
            return featureVariant;
        }

        public static void SuppressFeatureVariant(Feature feature, int variantId, bool turnOff)
        {
            if (feature == null) {
                return;
            }

            // variantId 1 means variant A; any other value is treated as B.
            FeatureVariant currentVariant = variantId == 1 ? feature.variantA : feature.variantB;

            FeatureVariant trivialVariant = GetTrivialFeatureVariant(feature);
            // turnOff true forces the new variant off; false copies the replaced variant's state,
            // e.g. an on variant B stays on as the trivial one.
            trivialVariant.isOn = turnOff ? false : currentVariant.isOn;

            if (variantId == 1) {
                feature.variantA = trivialVariant;
            } else {
                feature.variantB = trivialVariant;
            }
        }

    }
}
