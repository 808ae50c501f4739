using UnityEngine;

namespace TELRANOR
{
	public partial class CatPrimeView
	{
		/// <summary>
		/// The colours of the feature's two variants; a variant that is off gives clear (0, 0, 0, 0),
		/// so the sum of both, as the glow uses it, is the colour of the variants that show.
		/// </summary>
		private void GetColors(Feature colorFeature, out Color a, out Color b)
		{
			a = GetColor(colorFeature.variantA);
			b = GetColor(colorFeature.variantB);
		}

		private Color GetColor(FeatureVariant variant)
		{
			return variant.isOn ? ((ColorFeatureVariantInfo)variant.featureVariantInfo).color : new Color(0, 0, 0, 0);
		}
	}
}
