/*
 * Shows a rewarded ad on request and passes the outcome to one of two ordered dispatchers:
 * completed or skipped.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace FMod
{
	public class UnityRewardedAdsLauncher : MonoBehaviour
	{
		[SerializeField]
		private FENRADEX.Core.Architecture.OrderedEventDispatcher onCompleted = new FENRADEX.Core.Architecture.OrderedEventDispatcher();

		[SerializeField]
		private FENRADEX.Core.Architecture.OrderedEventDispatcher onSkipped = new FENRADEX.Core.Architecture.OrderedEventDispatcher();
		
		/// <summary>
		/// When the placement is not ready, no ad is shown and neither dispatcher fires.
		/// </summary>
		public void TryShowAds ()
		{
			/* If ads are available, call show.*/
			if (Advertisement.IsReady(UnityRewardedAdsConfig.PlacementId))
			{
				Advertisement.Show(UnityRewardedAdsConfig.PlacementId, new ShowOptions
				{
					resultCallback = rs =>
					{
						switch (rs)
						{
							// A failed show is handled like a skip, so only a fully watched ad
							// reaches onCompleted.
							case ShowResult.Failed:
							case ShowResult.Skipped:
								onSkipped.Dispatch();
								break;
							case ShowResult.Finished:
								onCompleted.Dispatch();
								break;
							default:
								break;
						}
					}
				}
                );
			}
		}
	}
}
