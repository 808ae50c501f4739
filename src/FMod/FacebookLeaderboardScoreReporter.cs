/*
 * Posts a high score to the player's Facebook scores when the session holds the publish_actions
 * permission.
 */
namespace FMod {
	using UnityEngine;
	using Facebook.Unity;
	using System.Linq;

	public static class FacebookLeaderboardScoreReporter {
		public static void ReportHighScore(int highScore, System.Action finishCallback = null) {
			// When not logged in, finishCallback never runs; without the permission it runs at
			// once and nothing is posted.
			if (!FB.IsLoggedIn) {
				return;
			}
			if (!AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions")) {
				if (finishCallback != null) {
					finishCallback();
				}
				return;
			}
			DoReport(highScore, finishCallback);
		}

		static void DoReport(int highScore, System.Action finishCallback = null) {
			var payload = new System.Collections.Generic.Dictionary<string, string>();
			payload["score"] = highScore.ToString();
			// The callback runs for every response, including errors.
			FB.API("me/scores", HttpMethod.POST, rs => {
				if (finishCallback != null) {
					finishCallback();
				}
			}, payload);
		}
	}
}
