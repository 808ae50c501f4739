/*
 * Keeps PNG images as files under Application.persistentDataPath, named by file name.
 */
using System.IO;
using UnityEngine;

namespace TELRANOR
{
    public static class FilesHelper
    {
        /// <summary>
        /// Returns the full path of the written file.
        /// </summary>
        public static string SaveToFilePNG(Texture2D texture, string fileName)
        {
            string path = GetPath(fileName);
            File.WriteAllBytes(path, texture.EncodeToPNG());
            return path;
        }

        /// <summary>
        /// Returns null when there is no such file.
        /// </summary>
        public static Texture2D LoadTexture2D(string fileName, TextureFormat format, bool mipChain, bool linear)
        {
            string path = GetPath(fileName);
            if (!File.Exists(path))
            {
                return null;
            }

            var texture = new Texture2D(2, 2, format, mipChain, linear);
            texture.LoadImage(File.ReadAllBytes(path));
            return texture;
        }

        public static Sprite LoadNewSprite(string fileName, float pixelsPerUnit)
        {
            Texture2D texture = LoadTexture2D(fileName, TextureFormat.RGBA32, false, false);
            if (texture == null)
            {
                return null;
            }

            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), pixelsPerUnit);
        }

        public static bool TryDeleteFile(string fileName)
        {
            string path = GetPath(fileName);
            if (!File.Exists(path))
            {
                return false;
            }

            File.Delete(path);
            return true;
        }

        /// <summary>
        /// The texture is written to the file only when the GTexture2D is asked to save it.
        /// </summary>
        public static GTexture2D CreateUnsavedGTexture2D(Texture2D texture, string fileName)
        {
            return new GTexture2D(GObjectStoreType.FileName, fileName, texture);
        }

        private static string GetPath(string fileName)
        {
            return Path.Combine(Application.persistentDataPath, fileName);
        }
    }
}
