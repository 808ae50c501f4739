/*
 * Keeps a sprite under the held mouse button or touch. It tints the sprite white and raises onShow
 * on press, and raises onHide on release.
 */
namespace TELRANOR.Test
{
	using UnityEngine;
	using UnityEngine.Events;

	public class ShowTouchPoint : MonoBehaviour
	{
		[SerializeField]
		private SpriteRenderer touchIndicator;
		[SerializeField]
		private Camera refCam;

		[Space, SerializeField]
		private UnityEvent onShow = new UnityEvent();
		[SerializeField]
		private UnityEvent onHide = new UnityEvent();

		public void LateUpdate()
		{
			if(Input.GetMouseButton(0))
			{
				Vector3 pos = refCam.ScreenToWorldPoint(Input.mousePosition);
				// Zeroing z puts the indicator on the z = 0 plane, whatever depth the
				// screen-to-world conversion returns.
				pos.z = 0f;
				touchIndicator.transform.localPosition = pos;
			}

			// The press check runs after the move, so on the first frame the indicator is already
			// in place when onShow fires.
			if(Input.GetMouseButtonDown(0))
			{
				touchIndicator.color = Color.white;
				onShow.Invoke();
			}
			else if(Input.GetMouseButtonUp(0))
			{
				onHide.Invoke();
			}
		}

	}
}
