/*
 * Each property loads its asset by name from Resources only while its cached field is null, so a
 * destroyed or unloaded asset is loaded again on the next read, and a missing asset gives null and
 * is looked up again on each read.
 */
using UnityEngine;

namespace TELRANOR
{
    /// <summary>
    /// The shader the cat materials are made from and the two materials all cats share, loaded
    /// from Resources on first use.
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
                    shader = Resources.Load<Shader>("CatShader");
                }
                return shader;
            }
        }

        public static Material TransparentMaterial
        {
            get
            {
                // This is the loaded asset itself, so a change to its properties reaches every
                // renderer that uses this same instance.
                if (transparentMaterial == null)
                {
                    transparentMaterial = Resources.Load<Material>("CatTransparentMaterial");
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
                    simpleColorMaterial = Resources.Load<Material>("CatSimpleColorMaterial");
                }
                return simpleColorMaterial;
            }
        }
    }
}
