/*
 * Starts the Facebook SDK once and keeps this object across scene loads until init completes. It
 * then flushes cached analytics and destroys itself.
 */
using Facebook.Unity;
using UnityEngine;

namespace FMod
{
	public class FacebookInit : MonoBehaviour
	{
		public void Awake ()
		{
			if (FB.IsInitialized == false)
			{
				DontDestroyOnLoad(gameObject);
				FB.Init(OnFBInitialized);
			}
		}

		private void OnFBInitialized ()
		{ 
			Analytics.FlushCache();
			Destroy(gameObject);
        }
	}
}
