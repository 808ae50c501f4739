/*
 * Serializable set of 43 features describing one cat, each created with its own name string.
 * Enumeration yields every feature once in declaration order, and that is how GeneRarityComputer
 * walks a gene, so a new feature field also needs a matching yield line. Two flags kept out of
 * serialization record whether variant infos and variant pools have been attached to the features.
 * The deserialization hook clears both, so a gene read back from storage starts with neither
 * marked and has to have them attached again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELRANOR
{
    [System.Serializable]
    public sealed class Gene : IEnumerable<Feature>
    {
        /// <summary>
        /// Marks that variant infos have been attached to the features; it is never stored and is
        /// reset to false after deserialization.
        /// </summary>
        [System.NonSerialized]
        public bool hasFeatureVariantsInfo;
        /// <summary>
        /// Same rule for the features' variant pools, which rarity computation reads through each
        /// feature.
        /// </summary>
        [System.NonSerialized]
        public bool hasFeatureVariantsPool;

        /// <summary>
        /// The constructor string is the feature's name; it matches the field name in every case
        /// except sound, which is named "Sound".
        /// </summary>
        public Feature skinColorBackground = new Feature("skinColorBackground");
        public Feature skinColor = new Feature("skinColor");
        public Feature skinMaterial = new Feature("skinMaterial");
        public Feature wingShape = new Feature("wingShape");
        public Feature wingMaterialSkin = new Feature("wingMaterialSkin");
        public Feature wingMaterialBone = new Feature("wingMaterialBone");
        public Feature wingColorSkin = new Feature("wingColorSkin");
        public Feature wingColorBone = new Feature("wingColorBone");
        public Feature tailAccessoryShape = new Feature("tailAccessoryShape");
        public Feature taillAccessoryColor = new Feature("taillAccessoryColor");
        public Feature tailShape = new Feature("tailShape");
        public Feature tailColor = new Feature("tailColor");
        public Feature tailMaterial = new Feature("tailMaterial");
        public Feature tailDifferentSkin = new Feature("tailDifferentSkin");
        public Feature tailGlowColor = new Feature("tailGlowColor");
        public Feature bodyShape = new Feature("bodyShape");
        public Feature bellyColor = new Feature("bellyColor");
        public Feature bellyMaterial = new Feature("bellyMaterial");
        public Feature cheeksShape = new Feature("cheeksShape");
        public Feature earsShape = new Feature("earsShape");
        public Feature earsInSideMaterial = new Feature("earsInSideMaterial");
        public Feature earsInsideColor = new Feature("earsInsideColor");
        public Feature hairShape = new Feature("hairShape");
        public Feature eyebrowsShape = new Feature("eyebrowsShape");
        public Feature eyebrowsColor = new Feature("eyebrowsColor");
        public Feature eyebrowsMaterial = new Feature("eyebrowsMaterial");
        public Feature eyeShape = new Feature("eyeShape");
        public Feature eyeMaterialBig = new Feature("eyeMaterialBig");
        public Feature eyeColorBig = new Feature("eyeColorBig");
        public Feature eyeColorSmall = new Feature("eyeColorSmall");
        public Feature mouthShape = new Feature("mouthShape");
        public Feature noseShape = new Feature("noseShape");
        public Feature noseColor = new Feature("noseColor");
        public Feature noseMaterial = new Feature("noseMaterial");
        public Feature noseGlowColor = new Feature("noseGlowColor");
        public Feature mustacheShape = new Feature("mustacheShape");
        public Feature mustacheColor = new Feature("mustacheColor");
        public Feature neckAccessoryShape = new Feature("neckAccessoryShape");
        public Feature neckAccessoryColor = new Feature("neckAccessoryColor");
        public Feature clawShape = new Feature("clawShape");
        public Feature clawColor = new Feature("clawColor");
        public Feature clawMaterial = new Feature("clawMaterial");
        public Feature sound = new Feature("Sound");

        /// <summary>
        /// Non-generic form required by IEnumerable; it returns the generic enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields all 43 features in declaration order; a feature left out here is skipped by every
        /// foreach over a gene, rarity computation included.
        /// </summary>
        public IEnumerator<Feature> GetEnumerator() {
            yield return skinColorBackground;
            yield return skinColor;
            yield return skinMaterial;
            yield return wingShape;
            yield return wingMaterialSkin;
            yield return wingMaterialBone;
            yield return wingColorSkin;
            yield return wingColorBone;
            yield return tailAccessoryShape;
            yield return taillAccessoryColor;
            yield return tailShape;
            yield return tailColor;
            yield return tailMaterial;
            yield return tailDifferentSkin;
            yield return tailGlowColor;
            yield return bodyShape;
            yield return bellyColor;
            yield return bellyMaterial;
            yield return cheeksShape;
            yield return earsShape;
            yield return earsInSideMaterial;
            yield return earsInsideColor;
            yield return hairShape;
            yield return eyebrowsShape;
            yield return eyebrowsColor;
            yield return eyebrowsMaterial;
            yield return eyeShape;
            yield return eyeMaterialBig;
            yield return eyeColorBig;
            yield return eyeColorSmall;
            yield return mouthShape;
            yield return noseShape;
            yield return noseColor;
            yield return noseMaterial;
            yield return noseGlowColor;
            yield return mustacheShape;
            yield return mustacheColor;
            yield return neckAccessoryShape;
            yield return neckAccessoryColor;
            yield return clawShape;
            yield return clawColor;
            yield return clawMaterial;
            yield return sound;
        }

        /// <summary>
        /// Called by serializers that honour OnDeserialized once a gene has been read back; both
        /// flags are reset because their values were never stored.
        /// </summary>
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context) {
            hasFeatureVariantsInfo = false;
            hasFeatureVariantsPool = false;
        }
    }
}
