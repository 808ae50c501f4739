/*
 * Unity asset type pooling shape variants with the generic pool logic unchanged.
 */
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "Shape", menuName = "TELRANOR/Feature Variants Pool/Shape")]
    public class ShapeFeatureVariantsPool : FeatureVariantsPool<ShapeFeatureVariantInfo>
    {
    }
}
