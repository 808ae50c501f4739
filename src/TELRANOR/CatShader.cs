using UnityEngine;

namespace TELRANOR
{
    /// <summary>
    /// The shader the cat materials are made from, and the two materials all cats share, made on
    /// first use.
    /// </summary>
    public static class CatShader
    {
        private static Shader shader;
        private static Material transparentMaterial;
        private static Material simpleColorMaterial;

        public static Shader Shader
        {
            get
            {
                if (shader == null)
                {
                    shader = UnityEngine.Shader.Find("TELRANOR/Cat");
                }
                return shader;
            }
        }

        public static Material TransparentMaterial
        {
            get
            {
                if (transparentMaterial == null)
                {
                    transparentMaterial = new Material(UnityEngine.Shader.Find("TELRANOR/CatTransparent"));
                }
                return transparentMaterial;
            }
        }

        public static Material SimpleColorMaterial
        {
            get
            {
                if (simpleColorMaterial == null)
                {
                    simpleColorMaterial = new Material(UnityEngine.Shader.Find("TELRANOR/CatSimpleColor"));
                }
                return simpleColorMaterial;
            }
        }
    }
}
