/*
 * Captures what a Unity camera sees into Texture2D objects, PNG files and file-backed GSprites.
 * The first public call runs Init, which saves the camera's current target RenderTexture, and
 * overloads without a RenderTexture argument use that saved target. Every path ends in Render: it
 * points the camera at the chosen texture and renders one frame. It then makes that texture active
 * while a read callback copies its pixels into textures, and finally restores the active texture
 * and the camera's saved target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    public class CameraToFile : MonoBehaviour
    {
        [SerializeField]
        Camera camera;

        /// <summary>
        /// Camera target at the time Init ran; it is the default render source and the target
        /// Render restores.
        /// </summary>
        RenderTexture savedCameraRenderTexture;


        /// <summary>
        /// Checked by each public entry point so Init captures the target lazily, once, on first
        /// use.
        /// </summary>
        bool inited;

        [SerializeField]
        TextureFormat textureFormat = TextureFormat.RGB24;

        public Camera Camera
        {
            get
            {
                return camera;
            }
            set
            {
                camera = value;
            }
        }

        public string RenderToPngFile(string fileName)
        {
            if (!inited) {
                Init();
            }

            return RenderToPngFile(fileName, savedCameraRenderTexture);
        }

        public string RenderToPngFile(string fileName, RenderTexture renderTexture)
        {
            if (!inited) {
                Init();
            }

            Texture2D texture = RenderToTexture(renderTexture);
            string path = FilesHelper.SaveToFilePNG(texture, fileName);
            // The texture only feeds the file write, so it is destroyed here and the caller gets
            // just the returned path.
            Destroy(texture);
            return path;
        }

        public Texture2D RenderToTexture()
        {
            if (!inited) {
                Init();
            }

            return RenderToTexture(savedCameraRenderTexture);
        }

        public Texture2D RenderToTexture(RenderTexture renderTexture)
        {
            if (!inited) {
                Init();
            }

            Texture2D texture = new Texture2D(renderTexture.width, renderTexture.height, textureFormat, false);
            RenderToTextures(renderTexture, texture);

            return texture;
        }

        public void RenderToTextures(params Texture2D[] textures)
        {
            if (!inited) {
                Init();
            }

            // The cast picks the IEnumerable overload; passing the array unchanged would bind to
            // this params overload again and recurse endlessly.
            RenderToTextures((IEnumerable<Texture2D>)textures);
        }

        public void RenderToTextures(IEnumerable<Texture2D> textures)
        {
            if (!inited) {
                Init();
            }

            RenderToTextures(savedCameraRenderTexture, textures);
        }

        public void RenderToTextures(RenderTexture renderTexture, params Texture2D[] textures)
        {
            if (!inited) {
                Init();
            }

            RenderToTextures(renderTexture, (IEnumerable<Texture2D>)textures);
        }

        public void RenderToTextures(RenderTexture renderTexture, IEnumerable<Texture2D> textures)
        {
            if (!inited) {
                Init();
            }

            Render(renderTexture, () => {
                ReadPixelsToTextures(textures);
            });
        }

        public GSprite RenderToGSprite(string fileName)
        {
            if (!inited) {
                Init();
            }

            RenderToPngFile(fileName);

            // Wraps fileName itself, not the path RenderToPngFile returned.
            return new GSprite(GObjectStoreType.FileName, fileName);
        }

        public void Reset()
        {
            Camera = GetComponent<Camera>();
        }

        public void Render(RenderTexture renderTexture, Action readPixelsDelegate)
        {
            if (!inited) {
                Init();
            }

            if (renderTexture == null) {
                throw new NotSupportedException("Now only supports camera with RenderTexture");
            }

            renderTexture.DiscardContents();

            Camera.targetTexture = renderTexture;
            Camera.Render();

            // ReadPixels reads from RenderTexture.active, so the callback runs with renderTexture
            // active, and the previous active texture is put back after it.
            RenderTexture tempActive = RenderTexture.active;
            RenderTexture.active = renderTexture;
            if (readPixelsDelegate != null) {
                readPixelsDelegate();
            }
            RenderTexture.active = tempActive;
            // Restores the target saved by Init, which may differ from the target the camera had
            // when this call began.
            Camera.targetTexture = savedCameraRenderTexture;
        }

        void Init()
        {
            savedCameraRenderTexture = camera.targetTexture;
            inited = true;
        }

        void ReadPixelsToTextures(params Texture2D[] textures)
        {
            ReadPixelsToTextures((IEnumerable<Texture2D>)textures);
        }

        void ReadPixelsToTextures(IEnumerable<Texture2D> textures)
        {
            int width = RenderTexture.active.width;
            int height = RenderTexture.active.height;

            foreach (Texture2D texture in textures) {
                // Copies the full active texture, e.g. all 512x256 pixels, to (0,0) in each
                // texture; Apply(false) uploads without rebuilding mipmaps.
                texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
                texture.Apply(false);
            }
        }
    }

}
