// Stands in for the Unity engine: art objects (textures keep their pixels and read/write real PNG; sprites, clips, materials are plain holders).
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        internal Color32[] pixels;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }
        internal void Resize(int w, int h) { base.width = w; base.height = h; pixels = new Color32[w * h]; }

        static Texture2D black;
        public static Texture2D blackTexture
        {
            get
            {
                if (black == null) { black = new Texture2D(4, 4) { name = "BlackTexture" }; for (int i = 0; i < 16; i++) black.pixels[i] = new Color32(0, 0, 0, 255); }
                return black;
            }
        }

        /// <summary>
        /// Uploads nothing, since nothing is drawn; readers use the pixel array as it stands.
        /// </summary>
        public void Apply(bool updateMipmaps = true) { }
        // Nothing is drawn, so what is read from the active render target is blank (transparent black).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height) pixels[(destY + y) * width + destX + x] = default(Color32);
        }
    }

    public static class ImageConversion
    {
        // Rows go bottom-up in the texture and top-down in the file, as in the engine.
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            int w = tex.width, h = tex.height;
            bool alpha = tex.format != TextureFormat.RGB24;
            int n = alpha ? 4 : 3;
            var data = new byte[w * h * n];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    var p = tex.pixels[(h - 1 - y) * w + x];
                    int i = (y * w + x) * n;
                    data[i] = p.r; data[i + 1] = p.g; data[i + 2] = p.b;
                    if (alpha) data[i + 3] = p.a;
                }
            using (var ms = new MemoryStream())
            {
                new ImageWriter().WritePng(data, w, h, alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
                return ms.ToArray();
            }
        }

        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            ImageResult img;
            try { img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            // The format stays as it was, so a texture made as RGB24 still encodes to PNG without
            // alpha; Unity changes the format to suit the loaded image.
            tex.Resize(img.Width, img.Height);
            for (int y = 0; y < img.Height; y++)
                for (int x = 0; x < img.Width; x++)
                {
                    int i = (y * img.Width + x) * 4;
                    tex.pixels[(img.Height - 1 - y) * img.Width + x] = new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]);
                }
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void DiscardContents() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        internal Sprite(Texture2D texture) { this.texture = texture; }
        /// <summary>
        /// Only the texture and its name are kept; rect, pivot and pixelsPerUnit are dropped, where
        /// Unity's sprite keeps them as properties.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite(texture) { name = texture.name };
    }

    public class AudioClip : Object { }
    public class Shader : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; }
        public Shader shader { get; set; }
        /// <summary>
        /// Values are dropped, where Unity's material keeps them for GetColor, GetFloat and
        /// GetTexture.
        /// </summary>
        public void SetColor(string name, Color value) { }
        public void SetFloat(string name, float value) { }
        public void SetTexture(string name, Texture value) { }
    }

    public sealed class MaterialPropertyBlock
    {
        public void SetTexture(string name, Texture value) { }
    }
}
