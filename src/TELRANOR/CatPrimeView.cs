/*
 * Turns a Gene into a drawn cat by building one CatPartView.Data per body part and passing it to
 * that part's view. View prepares the gene, computes the skin colours and skin material once in
 * GetSkin, and then visits fourteen parts in a fixed order. Each View* method chooses which gene
 * features feed colour slot A, colour slot B, the materials and the glow. ViewPart then resolves
 * them into shape textures and sprites, colours, and either a material taken from a feature or the
 * shared skin material. Hair, ears, cheeks and body reuse skinMaterial, and the tail does too
 * unless its gene says otherwise.
 */
using UnityEngine;

namespace TELRANOR
{
	public partial class CatPrimeView : MonoBehaviour
	{
		#region Structures
		/// <summary>
		/// Groups the inputs for one part before it goes to ViewPart; any field left unset is null,
		/// and ViewPart treats null as not used.
		/// </summary>
		private struct PartFeatures
		{
			public Feature shapeFeature;
			public Feature colorFeatureA;
			public Feature colorFeatureB;
			public Feature colorGlow;
			public Feature materialFeatureA;
			public Feature materialFeatureB;
			public Material originalMaterialA;
			public Material originalMaterialB;
		}
		#endregion

		#region Fields
		[SerializeField] private CatPartView wingPart = null;
		[SerializeField] private CatPartView tailAccessoriesPart = null;
		[SerializeField] private CatPartView tail = null;
		[SerializeField] private CatPartView body = null;
		[SerializeField] private CatPartView cheeks = null;
		[SerializeField] private CatPartView ears = null;
		[SerializeField] private CatPartView hair = null;
		[SerializeField] private CatPartView eyebrows = null;
		[SerializeField] private CatPartView eyes = null;
		[SerializeField] private CatPartView mouth = null;
		[SerializeField] private CatPartView nose = null;
		[SerializeField] private CatPartView mustache = null;
		[SerializeField] private CatPartView neckAccessories = null;
		[SerializeField] private CatPartView claws = null;
		#endregion

		#region Properties
		/// <summary>
		/// The gene currently being drawn; View sets it before GetSkin and the part methods read
		/// it.
		/// </summary>
		private Gene gene;
		#endregion

		#region Properties
		/// <summary>
		/// Skin values are computed once per View in GetSkin. firstActiveSkinBackgroundColor also
		/// becomes the background colour of every slot that FillColor fills.
		/// </summary>
		private Color skinBackgroundColorA;
		private Color skinBackgroundColorB;
		private Color firstActiveSkinBackgroundColor;

		private Color skinColorA;
		private Color skinColorB;
		private Color firstActiveSkinColor;

		private Material skinMaterial;
		#endregion

		#region Public Functions
		public void View(Gene gene)
		{
			// Runs before any feature of the gene is read below.
			GameEntry.Instance.genesPool.SetFeatureVariantsInfoIfNeeded(gene);

			MaterialFeatureVariantInfo.RecycleAllInUseMaterials();

			this.gene = gene;

			// GetSkin must run before the part methods, because hair, ears, cheeks, body and tail
			// take skinMaterial, and FillColor reads firstActiveSkinBackgroundColor.
			GetSkin();

			ViewWing();
			ViewTailAccessory();
			ViewTail();
			ViewBody();
			ViewCheeks();
			ViewEars();
			ViewHair();
			ViewEyebrows();
			ViewEyes();
			ViewMouth();
			ViewNose();
			ViewMustache();
			ViewNeckaccessory();
			ViewClaws();
		}

		/// <summary>
		/// When both skin colour variants are on, the material gets the two colours from GetColors.
		/// Otherwise _Color_A gets the first active colour and _Color_B is cleared to transparent
		/// black.
		/// </summary>
		private void GetSkin()
		{
			GetColors(gene.skinColor, out skinColorA, out skinColorB);
			GetColors(gene.skinColorBackground, out skinBackgroundColorA, out skinBackgroundColorB);
			firstActiveSkinColor = GetFirstActiveColor(gene.skinColor);
			firstActiveSkinBackgroundColor = GetFirstActiveColor(gene.skinColorBackground);

			bool isSimpleColorMaterial;
			skinMaterial = GetMaterial(gene.skinMaterial, out isSimpleColorMaterial);
			skinMaterial.SetColor("_Background_Color", firstActiveSkinBackgroundColor);
			if (gene.skinColor.variantA.isOn && gene.skinColor.variantB.isOn)
			{
				skinMaterial.SetColor("_Color_A", skinColorA);
				skinMaterial.SetColor("_Color_B", skinColorB);
			}
			else
			{
				skinMaterial.SetColor("_Color_A", firstActiveSkinColor);
				skinMaterial.SetColor("_Color_B", new Color(0, 0, 0, 0));
			}
		}

		/// <summary>
		/// The wing uses the direct overload: skin colour and material go to slot A, bone colour
		/// and material go to slot B, and there is no original material or glow.
		/// </summary>
		private void ViewWing()
		{
			ViewPart(wingPart, gene.wingShape, gene.wingColorSkin, gene.wingColorBone, gene.wingMaterialSkin, gene.wingMaterialBone);
		}

		private void ViewClaws()
		{
			// Only slot A gets colour and material here. Slot B keeps whatever texture the shape
			// supplies, but its colours stay all zero and it has no material.
			var featuers = new PartFeatures()
			{
				colorFeatureA = gene.clawColor,
				colorFeatureB = null,
				materialFeatureA = gene.clawMaterial,
				materialFeatureB = null,
				originalMaterialA = null,
				originalMaterialB = null,
				shapeFeature = gene.clawShape
			};

			ViewPart(claws, featuers);
		}

		private void ViewNeckaccessory()
		{
			// The same colour feature fills both slots. With no material, each part view tints
			// slot A with that feature's color_1 and slot B with its color_2.
			var featuers = new PartFeatures()
			{
				colorFeatureA = gene.neckAccessoryColor,
				colorFeatureB = gene.neckAccessoryColor,
				materialFeatureA = null,
				materialFeatureB = null,
				originalMaterialA = null,
				originalMaterialB = null,
				shapeFeature = gene.neckAccessoryShape
			};

			ViewPart(neckAccessories, featuers);
		}

		private void ViewMustache()
		{
			var featuers = new PartFeatures()
			{
				colorFeatureA = gene.mustacheColor,
				colorFeatureB = gene.mustacheColor,
				materialFeatureA = null,
				materialFeatureB = null,
				originalMaterialA = null,
				originalMaterialB = null,
				shapeFeature = gene.mustacheShape
			};

			ViewPart(mustache, featuers);
		}

		private void ViewNose()
		{
			var featuers = new PartFeatures()
			{
				colorFeatureA = gene.noseColor,
				colorFeatureB = null,
				materialFeatureA = gene.noseMaterial,
				materialFeatureB = null,
				originalMaterialA = null,
				originalMaterialB = null,
				shapeFeature = gene.noseShape,
				colorGlow = gene.noseGlowColor
			};

			ViewPart(nose, featuers);
		}

		private void ViewMouth()
		{
			// The mouth takes only its shape; both colour slots keep default colours and have no
			// material.
			var featuers = new PartFeatures()
			{
				colorFeatureA = null,
				colorFeatureB = null,
				materialFeatureA = null,
				materialFeatureB = null,
				originalMaterialA = null,
				originalMaterialB = null,
				shapeFeature = gene.mouthShape,
			};

			ViewPart(mouth, featuers);
		}

		private void ViewEyes()
		{
			var featuers = new PartFeatures()
			{
				colorFeatureA = gene.eyeColorBig,
				colorFeatureB = gene.eyeColorSmall,
				materialFeatureA = gene.eyeMaterialBig,
				materialFeatureB = null,
				originalMaterialA = null,
				originalMaterialB = null,
				shapeFeature = gene.eyeShape
			};

			ViewPart(eyes, featuers);
		}

		private void ViewEyebrows()
		{
			var featuers = new PartFeatures()
			{
				colorFeatureA = gene.eyebrowsColor,
				colorFeatureB = null,
				materialFeatureA = gene.eyebrowsMaterial,
				materialFeatureB = null,
				originalMaterialA = null,
				originalMaterialB = null,
				shapeFeature = gene.eyebrowsShape
			};

			ViewPart(eyebrows, featuers);
		}

		private void ViewHair()
		{
			// Hair draws slot A with the shared skin material and marks it useTextureOrigin, so
			// the part views keep the skin colours already set in GetSkin.
			var featuers = new PartFeatures()
			{
				colorFeatureA = null,
				colorFeatureB = null,
				materialFeatureA = null,
				materialFeatureB = null,
				originalMaterialA = skinMaterial,
				originalMaterialB = null,
				shapeFeature = gene.hairShape
			};

			ViewPart(hair, featuers);
		}

		private void ViewEars()
		{
			// Ears combine skin on slot A with their own inside colour and material on slot B.
			var featuers = new PartFeatures()
			{
				colorFeatureA = null,
				colorFeatureB = gene.earsInsideColor,
				materialFeatureA = null,
				materialFeatureB = gene.earsInSideMaterial,
				originalMaterialA = skinMaterial,
				originalMaterialB = null,
				shapeFeature = gene.earsShape
			};

			ViewPart(ears, featuers);
		}

		private void ViewCheeks()
		{
			var featuers = new PartFeatures()
			{
				colorFeatureA = null,
				colorFeatureB = null,
				materialFeatureA = null,
				materialFeatureB = null,
				originalMaterialA = skinMaterial,
				originalMaterialB = null,
				shapeFeature = gene.cheeksShape
			};

			ViewPart(cheeks, featuers);
		}

		private void ViewBody()
		{
			var featuers = new PartFeatures()
			{
				colorFeatureA = null,
				colorFeatureB = gene.bellyColor,
				materialFeatureA = null,
				materialFeatureB = gene.bellyMaterial,
				originalMaterialA = skinMaterial,
				originalMaterialB = null,
				shapeFeature = gene.bodyShape,
			};

			ViewPart(body, featuers);
		}

		private void ViewTailAccessory()
		{
			var featuers = new PartFeatures()
			{
				colorFeatureA = gene.taillAccessoryColor,
				colorFeatureB = gene.taillAccessoryColor,
				materialFeatureA = null,
				materialFeatureB = null,
				originalMaterialA = null,
				originalMaterialB = null,
				shapeFeature = gene.tailAccessoryShape
			};

			ViewPart(tailAccessoriesPart, featuers);
		}

		private void ViewTail()
		{
			// When the gene marks a different tail skin, slot A uses tailMaterial; otherwise the
			// tail shares skinMaterial like the body.
			bool isDifferentSkin = GetBool(gene.tailDifferentSkin);

			var featuers = new PartFeatures()
			{
				shapeFeature = gene.tailShape,
				colorFeatureA = gene.tailColor,
				colorFeatureB = null,
				materialFeatureA = isDifferentSkin ? gene.tailMaterial : null,
				materialFeatureB = null,
				originalMaterialA = isDifferentSkin ? null : skinMaterial,
				originalMaterialB = null,
				colorGlow = gene.tailGlowColor
			};

			ViewPart(tail, featuers);
		}
		#endregion

		#region Functions
		/// <summary>
		/// Unpacks the struct into the full overload; glow and original materials that were not set
		/// arrive as null.
		/// </summary>
		private void ViewPart(CatPartView catPartView, PartFeatures partFeatures)
		{
			ViewPart(catPartView,
				partFeatures.shapeFeature,
				partFeatures.colorFeatureA,
				partFeatures.colorFeatureB,
				partFeatures.materialFeatureA,
				partFeatures.materialFeatureB,
				partFeatures.originalMaterialA,
				partFeatures.originalMaterialB,
				partFeatures.colorGlow);
		}

		/// <summary>
		/// Builds a fresh Data for each call, so nothing carries over from one part to the next. A
		/// non-null original material takes priority over the material feature for that slot and
		/// sets useTextureOrigin. A null original material makes FillMaterial set useTextureOrigin
		/// to false. If the material feature is also null, the slot is left without a material and
		/// the part view falls back to plain tinting.
		/// </summary>
		private void ViewPart(CatPartView catPartView, Feature shapeFeature, Feature colorFeatureA, Feature colorFeatureB, Feature materialFeatureA, Feature materialFeatureB, Material originalMaterialA = null, Material originalMaterialB = null, Feature colorFeatureGlow = null)
		{
			CatPartView.Data data = new CatPartView.Data();

			FillShapeData(shapeFeature, data);
			FillColorA(colorFeatureA, data);
			FillColorB(colorFeatureB, data);
			FillColorGlow(colorFeatureGlow, data);

			if(originalMaterialA == null)
			{
				FillMaterialA(materialFeatureA, false, data);
			}
			else
			{
				data.colorPartA.material = originalMaterialA;
				data.colorPartA.useTextureOrigin = true;
			}

			if (originalMaterialB == null)
			{
				FillMaterialB(materialFeatureB, false, data);
			}
			else
			{
				data.colorPartB.material = originalMaterialB;
				data.colorPartB.useTextureOrigin = true;
			}

			catPartView.View(data);
		}

		/// <summary>
		/// The first active variant must carry a ColorFeatureVariantInfo. Any other info makes the
		/// as-cast return null, and reading color then throws NullReferenceException. GetMaterial,
		/// GetBool and FillShapeData rely on the same rule for their own info types.
		/// </summary>
		private Color GetFirstActiveColor(Feature colorFeature)
		{
			var fv = GetFirstActiveVariant(colorFeature);
			ColorFeatureVariantInfo colorVariant = fv.featureVariantInfo as ColorFeatureVariantInfo;
			return colorVariant.color;
		}

		private FeatureVariant GetFirstActiveVariant(Feature feature)
		{
			return feature.GetFirstActiveVariant();
		}

		private Material GetMaterial(Feature feature, out bool isSimpleColorMaterial)
		{
			var fv = GetFirstActiveVariant(feature);
			MaterialFeatureVariantInfo materialVariant = fv.featureVariantInfo as MaterialFeatureVariantInfo;
			isSimpleColorMaterial = materialVariant.isSimpleColor;
			return materialVariant.Material;
		}

		private bool GetBool(Feature feature)
		{
			var fv = GetFirstActiveVariant(feature);
			BoolFeatureVariantInfo boolVariant = fv.featureVariantInfo as BoolFeatureVariantInfo;
			return boolVariant.value;
		}

		/// <summary>
		/// A null feature, or a variant without shape info, counts as empty; otherwise
		/// ShapeFeatureVariantInfo.IsEmpty decides.
		/// </summary>
		private bool IsEmptyOrNullShape(Feature shapeFeature)
		{
			if (shapeFeature == null)
				return true;

			var fv = GetFirstActiveVariant(shapeFeature);
			ShapeFeatureVariantInfo shapeVariant = fv.featureVariantInfo as ShapeFeatureVariantInfo;

			if (shapeVariant == null)
				return true;

			return shapeVariant.IsEmpty();
		}

		/// <summary>
		/// A null shape leaves the textures and sprites null, which makes both part views hide
		/// every layer of that part.
		/// </summary>
		private void FillShapeData(Feature shapeFeature, CatPartView.Data data)
		{
			if (shapeFeature == null)
				return;

			var fv = GetFirstActiveVariant(shapeFeature);
			ShapeFeatureVariantInfo shapeVariant = fv.featureVariantInfo as ShapeFeatureVariantInfo;

			data.colorPartA.texture = shapeVariant.colorPartA;
			data.colorPartB.texture = shapeVariant.colorPartB;
			data.spriteShadow = shapeVariant.shadowPart;
			data.spriteLines = shapeVariant.linePart;
			data.spriteGlow = shapeVariant.glowPart;
		}

		/// <summary>
		/// A null feature leaves the slot untouched, so its colours stay all zero. Otherwise the
		/// background always comes from the skin. The slot gets two colours only when both variants
		/// are on; with one variant on, color_1 is the first active colour and color_2 is
		/// transparent black.
		/// </summary>
		private void FillColor(Feature colorFeature, ref CatPartView.ColorPartData colorPartdata)
		{
			if (colorFeature == null)
				return;

			colorPartdata.color_Background = firstActiveSkinBackgroundColor;
			if (colorFeature.variantA.isOn && colorFeature.variantB.isOn)
			{
				Color c1;
				Color c2;
				GetColors(colorFeature, out c1, out c2);
				colorPartdata.color_1 = c1;
				colorPartdata.color_2 = c2;
			}
			else
			{
				colorPartdata.color_1 = GetFirstActiveColor(colorFeature);
				colorPartdata.color_2 = new Color(0, 0, 0, 0);
			}
		}

		private void FillColorA(Feature colorFeature, CatPartView.Data data)
		{
			// Data is a class but ColorPartData is a struct, so ref is needed for FillColor's
			// writes to reach data.
			FillColor(colorFeature, ref data.colorPartA);
		}

		private void FillColorB(Feature colorFeature, CatPartView.Data data)
		{
			FillColor(colorFeature, ref data.colorPartB);
		}

		private void FillColorGlow(Feature colorFeature, CatPartView.Data data)
		{
			if (colorFeature == null)
				return;

			Color c1;
			Color c2;
			GetColors(colorFeature, out c1, out c2);
			// The glow is the component-wise sum of both colours and is not clamped; for example,
			// (0.2, 0.4, 0, 0.5) plus (0.3, 0, 0.1, 0.5) gives (0.5, 0.4, 0.1, 1).
			data.GlowColor = c1 + c2;
		}

		private void FillMaterialA(Feature materialFeature, bool useOriginalMaterial, CatPartView.Data data)
		{
			// useTextureOrigin is written before the null check, so it is reset even when there is
			// no material feature.
			data.colorPartA.useTextureOrigin = useOriginalMaterial;
			if (materialFeature == null)
				return;

			bool isSimpleColorMaterial;
			data.colorPartA.material = GetMaterial(materialFeature, out isSimpleColorMaterial);
			data.colorPartA.isSimpleColorMaterial = isSimpleColorMaterial;
		}

		private void FillMaterialB(Feature materialFeature, bool useOriginalMaterial, CatPartView.Data data)
		{
			data.colorPartB.useTextureOrigin = useOriginalMaterial;
			if (materialFeature == null)
				return;

			bool isSimpleColorMaterial;
			data.colorPartB.material = GetMaterial(materialFeature, out isSimpleColorMaterial);
			data.colorPartB.isSimpleColorMaterial = isSimpleColorMaterial;
		}
		#endregion
	}
}
