/*
 * A serialized variant entry with rarity, id and an on flag; Clone copies these and shares the
 * same runtime-only info reference.
 */
using System;
using UnityEngine;

namespace TELRANOR
{
	[Serializable]
	public class FeatureVariant
	{
		public CatRarity rarity;
		public int variantId;
		public bool isOn;
		
		[NonSerialized] public FeatureVariantInfo featureVariantInfo;

		public FeatureVariant()
		{
		}

		public FeatureVariant Clone()
		{
			return new FeatureVariant()
			{
				rarity = this.rarity,
				variantId = this.variantId,
				featureVariantInfo = this.featureVariantInfo,
				isOn = this.isOn
			};
		}        
	}
}
