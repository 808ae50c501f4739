/*
 * Initializes and activates the Play Games platform with a default configuration at most once per
 * process. Its debug logging follows DevMode.
 */
namespace FMod {
	using UnityEngine;
	using GooglePlayGames;
	using GooglePlayGames.BasicApi;

	public static class ActivateGooglePlayGameService {
		static bool isActivated = false;
		public static void ActivateIfNeeded() {
			if (isActivated)
				return;
			var config = new PlayGamesClientConfiguration.Builder().Build();
			PlayGamesPlatform.InitializeInstance(config);
			PlayGamesPlatform.DebugLogEnabled = TELRANOR.DevMode.IsOn;
			PlayGamesPlatform.Activate();
			isActivated = true;
		}
	}
}
