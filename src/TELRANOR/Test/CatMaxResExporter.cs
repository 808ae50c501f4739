/*
 * Renders the current cat into a serialized render texture at export size and writes the image as
 * a PNG file. Export first takes the camera wrapper, view, outline displayer and ignored-objects
 * list from GameEntry's catImageExporter. RenderCatImage needs these fields set before it runs. It
 * renders the outline, then renders the camera and encodes the result.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
namespace TELRANOR.Test
{
	public class CatMaxResExporter : MonoBehaviour
	{
		[Space, SerializeField]
		private OutlineSystem maxResOutlineSystem;
		[SerializeField]
		private RenderTexture maxResRenderTexture;
		[SerializeField]
		private string maxResPath = string.Empty;
		private CatPrimeView catPrimeView;
		private CameraToFile cameraToFile;
		private DisableObjectsTemporarily outlineIgnoredObjects;
		private RawImage outlineDisplayer;
		#region -- Public regions --
		public void Export(string additionalFileName = "")
		{
			catPrimeView = GameEntry.Instance.catImageExporter.CatPrimeView;
			cameraToFile = GameEntry.Instance.catImageExporter.CameraToFile;
			outlineIgnoredObjects = GameEntry.Instance.catImageExporter.OutlineIgnoredObjects;
			outlineDisplayer = GameEntry.Instance.catImageExporter.OutlineDisplayer;

			Texture2D maxResTexture = RenderCatImage(maxResRenderTexture, maxResOutlineSystem);

			string path = GetFilePath(additionalFileName);
			byte[] pngData = maxResTexture.EncodeToPNG();
			File.WriteAllBytes(path, pngData);
			Debug.LogFormat("Saved MaxRes to: {0}", path);
		}

		#endregion

		#region -- Utility regions --
		private Texture2D RenderCatImage(RenderTexture renderTexture, OutlineSystem outlineSystem)
		{
			// The camera is pointed at the export texture before the outline pass and the camera
			// render both run.
			cameraToFile.Camera.targetTexture = renderTexture;
			RenderOutline(outlineSystem);
			return cameraToFile.RenderToTexture(renderTexture);
		}

		private void RenderOutline(OutlineSystem outlineSystem)
		{
			// Ignored objects are hidden only while the outline renders, and their saved states
			// come back before the camera render.
			outlineIgnoredObjects.DisableObjects();
			RenderTexture outlineTexture = outlineSystem.RenderOutline();
			outlineDisplayer.texture = outlineTexture;
			outlineIgnoredObjects.RestoreLastSavedStates();
		}

		private string GetFilePath(string additionalFileName = "")
		{
			// Trimming slashes from both ends keeps the format's own separator from doubling; e.g.
			// "Exports/" with "Rare" gives "Exports/maxRes_Rare_<ticks>.png".
			string trimPath = maxResPath.Trim(new[] { '/', '\\' });
			return string.Format("{0}/maxRes_{1}_{2}.png", trimPath, additionalFileName, DateTime.Now.Ticks);
		}
		#endregion -- Utility regions --
	}
}
