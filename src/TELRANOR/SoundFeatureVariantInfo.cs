/*
 * Variant info holding one audio clip for a sound feature.
 */
using UnityEngine;

namespace TELRANOR
{
    [System.Serializable]
    public class SoundFeatureVariantInfo : FeatureVariantInfo
    {
        public AudioClip audioClip;
    }
}
