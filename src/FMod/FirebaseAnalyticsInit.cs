/*
 * Sets a static flag the first time any instance awakes and does nothing else.
 */
using UnityEngine;

namespace FMod
{
	public class FirebaseAnalyticsInit : MonoBehaviour
	{
		private static bool inited = false;
		
		private void Awake ()
		{
			if (inited == false)
			{
				inited = true;
			}
		}
	}
}
