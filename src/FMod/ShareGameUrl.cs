/*
 * Shares a screenshot with a message holding the store page URL and hashtag, then logs the share.
 * This happens only when a store URL exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyMobile;

namespace FMod
{
	public class ShareGameUrl : MonoBehaviour
	{
		private const string SharingText = "This game is awesome! Check it out: {0} {1}";
		
		public void Share ()
		{
			string url = AppInfo.Instance.GetStorePageUrl();

			if (url == null)
				return;
			
			StartCoroutine(ShareAsync(url));
		}

		private IEnumerator ShareAsync (string url)
		{
			// Waits for the frame to finish rendering before the screenshot is taken.
			yield return new WaitForEndOfFrame();
			
			MobileNativeShare.ShareScreenshot("share.png", string.Format(SharingText, url, AppInfo.Instance.appHashTag), string.Empty);
			
			Analytics.LogEvent("ShareGameUrl");
		}
	}
}
