/*
 * A Texture2D handle identified by a store type and key. It loads from Unity resources or, as
 * RGBA32, from a file, and saves back as PNG under the key. Other store types throw
 * NotSupportedException, and releasing a value destroys the texture object.
 */
using System;
using UnityEngine;

namespace TELRANOR
{
    [Serializable]
    public class GTexture2D : GObject<Texture2D>
    {
        public GTexture2D(GObjectStoreType storedType, string storedKey) : base(storedType, storedKey)
        {
        }

        public GTexture2D(GObjectStoreType storedType, string storedKey, Texture2D cachedObject) : base(storedType, storedKey, cachedObject)
        {
        }

        protected override void Save()
        {
            FilesHelper.SaveToFilePNG(Value, Key);
        }

        protected override Texture2D _Load()
        {
            switch (Type) {
                case GObjectStoreType.UnityResource:
                    return Resources.Load<Texture2D>(Key);
                case GObjectStoreType.FileName:
                    return ForceLoadNewTexture2DFromFile(Key);
                default:
                    throw new NotSupportedException();
            }
        }

        protected override void OnReleaseValue(Texture2D value)
        {
            base.OnReleaseValue(value);
            // Destroy runs after the base handling, so the base still receives a live texture.
            Texture2D.Destroy(value);
        }

        /// <summary>
        /// Lets a GTexture2D stand in for a Texture2D; a null GTexture2D throws rather than
        /// converting to null.
        /// </summary>
        public static implicit operator Texture2D(GTexture2D gTexture2D)
        {
            return gTexture2D.Value;
        }

        static Texture2D ForceLoadNewTexture2DFromFile(string fileName)
        {
            return FilesHelper.LoadTexture2D(fileName, TextureFormat.RGBA32, false, false);
        }
    }
}
