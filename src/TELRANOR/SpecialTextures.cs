/*
 * Gives shared access to three textures from Resources, each loaded on first use and cached in a
 * static field.
 */
using UnityEngine;

namespace TELRANOR
{
    public static class SpecialTextures
    {
        public const string TransparentTextureName = "";
        public const string TransparentTexture1024Name = "";
        public const string SquareTextureName = "";

        private static Texture transparentTexture;
        private static Texture transparentTexture1024;
        private static Texture squareTexture;

        public static Texture TransparentTexture
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed texture as null, so the
                // texture is loaded again in that case. A failed load returns null and is tried
                // again on the next access.
                if (SpecialTextures.transparentTexture == null)
                {
                    transparentTexture = Resources.Load<Texture>(SpecialTextures.TransparentTextureName);
                }

                return transparentTexture;
            }
        }

        public static Texture TransparentTexture1024
        {
            get
            {
                // Follows the same load-on-first-use pattern, with its own cache field.
                if (SpecialTextures.transparentTexture1024 == null)
                {
                    transparentTexture1024 = Resources.Load<Texture>(SpecialTextures.TransparentTexture1024Name);
                }

                return transparentTexture1024;
            }
        }

        public static Texture SquareTexture
        {
            get
            {
                if (SpecialTextures.squareTexture == null)
                {
                    squareTexture = Resources.Load<Texture>(SpecialTextures.SquareTextureName);
                }

                return squareTexture;
            }
        }
    }
}
