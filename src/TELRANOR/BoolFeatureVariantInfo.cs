/*
 * Adds a serialized boolean value to a feature variant's name and tags.
 */
using UnityEngine;

namespace TELRANOR
{
	[System.Serializable]
	public class BoolFeatureVariantInfo : FeatureVariantInfo
	{
		[Header("BoolFeatureVariantInfo")]
		public bool value;
	}
}
