/*
 * A Sprite handle identified by a store type and key. UnityResource keys load through
 * Resources.Load, FileName keys load a new sprite from disk via FilesHelper, and any other type
 * throws NotSupportedException. Saving writes the sprite's texture as PNG under the key, and
 * releasing a value destroys the sprite.
 */
using System;
using UnityEngine;

namespace TELRANOR
{
    [Serializable]
    public class GSprite : GObject<Sprite>
    {
        public GSprite(GObjectStoreType storedType, string storedKey) : base(storedType, storedKey)
        {
        }

        public GSprite(GObjectStoreType storedType, string storedKey, Sprite cachedObject) : base(storedType, storedKey, cachedObject)
        {
        }

        protected override void Save()
        {
            FilesHelper.SaveToFilePNG(Value.texture, Key);
        }

        protected override Sprite _Load()
        {
            switch (Type) {
                case GObjectStoreType.UnityResource:
                    return Resources.Load<Sprite>(Key);
                case GObjectStoreType.FileName:
                    return ForceLoadNewSpriteFromFile(Key);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Lets a GSprite be used wherever a Sprite is expected; a null GSprite throws rather than
        /// converting to null.
        /// </summary>
        public static implicit operator Sprite(GSprite gSprite)
        {
            return gSprite.Value;
        }

        protected override void OnReleaseValue(Sprite value)
        {
            base.OnReleaseValue(value);
            Sprite.Destroy(value);
        }

        static Sprite ForceLoadNewSpriteFromFile(string fileName)
        {
            return FilesHelper.LoadNewSprite(fileName, 100f);
        }
    }
}
