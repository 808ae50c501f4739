/*
 * Adds a serialized color, white by default, to a feature variant's name and tags.
 */
using UnityEngine;

namespace TELRANOR
{
	[System.Serializable]
	public class ColorFeatureVariantInfo : FeatureVariantInfo
	{
		[Header("ColorFeatureVariantInfo")]
		[SerializeField]
		public Color color = Color.white;
	}
}
