/*
 * Shape variant made of two colour textures plus shadow, line and glow sprites. IsEmpty is true
 * only when all five are unset, and GeneCorrector uses that to drop the tail accessory.
 */
using UnityEngine;

namespace TELRANOR
{
    [System.Serializable]
    public class ShapeFeatureVariantInfo : FeatureVariantInfo
    {
        [Header("ShapeFeatureVariantInfo")]
        public Texture colorPartA;
        public Texture colorPartB;
        public Sprite shadowPart;
        public Sprite linePart;
        public Sprite glowPart;

        public bool IsEmpty() {
            return colorPartA == null
                && colorPartB == null
                && shadowPart == null
                && linePart == null
                && glowPart == null;
        }
    }
}
