/*
 * Supplies the tutorial object found under the first cat thumbnail in a child cats row. It also
 * adds a Button there, so tapping the thumbnail opens that cat's single view and advances the
 * tutorial. Once the object is found, the enumerator caches it, and later passes yield it without
 * searching again or adding a second button. If there is no row, no thumbnail or no tutorial
 * object, it yields nothing. OnFinished destroys the added button and drops the thumbnail
 * reference.
 */
namespace TELRANOR
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	public class FirstCatInInventoryTutorialObject : TutorialObjectsSupplier
	{
		private TutorialObject tutorialObject;
		private CatThumbnailView catThumbnailView;
		private Button button;

		#region Unity messages
		public override IEnumerator<TutorialObject> GetEnumerator()
		{
			// Returning the cached object here is what keeps a second Button component from being
			// added on a later pass.
			if(tutorialObject != null)
			{
				yield return tutorialObject;
				yield break;
			}

			GetTutorialObject(out catThumbnailView, out tutorialObject);

			if(tutorialObject == null)
			{
				yield break;
			}

			AddButtonToTutorialObject(catThumbnailView, tutorialObject);

			yield return tutorialObject;
		}
		#endregion

		#region Utility ----------
		private void GetTutorialObject(out CatThumbnailView catThumbnailView, out TutorialObject tutorialObject)
		{
			catThumbnailView = null;
			tutorialObject = null;

			CatsRow catsRow = GetComponentInChildren<CatsRow>();

			if(catsRow == null)
			{
				//Cats UI is not open
				return;
			}

			if(catsRow.CatThumbnailViews.Count == 0)
			{
				//No cats displayed yet
				return;
			}

			catThumbnailView = catsRow.CatThumbnailViews[0];

			if(catThumbnailView == null)
			{
				return;
			}

			// Either out value can still be null here, and the caller checks the tutorial object
			// before using both.
			tutorialObject = catThumbnailView.GetComponentInChildren<TutorialObject>();
		}

		protected override void OnFinished()
		{
			Destroy(button);
			catThumbnailView = null;
			button = null;
		}

		private void AddButtonToTutorialObject(CatThumbnailView catThumbnailView, TutorialObject tutorialObject)
		{
			button = tutorialObject.gameObject.AddComponent<Button>();
			CatImageDisplayer catImageDisplayer = tutorialObject.GetComponentInChildren<CatImageDisplayer>();
			// This requires a CatImageDisplayer under the tutorial object, and its Image becomes
			// the button's click graphic.
			button.targetGraphic = catImageDisplayer.Image;
			// The lambda captures the parameters, not the fields, so clearing catThumbnailView in
			// OnFinished doesn't change what a click opens.
			button.onClick.AddListener(() =>
			{
				catThumbnailView.ShowSingleView();
				tutorialObject.NextStageConditionally();
			});
		}
		#endregion --- 
	}
}
