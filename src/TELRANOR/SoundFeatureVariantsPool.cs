/*
 * Unity asset type pooling sound variants with the generic pool logic unchanged.
 */
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "Sound", menuName = "TELRANOR/Feature Variants Pool/Sound")]
    public class SoundFeatureVariantsPool : FeatureVariantsPool<SoundFeatureVariantInfo>
    {
    }
}
