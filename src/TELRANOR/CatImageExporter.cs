/*
 * Renders a cat's appearance from its gene into two fixed RenderTextures, a single view and a
 * thumbnail, and wraps each result as an unsaved GTexture2D named after the cat's id. Each public
 * method first poses the shared CatPrimeView with the gene, then calls RenderCatImage once per
 * image, so both images come from the same posed cat. RenderCatImage points the CameraToFile
 * camera at the target texture and renders the outline before the capture. The public properties
 * let CatImageSharer borrow the same CatPrimeView and camera.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
	public class CatImageExporter : MonoBehaviour
	{
		#region Fields
		[SerializeField] private CatPrimeView catPrimeView = null;
		[SerializeField] private CameraToFile cameraToFile = null;

		[Header("Outline")]
		[SerializeField] private OutlineSystem thumbnailOutlineSystem;
		[SerializeField] private OutlineSystem singleViewOutlineSystem;
		[SerializeField] private RawImage outlineDisplayer;
		[SerializeField] private DisableObjectsTemporarily outlineIgnoredObjects;

		[Header("Textures")]
		[SerializeField] private RenderTexture singleViewRenderTexture = null;
		[SerializeField] private RenderTexture thumbnailRenderTexture = null;
		#endregion

		#region Properties
		public CameraToFile CameraToFile { get => cameraToFile; private set => cameraToFile = value; }
		public CatPrimeView CatPrimeView { get => catPrimeView; private set => catPrimeView = value; }
		public DisableObjectsTemporarily OutlineIgnoredObjects { get => outlineIgnoredObjects; private set => outlineIgnoredObjects = value; }
		public RawImage OutlineDisplayer { get => outlineDisplayer; private set => outlineDisplayer = value; }
		#endregion

		#region Public Functions
		public void FillThumbnailAndSingleViewWithUnsavedGSprite(CatData catData)
		{
			CatPrimeView.View(catData.Gene);

			Texture2D singleViewTexture2D = RenderCatImage(singleViewRenderTexture, singleViewOutlineSystem);
			Texture2D thumbnailTexture2D = RenderCatImage(thumbnailRenderTexture, thumbnailOutlineSystem);

			GTexture2D singleViewGTexture = FilesHelper.CreateUnsavedGTexture2D(singleViewTexture2D, GetCatImageSingleViewFileName(catData.Id));
			GTexture2D thumbnailTexture = FilesHelper.CreateUnsavedGTexture2D(thumbnailTexture2D, GetCatImageThumbnailFileName(catData.Id));

			catData.singleViewImage = singleViewGTexture;
			catData.thumbnailImage = thumbnailTexture;
		}

		public GTexture2D GetSingleViewGTexture2D(Gene gene, int catId)
		{
			CatPrimeView.View(gene);

			Texture2D singleViewTexture2D = RenderCatImage(singleViewRenderTexture, singleViewOutlineSystem);

			GTexture2D singleViewGTexture = FilesHelper.CreateUnsavedGTexture2D(singleViewTexture2D, GetCatImageSingleViewFileName(catId));

			return singleViewGTexture;
		}
		#endregion

		#region Functions
		private Texture2D RenderCatImage(RenderTexture renderTexture, OutlineSystem outlineSystem)
		{
			// The camera's target is reassigned on every render, so a target left by another
			// caller, such as the sharer's full-size texture, does not carry into these images.
			CameraToFile.Camera.targetTexture = renderTexture;

			RenderOutline(outlineSystem);

			return CameraToFile.RenderToTexture(renderTexture);
		}

		private void RenderOutline(OutlineSystem outlineSystem)
		{
			// Ignored objects are hidden only while the outline is drawn, and they are restored
			// before RenderCatImage captures the camera.
			OutlineIgnoredObjects.DisableObjects();
			RenderTexture renderTexture = outlineSystem.RenderOutline();
			OutlineDisplayer.texture = renderTexture;
			OutlineIgnoredObjects.RestoreLastSavedStates();
		}

		private string GetCatImageThumbnailFileName(int catId)
		{
			// Thumbnail names end in _0 and single-view names end in _1; for catId 7 this gives
			// Cat_7_0.png and Cat_7_1.png.
			return string.Format("Cat_{0}_0.png", catId);
		}

		private string GetCatImageSingleViewFileName(int catId)
		{
			return string.Format("Cat_{0}_1.png", catId);
		}
		#endregion
	}
}
