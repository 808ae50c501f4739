/*
 * Applies the configured target frame rate when the object awakes.
 */
using UnityEngine;

namespace FMod
{
	public class SetTargetFps : MonoBehaviour
	{
		[SerializeField]
		private int targetFps = 60;
		
		public void Awake ()
		{
			Application.targetFrameRate = targetFps;
		}
	}
}
