/*
 * Shows whether a rewarded ad is ready by firing one of two inspector events. The check runs when
 * the object is enabled and again on every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Events;

namespace FMod
{
	public class UnityRewardedAdsButton : MonoBehaviour
	{
		[SerializeField]
		private UnityEvent setAvailableState = new UnityEvent();
		
		[SerializeField]
		private UnityEvent setUnavailableState = new UnityEvent();

		private void OnEnable ()
		{
			UpdateButtonState();
		}

		private void Update ()
		{
			UpdateButtonState();
		}

		/// <summary>
		/// Update calls this every frame, so the chosen event fires every frame and its listeners
		/// must tolerate repeats.
		/// </summary>
		private void UpdateButtonState ()
		{
			if (Advertisement.IsReady(UnityRewardedAdsConfig.PlacementId))
			{
				setAvailableState.Invoke();
			}
			else
			{
				setUnavailableState.Invoke();
			}
		}
	}
}
