/*
 * Unity asset type pooling material variants with the generic pool logic unchanged.
 */
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "Material", menuName = "TELRANOR/Feature Variants Pool/Material")]
    public class MaterialFeatureVariantsPool : FeatureVariantsPool<MaterialFeatureVariantInfo>
    {
    }
}
