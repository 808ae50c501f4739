/*
 * Unity asset type pooling integer variants with the generic pool logic unchanged.
 */
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "Interger", menuName = "TELRANOR/Feature Variants Pool/Interger")]
    public class IntFeatureVariantsPool : FeatureVariantsPool<IntNumberFeatureVariantInfo>
    {
    }
}
