/*
 * Shows an interstitial through InterstitialAds once per collect, while EnableAds holds and the
 * ShouldShowAdsChecker allows it. Removed ads stay off after a restart.
 */
using UnityEngine;
using UnityEngine.Events;

namespace FMod
{
	public class AdmobInterstitialController : MonoBehaviour
	{
		public static bool EnableAds = true;

		[SerializeField] private ShouldShowAdsChecker shouldShowAdsChecker;
		[SerializeField] private InterstitialAds interstitialAds;
		[SerializeField] private UnityEvent onAdsShown = new UnityEvent();

		public void Awake ()
		{
			EnableAds = !TELRANOR.GameEntry.Instance.lowPlayerDataObject.Data.removedAds;
		}

		public void OnCollected ()
		{
			if (EnableAds && shouldShowAdsChecker.ShouldShowAds() && interstitialAds.IsAvailable)
			{
				interstitialAds.Show();
				onAdsShown.Invoke();
			}
		}
	}
}
