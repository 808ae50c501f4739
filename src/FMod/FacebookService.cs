/*
 * Keeps one persistent Facebook session component. It initializes the SDK, logs in with read or
 * publish permissions on demand, and fetches the player's id and name. Id, name and avatar URL are
 * cached in PlayerPrefs, so they can be read before the network answers. Awake loads that cache
 * before initialization; every login path ends in GetPlayerInfo. GetPlayerInfo runs the caller's
 * callback, raises OnLoggedIn once, and loads the avatar into the FacebookAvatars shared cache.
 */
namespace FMod {
	using UnityEngine;
	using System.Collections;
	using Facebook.Unity;
	using System.Linq;
	using System.Collections.Generic;
	using UnityEngine.Serialization;
	using System;
	using TELRANOR;

	public class FacebookService : MonoBehaviour {
		public static FacebookService Instance { get; private set; }

		public static event System.Action OnInited;
		public static event System.Action OnLoggedIn;

		[Header("Login setting")]
		[SerializeField]
		[FormerlySerializedAs("permissions")]
		List<string> readPermissions = new List<string>();

		[SerializeField]
		List<string> publishPermissions = new List<string>();

		public string PlayerName {
			get {
				return playerName;
			}
			private set {
				playerName = value;
				// Also stores a URL-escaped copy and sets hasName for a name that is not null, which
				// lets DoActionAfterLogin skip a refetch.
				PlayerNameEncoded = UnityEngine.WWW.EscapeURL(value);
				hasName = value != null;
			}
		}

		public string PlayerNameEncoded { get; private set; }

		public string PlayerId { get; private set; }

		public string PlayerAvatarUrl { get; private set; }

		public Texture2D PlayerAvatar {
			get {
				if (FacebookAvatars.HasAvatar(PlayerId)) {
					return FacebookAvatars.GetAvatar(PlayerId);
				}
				return null;
			}
		}

		public bool IsLoggedIn {
			get {
				return FB.IsLoggedIn;
			}
		}

		public bool HasPublishPermission {
			get {
				return AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions");
			}
		}

		public bool IsInited {
			get {
				return FB.IsInitialized;
			}
		}

		const string FacebookServicePlayerIdKey = "FacebookServicePlayerId";
		const string FacebookServicePlayerNameKey = "FacebookServicePlayerName";
		const string FacebookServicePlayerAvatarUrlKey = "FacebookServicePlayerAvatarUrl";

		/// <summary>
		/// Makes OnLoggedIn fire only after the first GetPlayerInfo response, even a failed one.
		/// </summary>
		bool calledLoggedInEvent;

		private string playerName;
		private bool hasName;

		public void Awake() {
			if (Instance == null) {
				Instance = this;
				// Runs before FB.Init, so cached id and name are readable while initialization
				// runs.
				LoadCache();
				DontDestroyOnLoad(gameObject);
				if (!FB.IsInitialized) {
					FB.Init(() => {
						OnFacebookInited();
					});
				}
				else {
					OnFacebookInited();
				}
			}
			else {
				// A later copy, such as one from a reloaded scene, destroys itself so Instance
				// stays the first.
				DestroyImmediate(gameObject);
			}
		}

		void OnFacebookInited() {
			Debug.Log("Facebook inited");
			if (FB.IsLoggedIn) {
				// OnInited is passed as its current delegate value, so only handlers subscribed by
				// now run when the info returns.
				GetPlayerInfo(OnInited);
			}
			else {
				if (OnInited != null) {
					OnInited();
				}
			}
		}

		public void DoActionAfterLogin(System.Action action) {
			if (action == null) {
				throw new System.NullReferenceException();
			}
			// When not logged in, the action runs after the login attempt finishes, whether or not
			// it succeeded.
			if (FB.IsLoggedIn) {
				if (hasName) {
					action();
				}
				else {
					GetPlayerInfo(action);
				}
			}
			else {
				LogInWithReadPermissions(action);
			}
		}

		void LogInWithReadPermissions(System.Action callback) {
			FB.LogInWithReadPermissions(readPermissions, rs => {
				// The result object is ignored and FB.IsLoggedIn decides, so a cancelled login
				// still runs the callback, without fetching player info.
				if (FB.IsLoggedIn) {
					GetPlayerInfo(callback);
				}
				else {
					if (callback != null) {
						callback();
					}
				}
			});
		}

		public void LogInWithPublishPermissions(System.Action callback) {
			FB.LogInWithPublishPermissions(publishPermissions, rs => {
				if (FB.IsLoggedIn) {
					GetPlayerInfo(callback);
				}
				else {
					if (callback != null) {
						callback();
					}
				}
			});
		}

		void GetPlayerInfo(System.Action callback) {
			FB.API(
				"me?fields=id,name",
				HttpMethod.GET,
				rs => {
					// On error the name and id keep their old values, but the callback and
					// first-login event still run.
					if (rs.Error == null || rs.Error == string.Empty) {
						PlayerName = (rs.ResultDictionary["name"] as string);
						PlayerId = (rs.ResultDictionary["id"] as string);
						LoadPlayerAvatar();
						SaveCache();
					}

					if (callback != null) {
						callback();
					}

					if (!calledLoggedInEvent) {
						calledLoggedInEvent = true;
						if (OnLoggedIn != null) {
							OnLoggedIn();
						}
					}
				},
				new System.Collections.Generic.Dictionary<string, string> { }
			);
		}

		void SaveCache() {
			// The avatar URL here may still be the old one; LoadPlayerAvatar saves again once the
			// new URL arrives.
			PlayerPrefs.SetString(FacebookServicePlayerIdKey, PlayerId);
			PlayerPrefs.SetString(FacebookServicePlayerNameKey, PlayerName);
			PlayerPrefs.SetString(FacebookServicePlayerAvatarUrlKey, PlayerAvatarUrl);
			PlayerPrefs.Save();
		}

		void LoadCache() {
			// A null default means an absent key yields null.
			PlayerId = PlayerPrefs.GetString(FacebookServicePlayerIdKey, null);
			PlayerName = PlayerPrefs.GetString(FacebookServicePlayerNameKey, null);
			PlayerAvatarUrl = PlayerPrefs.GetString(FacebookServicePlayerAvatarUrlKey, null);
		}

		void LoadPlayerAvatar() {
			FB.API(
				PlayerId + "/picture?width=200&height=200&square&redirect=0",
				HttpMethod.GET,
				rs => {
					if (rs.Error == null || rs.Error == string.Empty) {
						if (isActiveAndEnabled) {
							PlayerAvatarUrl = JsonUtility.FromJson<FacebookAvatars.AvatarDataWrapper>(rs.RawResult).data.url;
							SaveCache();
							StartCoroutine(LoadPlayerAvatarFromUrl(PlayerAvatarUrl, PlayerId));
						}
					}
				}
			);
		}

		IEnumerator LoadPlayerAvatarFromUrl(string url, string id) {
			WWW www = new WWW(url);
			yield return www;
			if (www.error == null || www.error == string.Empty) {
				// PlayerAvatar reads this texture back from the shared cache.
				FacebookAvatars.SetAvatar(PlayerId, www.texture);
			}
		}
	}
}
