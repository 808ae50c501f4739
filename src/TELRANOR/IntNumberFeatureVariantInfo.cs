/*
 * Adds a serialized integer value to a feature variant's name and tags.
 */
using UnityEngine;

namespace TELRANOR
{
	[System.Serializable]
	public class IntNumberFeatureVariantInfo : FeatureVariantInfo
	{
		[Header("IntNumberFeatureVariantInfo")]
		public int value;
	}
}
