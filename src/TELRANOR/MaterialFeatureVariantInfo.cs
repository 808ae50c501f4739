/*
 * Material variant. When flagged, its Material is one of the shared transparent or simple-colour
 * materials; otherwise it comes from a static pool shared by all instances. Each instance gets a
 * lazily assigned unique id, and each pooled wrapper remembers the id it last received textures
 * for, so textures are set again only when a wrapper moves to another instance.
 * RecycleAllInUseMaterials returns every handed-out wrapper to the pool at once. An instance whose
 * wrapper was recycled fetches again on its next access, and a Material taken before the recycle
 * may by then carry another instance's textures.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    [System.Serializable]
    public class MaterialFeatureVariantInfo : FeatureVariantInfo
    {
        [Header("MaterialFeatureVariantInfo")]
        public Texture solidTexture;
        public Texture colorTextureA;
        public Texture colorTextureB;

        [Space]
        public bool isSimpleColor;
        public bool isTransparent;

        private static List<MaterialWrapper> materialsPool = new List<MaterialWrapper>();
        private static List<MaterialWrapper> inUseMaterials = new List<MaterialWrapper>();

        /// <summary>
        /// -1 means no id has been given yet; the field is not serialized, so ids are handed out
        /// afresh after each load.
        /// </summary>
        [System.NonSerialized]
        private int variantId = -1;
        private MaterialWrapper materialWrapper;

        private int VariantId {
            get {
                if (variantId < 0) {
                    variantId = UniqueIdGenerator.GetNextUniqueId();
                }

                return variantId;
            }
        }

        /// <summary>
        /// Marks the wrappers as pooled instead of dropping them; that flag is how holders notice
        /// they must fetch again.
        /// </summary>
        public static void RecycleAllInUseMaterials() {
            foreach (var wrapper in inUseMaterials) {
                wrapper.isInPool = true;
                materialsPool.Add(wrapper);
            }

            inUseMaterials.Clear();
        }

        public Material Material {
            get {
                // Transparency takes precedence over the simple-colour flag, and neither path uses
                // the pool.
                if (isTransparent) {
                    return CatShader.TransparentMaterial;
                }

                if (isSimpleColor) {
                    return CatShader.SimpleColorMaterial;
                }

                // Fetches again when nothing is held, the held wrapper was recycled, or it was
                // last filled for another instance.
                if (materialWrapper == null || materialWrapper.isInPool || materialWrapper.variantId != VariantId) {
                    materialWrapper = GetMaterialWrapper();
                }

                return materialWrapper.material;
            }
        }

        private MaterialWrapper GetMaterialWrapper() {
            MaterialWrapper wrapper;
            if (materialsPool.Count > 0) {
                // Takes from the end of the list, which is the wrapper most recently returned.
                wrapper = materialsPool[materialsPool.Count - 1];
                materialsPool.RemoveAt(materialsPool.Count - 1);
            } else {
                wrapper = CreateNewMaterialWrapper();
            }

            // Example: instance 5 getting back a wrapper last filled for 5 keeps its textures,
            // while one last filled for 3 is refilled.
            if (wrapper.variantId != VariantId) {
                FillMaterial(wrapper.material);
            }

            wrapper.variantId = VariantId;
            wrapper.isInPool = false;

            inUseMaterials.Add(wrapper);

            return wrapper;
        }

        private MaterialWrapper CreateNewMaterialWrapper() {
            return new MaterialWrapper {
                material = CreateNewMaterial(),
                isInPool = false,
                variantId = VariantId
            };
        }

        private Material CreateNewMaterial() {
            var material = new Material(CatShader.Shader);
            FillMaterial(material);

            return material;
        }

        /// <summary>
        /// Sets the three texture properties, by name, on the cat shader's material.
        /// </summary>
        private void FillMaterial(Material material) {
            material.SetTexture("_Background_Tex", solidTexture);
            material.SetTexture("_Color_Tex_A", colorTextureA);
            material.SetTexture("_Color_Tex_B", colorTextureB);
        }

        private class MaterialWrapper
        {
            public Material material;
            public bool isInPool;
            public int variantId = -1;
        }
    }
}
