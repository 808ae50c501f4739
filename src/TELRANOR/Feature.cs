/*
 * Holds a feature's two serialized variants and a sealed flag, plus a runtime-only name and pool
 * reference. Name reads "<N/A>" unless the naming constructor was used. GetFirstActiveVariant
 * prefers A and throws when neither variant is on.
 */
using System;
using UnityEngine;

namespace TELRANOR
{
	[Serializable]
	public class Feature
	{
		public FeatureVariant variantA;
		public FeatureVariant variantB;
		public bool isSealed;
		
		[NonSerialized] public FeatureVariantsPoolBase featureVariantsPool;

		[NonSerialized] string name;
		[NonSerialized] bool isNameAvailable;

		public Feature(string name)
		{
			Name = name;
		}

		public Feature()
		{
		}

		public string Name
		{
			get
			{
				return IsNameAvailable ? name : "<N/A>";
			}

			private set
			{
				name = value;
				IsNameAvailable = true;
			}
		}

		public bool IsNameAvailable
		{
			get => isNameAvailable;
			private set => isNameAvailable = value;
		}

		public FeatureVariant GetRandomActiveVariant()
		{
			// Example: A on and B off returns A; both on or both off falls to a coin flip.
			if (variantA.isOn && !variantB.isOn)
				return variantA;

			if (!variantA.isOn && variantB.isOn)
				return variantB;

			return GetRandomVariant();
		}

		public FeatureVariant GetFirstActiveVariant()
		{
			if (variantA.isOn)
			{
				return variantA;
			}

			if (variantB.isOn)
			{
				return variantB;
			}

			throw new Exception();
		}

		FeatureVariant GetRandomVariant()
		{
			// Strictly above 0.5 picks A, otherwise B.
			if (UnityEngine.Random.value > 0.5f)
				return variantA;

			return variantB;
		}
	}
}
