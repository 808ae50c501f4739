/*
 * Holds the placement id shared by the rewarded ad button and launcher.
 */
namespace FMod
{
	public class UnityRewardedAdsConfig
	{
		public const string PlacementId = "rewardedVideo";
	}
}
