/*
 * Activates a drag test object once the pointer has been held down for a set delay. A click, which
 * arrives on release, cancels the pending wait.
 */
namespace TELRANOR.Test
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.EventSystems;

	public class Test_CatThumbnailBeginDrag : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
	{
		public void OnPointerClick(PointerEventData eventData)
		{
			// StopAllCoroutines cancels the delay when the press ends as a click before the wait
			// is over.
			StopAllCoroutines();
			Debug.Log("OnPointerClick");
		}

		[SerializeField]
		private GameObject test_drag;

		[SerializeField]
		private float delay = 2f;

		public void OnPointerDown(PointerEventData eventData)
		{
			Debug.Log("OnPointerDown");
			// Every press starts its own wait.
			StartCoroutine(WaitToActivateDrag());
		}

		IEnumerator WaitToActivateDrag()
		{
			yield return new WaitForSeconds(delay);
			test_drag.gameObject.SetActive(true);
		}
	}
}
