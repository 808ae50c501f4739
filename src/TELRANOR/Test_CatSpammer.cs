/*
 * Stress tools for the player's cats, run as coroutines that update a progress label once per
 * frame. One sells the last cat each frame until the list is empty. The other collects random
 * batches and keeps every cat until the typed count is reached.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
	public class Test_CatSpammer : MonoBehaviour
	{
		[SerializeField]
		private Text progressText;
		[SerializeField]
		private InputField countInputField;

		public void StartSpamming()
		{
			StartCoroutine(SpamCat());
		}

		[ContextMenu("ClearAllCats")]
		public void ClearAllCats()
		{
			StartCoroutine(ClearCats());
		}

		IEnumerator ClearCats()
		{
			var cats = GameEntry.Instance.playerDataObject.Data.catsData;
			int count = cats.Count;

			// The list itself is read each pass, so the loop ends once selling has emptied it; the
			// label shows what remains against the starting count.
			while(cats.Count > 0)
			{
				CatHelper.SellCat(cats[cats.Count - 1]);
				progressText.text = string.Format("Remaining {0}/{1}", cats.Count, count);
				yield return null;
			}
		}

		IEnumerator SpamCat()
		{
			int spammedCount = 0;
			// int.Parse throws on non-integer text, and that happens on the first step, inside
			// StartCoroutine.
			var count = int.Parse(countInputField.text);
			var collector = GameEntry.Instance.collector;

			while(spammedCount < count)
			{
				collector.CollectRandomCats();
				// A whole batch is kept before the count is checked again, so the total can go
				// past it; e.g. count 5 with batches of 3 stops at 6.
				while(collector.CurrentCat != null)
				{
					collector.KeepCurrentCat();

					spammedCount++;
				}

				progressText.text = string.Format("Added {0}/{1}", spammedCount, count);
				yield return null;
			}
		}
	}
}
