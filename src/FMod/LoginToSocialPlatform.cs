/*
 * Authenticates the local user with the platform social service after activating Play Games, and
 * raises OnUserAuthenticated on success.
 */
namespace FMod {
	using UnityEngine;
	using System;

	public class LoginToSocialPlatform : MonoBehaviour {
		public static event Action OnUserAuthenticated;

		public void Awake() {
			TryAuthenticate();
		}

		/// <summary>
		/// Static guard, so overlapping calls start only one authentication; the callback clears it
		/// whether or not login succeeded.
		/// </summary>
		static bool authenticating = false;

		public static void TryAuthenticate() {
			if (authenticating) {
				return;
			}
			ActivateGooglePlayGameService.ActivateIfNeeded();
			if (!Social.localUser.authenticated) {
				authenticating = true;
				Social.localUser.Authenticate(success => {
					if (TELRANOR.DevMode.IsOn) {
						Debug.Log(success ? "Logged in to Social platform" : "Failed to logged in to Social platform");
					}
					if (success && OnUserAuthenticated != null) {
						OnUserAuthenticated();
					}
					authenticating = false;
				});
			}
		}
	}
}
