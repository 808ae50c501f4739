/*
 * Drives an ImageCombinator with one integer per part. The values come from the Inspector or are
 * rolled at random. It renders the combination to a named PNG file and shows the returned sprite
 * in a UI image.
 */
namespace TELRANOR.Test
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Profiling;
	using UnityEngine.UI;

	public class TestImageCombinator : MonoBehaviour
	{
		[SerializeField]
		private ImageCombinator imageCombinator;
		[SerializeField]
		private Image displayImage;
		[SerializeField]
		private List<int> partValues;

		[SerializeField]
		private string fileName = "TestImageCombinator.png";

		public void Awake()
		{
			// A missing or too-short list is replaced with zeros, one per part; a longer list is
			// kept as it is.
			if(partValues == null || partValues.Count < imageCombinator.PartsCount)
			{
				partValues = new List<int>(new int[imageCombinator.PartsCount]);
			}
		}

		[ContextMenu("GenerateRandom")]
		public void GenerateRandom()
		{
			// Same guard as in Awake, because the context menu can run this outside play mode,
			// before Awake has run.
			if(partValues == null || partValues.Count < imageCombinator.PartsCount)
			{
				partValues = new List<int>(new int[imageCombinator.PartsCount]);
			}

			for(int i = 0; i < partValues.Count; i++)
			{
				// With ints, Random.Range excludes the max, so each value falls from 0 to the
				// variant count minus one; e.g. 4 variants give 0 to 3.
				partValues[i] = Random.Range(0, imageCombinator.GetPartVariantsCount(i));
			}

			Generate();
		}

		public void Generate()
		{
			imageCombinator.SetParts(partValues);

			GSprite newSprite = imageCombinator.RenderCurrentSettingToPngFile(fileName);
			newSprite.ForceReload();
			displayImage.sprite = newSprite;
		}
	}
}
