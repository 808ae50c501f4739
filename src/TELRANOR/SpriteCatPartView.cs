/*
 * Draws one cat part with SpriteRenderers: two coloured layers plus optional shadow, line and glow
 * sprites. Each layer is shown only when Data supplies its texture or sprite. Renderers left
 * unassigned are skipped.
 */
using UnityEngine;

namespace TELRANOR
{
	public class SpriteCatPartView : CatPartView
	{
		#region Fields
		[SerializeField] private SpriteRenderer colorAPart = null;
		[SerializeField] private SpriteRenderer colorBPart = null;
		[SerializeField] private SpriteRenderer shadowPart = null;
		[SerializeField] private SpriteRenderer linesPart = null;
		[SerializeField] private SpriteRenderer glowPart = null;

		[Space]
		[SerializeField] private Sprite transparentSquare = null;
		#endregion

		#region Properties
		/// <summary>
		/// Created on first use and then reused for every mask write on this part.
		/// </summary>
		private MaterialPropertyBlock materialPropertyBlock;
		#endregion

		#region Public Functions
		public override void View(Data data)
		{
			ViewColorPart(colorAPart, data.colorPartA, 1);
			ViewColorPart(colorBPart, data.colorPartB, 2);

			if (shadowPart != null)
			{
				if (data.spriteShadow != null)
				{
					shadowPart.sprite = data.spriteShadow;
					shadowPart.gameObject.SetActive(true);
				}
				else
				{
					shadowPart.gameObject.SetActive(false);
				}
			}

			if (linesPart != null)
			{
				if (data.spriteLines != null)
				{
					linesPart.sprite = data.spriteLines;
					linesPart.gameObject.SetActive(true);
				}
				else
				{
					linesPart.gameObject.SetActive(false);
				}
			}

			if (glowPart != null)
			{
				if (data.spriteGlow != null)
				{
					glowPart.sprite = data.spriteGlow;
					glowPart.color = data.GlowColor;
					glowPart.gameObject.SetActive(true);
				}
				else
				{
					glowPart.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// A coloured layer always draws the transparentSquare sprite; the part's texture reaches
		/// the shader only as _Mask_Tex in a property block. With a non-simple material, the tint
		/// is cleared and, unless useTextureOrigin is set, the three colours are written into the
		/// material. A simple-colour material is tinted with color_1. With no material, the layer
		/// uses CatShader.SimpleColorMaterial and is tinted with color_1 for slot 1 or color_2 for
		/// slot 2.
		/// </summary>
		private void ViewColorPart(SpriteRenderer spriteRenderer, ColorPartData colorPartData, int singleColorId)
		{
			if (spriteRenderer != null)
			{
				spriteRenderer.gameObject.SetActive(colorPartData.texture != null);
				if (colorPartData.texture == null)
					return;

				spriteRenderer.sprite = transparentSquare;

				if (colorPartData.material != null)
				{
                    SetMaskTexture(spriteRenderer, colorPartData.texture);
                    spriteRenderer.material = colorPartData.material;
					if (!colorPartData.isSimpleColorMaterial)
					{
						spriteRenderer.color = new Color(0, 0, 0, 0);
						if (!colorPartData.useTextureOrigin)
						{
							spriteRenderer.material.SetColor("_Background_Color", colorPartData.color_Background);
							spriteRenderer.material.SetColor("_Color_A", colorPartData.color_1);
							spriteRenderer.material.SetColor("_Color_B", colorPartData.color_2);
						}
					}
					else
					{
						spriteRenderer.color = colorPartData.color_1;
					}
				}
				else
				{
					spriteRenderer.material = CatShader.SimpleColorMaterial;
					SetMaskTexture(spriteRenderer, colorPartData.texture);
					spriteRenderer.color = (singleColorId == 1) ? colorPartData.color_1 : colorPartData.color_2;
				}
			}
		}

		private void SetMaskTexture(SpriteRenderer spriteRenderer, Texture texture)
		{
			if (materialPropertyBlock == null)
				materialPropertyBlock = new MaterialPropertyBlock();

			// The block is read back first so that values already in it are kept and only
			// _Mask_Tex is replaced. A null texture would become Texture2D.blackTexture, though
			// ViewColorPart only calls this with a texture.
			spriteRenderer.GetPropertyBlock(materialPropertyBlock);
			materialPropertyBlock.SetTexture("_Mask_Tex", texture == null ? Texture2D.blackTexture : texture);
			spriteRenderer.SetPropertyBlock(materialPropertyBlock);
		}
		#endregion
	}
}
