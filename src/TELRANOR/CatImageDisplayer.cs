/*
 * Shows a cat's single-view or thumbnail texture in a RawImage while holding a reference count on
 * that texture. SetData gives up the previous texture, takes a reference on the new one and
 * assigns its value, and OnDestroy gives up the last one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class CatImageDisplayer : CatComponentDisplayer
    {
        public enum CatImageType
        {
            Thumbnail,
            SingleView
        }

        [SerializeField]
        private RawImage image;

        public RawImage Image
        {
            get { return image; }
            private set { image = value; }
        }

        private GTexture2D currentCatImageOrigin;

        [SerializeField]
        private CatImageType catImageType = CatImageType.SingleView;

        public void Reset()
        {
            Image = GetComponent<RawImage>();
        }

        public override void SetData(CatData catData)
        {
            // Releasing first means a displayer reused for another cat does not keep the old
            // texture's count raised.
            TryReleaseTexture();

            currentCatImageOrigin = catImageType == CatImageType.SingleView
                ? catData.singleViewImage
                : catData.thumbnailImage;

            currentCatImageOrigin.IncreaseReference();

            Image.texture = currentCatImageOrigin.Value;
        }

        private void TryReleaseTexture()
        {
            if (currentCatImageOrigin != null)
            {
                currentCatImageOrigin.DecreaseReference();
                // Dropping this displayer's reference and then requesting release lets the texture
                // be freed once no displayer holds it.
                currentCatImageOrigin.ReleaseValueIfNoReferences();
            }
        }

        public void OnDestroy()
        {
            TryReleaseTexture();
        }
    }
}
