/*
 * Button handlers that open the platform leaderboard or achievement screens, or start
 * authentication instead when the user is not signed in.
 */
namespace FMod {
	using UnityEngine;

	public class SocialUILauncher : MonoBehaviour {
		[SerializeField] MString leaderboardId;

		public void LaunchLeaderboardUI() {
			if (Social.localUser.authenticated) {
				Social.ShowLeaderboardUI();
				Analytics.LogEvent("ShowLeaderboardUI");
			}
			else {
				// The screen does not open after login completes; the user has to press again.
				LoginToSocialPlatform.TryAuthenticate();
			}
		}

		public void LaunchAllLeaderboardUI() {
			Social.ShowLeaderboardUI();
		}

		public void LaunchAchievementUI() {
			if (Social.localUser.authenticated) {
				Social.ShowAchievementsUI();
			}
			else {
				LoginToSocialPlatform.TryAuthenticate();
			}
		}
	}
}
