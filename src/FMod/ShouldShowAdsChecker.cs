/*
 * Abstract component; each subclass decides through ShouldShowAds whether ads may be shown.
 */
namespace FMod {
	using UnityEngine;

	public abstract class ShouldShowAdsChecker : MonoBehaviour {
		public abstract bool ShouldShowAds();
	}
}
