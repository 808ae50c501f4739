/*
 * Draws one cat part with UI graphics: RawImages for the two coloured layers and Images for
 * shadow, lines and glow. It follows the same show-or-hide rules as SpriteCatPartView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
	public class UICatPartView : CatPartView
	{
		#region Fields
		[SerializeField] private RawImage colorAPart = null;
		[SerializeField] private RawImage colorBPart = null;
		[SerializeField] private Image shadowPart = null;
		[SerializeField] private Image linesPart = null;
		[SerializeField] private Image glowPart = null;
		#endregion

		#region Public Functions
		public override void View(Data data)
		{
			ViewColorPart(colorAPart, data.colorPartA, 1);
			ViewColorPart(colorBPart, data.colorPartB, 2);

			if(shadowPart != null)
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

		private void ViewColorPart(RawImage rawImage, ColorPartData colorPartData, int singleColorId)
		{
			if(rawImage != null)
			{
				rawImage.gameObject.SetActive(colorPartData.texture != null);
				if (colorPartData.texture == null)
					return;

				// Here the part texture becomes the RawImage's own texture rather than a mask in a
				// property block.
				rawImage.texture = colorPartData.texture;

				if (colorPartData.material != null)
				{
					rawImage.color = new Color(0, 0, 0, 0);
					// Each call copies the given material, so setting colours on the copy does not
					// change a shared material such as skinMaterial that other parts use. With
					// useTextureOrigin set, the copy keeps the source's colours. The material path
					// always clears the tint and does not read isSimpleColorMaterial.
					rawImage.material = new Material(colorPartData.material);
					if (!colorPartData.useTextureOrigin)
					{
						rawImage.material.SetColor("_Background_Color", colorPartData.color_Background);
						rawImage.material.SetColor("_Color_A", colorPartData.color_1);
						rawImage.material.SetColor("_Color_B", colorPartData.color_2);
					}
				}
				else
				{
					rawImage.color = (singleColorId == 1) ? colorPartData.color_1 : colorPartData.color_2;
				}
			}
		}
		#endregion
	}
}
