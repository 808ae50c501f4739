/*
 * Logs when a drag begins, at each drag event and when it ends on this object, to check that UI
 * drag events reach it.
 */
namespace TELRANOR.Test
{
	using UnityEngine;
	using UnityEngine.EventSystems;

	public class Test_DragCatThumbnail : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
	{

		public void OnBeginDrag(PointerEventData eventData)
		{
			Debug.Log("OnBeginDrag");
		}

		public void OnDrag(PointerEventData eventData)
		{
			Debug.Log("OnDrag");
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			Debug.Log("OnEndDrag");
		}
	}
}
