/*
 * Supplies tutorial objects from a list set in the Inspector, yielding each entry in list order,
 * nulls included.
 */
namespace TELRANOR
{
	using System.Collections.Generic;
	using UnityEngine;

	public class SharedTutorialObjects : TutorialObjectsSupplier
	{
		[SerializeField]
		private List<TutorialObject> tutorialObjects = new List<TutorialObject>();

		public override IEnumerator<TutorialObject> GetEnumerator()
		{
			for(int i = 0; i < tutorialObjects.Count; i++)
			{
				yield return tutorialObjects[i];
			}
		}
	}
}
