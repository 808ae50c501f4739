/*
 * Base class for a cat body part renderer: CatPrimeView fills one Data per part and calls View.
 * ColorPartData is a struct, so callers must write into Data's fields through ref.
 */
using UnityEngine;

namespace TELRANOR
{
	public abstract class CatPartView : MonoBehaviour
	{
		#region Public Functions
		public abstract void View(Data data);
		#endregion

		#region Public Classes
		public class Data
		{
			public ColorPartData colorPartA;
			public ColorPartData colorPartB;

			public Sprite spriteShadow;
			public Sprite spriteLines;
			public Sprite spriteGlow;
			public Color GlowColor;
		}

		public struct ColorPartData
		{
			public Material material;
			public bool isSimpleColorMaterial;
			public Texture texture;
			public bool useTextureOrigin;

			public Color color_Background;
			public Color color_1;
			public Color color_2;
		}
		#endregion
	}
}
