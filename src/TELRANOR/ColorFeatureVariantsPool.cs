/*
 * Pools colour variants and, unlike the generic fill, leaves both drawn variants switched on.
 */
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "Color", menuName = "TELRANOR/Feature Variants Pool/Color")]
    public class ColorFeatureVariantsPool : FeatureVariantsPool<ColorFeatureVariantInfo>
    {
        public override void FillFeature(Feature feature) {
            base.FillFeature(feature);

            // Overrides the base fill, which had switched on only the rarer of the two variants.
            feature.variantA.isOn = true;
            feature.variantB.isOn = true;
        }
    }
}
