/*
 * Shares a full-size picture of a cat through the native share sheet. Share starts a coroutine
 * that fires preprareDelegate, waits startDelay, poses the cat with the exporter's CatPrimeView
 * and camera, fills catDisplayer, writes a PNG through this component's own cameraToFile, and
 * hands the PNG's path to EasyMobile. After a successful share it waits nativeUIDelay; otherwise
 * it shows the not-supported dialogue. In both cases it then fires finishDelegate, logs an
 * analytics event and releases the cat's gene data.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TELRANOR
{
	public class CatImageSharer : MonoBehaviour
	{
		#region Fields
		[Space]
		[SerializeField] private string fileName = "CatumLab.png";
		[SerializeField] private string shareMessage = "#CatumLab";

		[SerializeField] private CameraToFile cameraToFile = null;

		[Space]
		[SerializeField] private RenderTexture fullSizeCatRenderTexture = null;
		[SerializeField] private RawImage fullSizeCatImage = null;

		[SerializeField] private CatDisplayer catDisplayer = null;

		[Header("Outline")]
		[SerializeField] private OutlineSystem outlineSystem;
		[SerializeField] private RawImage outlineDisplayer;
		[SerializeField] private DisableObjectsTemporarily outlineIgnoredObjects;
		/// <summary>
		/// Created on the first render and reused afterwards, so fullSizeCatImage keeps pointing at
		/// the same Texture2D.
		/// </summary>
		private Texture2D lastTexture = null;

		[Space]
		[SerializeField] private float startDelay = 0.2f;
		[SerializeField] private float nativeUIDelay = 2.0f;

		[Space]
		[SerializeField] private ModalDialogue.DialogueInfo notSupportDialogueInfo = ModalDialogue.DialogueInfo.Default;

		[Space]
		[SerializeField] private UnityEvent preprareDelegate = new UnityEvent();
		[SerializeField] private UnityEvent finishDelegate = new UnityEvent();
		#endregion

		#region Public Functions
		public void Share(CatData catData)
		{
			StartCoroutine(ShareCoroutine(catData));
		}
		#endregion

		#region Functions
		private void SetupCatInfo(CatData catData)
		{
			catDisplayer.SetData(catData);
		}

		private string PrepareShareImage(CatData catData)
		{
			RenderFullSizeCat(catData);
			SetupCatInfo(catData);

			// Called last, after RenderFullSizeCat and SetupCatInfo have updated the displayed cat
			// and its info.
			string path = cameraToFile.RenderToPngFile(fileName);

			return path;
		}

		private void RenderFullSizeCat(CatData catData)
		{
			GameEntry.Instance.catImageExporter.CatPrimeView.View(catData.Gene);
			// This leaves the exporter's camera targeting fullSizeCatRenderTexture; the exporter
			// reassigns the target on each of its own renders.
			GameEntry.Instance.catImageExporter.CameraToFile.Camera.targetTexture = fullSizeCatRenderTexture;
			RenderOutline();

			if (lastTexture == null)
			{
				lastTexture = GameEntry.Instance.catImageExporter.CameraToFile.RenderToTexture(fullSizeCatRenderTexture);

				fullSizeCatImage.texture = lastTexture;
			}
			else
			{
				GameEntry.Instance.catImageExporter.CameraToFile.RenderToTextures(fullSizeCatRenderTexture, lastTexture);
			}
		}

		private void RenderOutline()
		{
			outlineIgnoredObjects.DisableObjects();
			RenderTexture renderTexture = outlineSystem.RenderOutline();
			outlineDisplayer.texture = renderTexture;
			outlineIgnoredObjects.RestoreLastSavedStates();
		}

		private IEnumerator ShareCoroutine(CatData catData)
		{
			preprareDelegate.Invoke();

			yield return new WaitForSeconds(startDelay);

			var filePath = PrepareShareImage(catData);

			// Any exception from the native share is caught and reported as false, which leads to
			// the not-supported dialogue and the ShareFailed event.
			bool shared = ShareNative(filePath, shareMessage);
			if(shared)
			{
				yield return new WaitForSeconds(nativeUIDelay);
			}
			else
			{
				GameEntry.Instance.modalDialogue.Show(notSupportDialogueInfo);
			}

			finishDelegate.Invoke();

			if(shared)
			{
				FMod.Analytics.LogEvent("Share", 1);
			}
			else
			{
				FMod.Analytics.LogEvent("ShareFailed", 1);
			}

			catData.ReleaseGeneData();
		}

		private bool ShareNative(string filePath, string message)
		{
			try
			{
				EasyMobile.MobileNativeShare.ShareImage(filePath, message, string.Empty);
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}
		#endregion
	}
}
