/*
 * Unity asset type that pools bool variants using the generic pool logic unchanged.
 */
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "Bool", menuName = "TELRANOR/Feature Variants Pool/Bool")]
    public class BoolFeatureVariantsPool : FeatureVariantsPool<BoolFeatureVariantInfo>
    {
    }
}
