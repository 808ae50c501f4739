/*
 * Each time the object is enabled, hides every listed character and activates one picked at
 * random.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMod
{
	public class ChangeRandomCharacter : MonoBehaviour
	{
		[SerializeField]
		private List<GameObject> characters = new List<GameObject>();
		
		public void OnEnable ()
		{
			HideAllCharacters();
			ShowRandomCharacter();
		}

		private void HideAllCharacters ()
		{
			foreach (var character in characters)
			{
				character.SetActive(false);
			}
		}

		private void ShowRandomCharacter ()
		{
			// The integer Range excludes its maximum, so the index stays within 0..Count-1. An
			// empty list gives 0, and the indexing then throws.
			var charIndex = UnityEngine.Random.Range(0, characters.Count);
			characters[charIndex].SetActive(true);
		}
	}
}
