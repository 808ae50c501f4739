/*
 * Resizes a child RawImage so its texture fits inside this container's rect while keeping its
 * aspect ratio. It resizes on enable, on container resize, and whenever the child's texture
 * reference changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TELRANOR
{
    [ExecuteInEditMode]
    public class RawImageContainer : UIBehaviour
    {
        [SerializeField]
        private RawImage rawImageChild;

        private Texture lastTexture;

        public void Update()
        {
            // Texture swaps raise no callback, so each frame compares the texture with the last
            // one handled.
            if (rawImageChild.texture != lastTexture)
            {
                CorrectRawImageSize();
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            CorrectRawImageSize();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            CorrectRawImageSize();
        }

        private void CorrectRawImageSize()
        {
            // The texture is recorded before the null check, so a missing texture is not checked
            // again every frame.
            lastTexture = rawImageChild.texture;
            if (rawImageChild.texture == null)
            {
                return;
            }
            float imageWidth = rawImageChild.texture.width;
            float imageHeight = rawImageChild.texture.height;
            var size = GetComponent<RectTransform>().rect;

            // Example: a 400x300 container and a 200x200 texture give a ratio of 2, but the height
            // of 400 exceeds 300, so the ratio drops to 1.5 and the image becomes 300x300.
            var widthExpandRatio = (size.width / imageWidth);
            if((imageHeight * widthExpandRatio) > size.height)
            {
                widthExpandRatio = size.height / imageHeight;
            }

            RectTransform rt = rawImageChild.GetComponent<RectTransform>();
            TransformHelper.SetWidth(rt, imageWidth * widthExpandRatio);
            TransformHelper.SetHeight(rt, imageHeight * widthExpandRatio);
        }
    }
}
