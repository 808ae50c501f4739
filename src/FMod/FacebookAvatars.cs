/*
 * Shows a Facebook user's profile picture in the attached RawImage. Loaded textures go into a
 * static cache keyed by user id, which all instances and FacebookService share. SetUserId shows a
 * cached texture at once. Otherwise it shows the default texture, asks the Graph API for the
 * picture URL as JSON, and downloads that image in a coroutine that fills the cache.
 */
namespace FMod {
	using UnityEngine;
	using System.Collections;
	using UnityEngine.UI;
	using System.Collections.Generic;
	using Facebook.Unity;

	[RequireComponent(typeof(RawImage))]
	public class FacebookAvatars : MonoBehaviour {
		[System.Serializable]
		public class AvatarData {
			public bool is_silhouette;
			public string url;
		}

		[System.Serializable]
		public class AvatarDataWrapper {
			public AvatarData data;
		}

		[SerializeField] private Texture2D defaultTexture;
		[SerializeField] private string userId;

		/// <summary>
		/// Shared by every instance and only ever added to, so a loaded texture lasts for the whole
		/// process.
		/// </summary>
		private static Dictionary<string, Texture2D> cachedTextures = new Dictionary<string, Texture2D>();

		private RawImage rawImage;
		public RawImage RawImage {
			get {
				if (rawImage == null) {
					rawImage = GetComponent<RawImage>();
				}
				return rawImage;
			}
			set {
				rawImage = value;
			}
		}

		public void SetUserId(string id) {
			Texture2D texture;
			if (cachedTextures.TryGetValue(id, out texture)) {
				RawImage.texture = texture;
				return;
			}
			RawImage.texture = defaultTexture;
			FB.API(id + "/picture?width=100&height=100&redirect=0", HttpMethod.GET, rs => {
				if (rs.Error == null || rs.Error == string.Empty) {
					// Coroutines cannot start on an inactive object, so the download is skipped
					// and the default texture stays.
					if (isActiveAndEnabled) {
						StartCoroutine(LoadImageFromUrl(JsonUtility.FromJson<AvatarDataWrapper>(rs.RawResult).data.url, id));
					}
				}
			});
		}

		[ContextMenu("SetUserId")]
		public void SetUserId() {
			SetUserId(userId);
		}

		IEnumerator LoadImageFromUrl(string url, string id) {
			WWW www = new WWW(url);
			yield return www;
			if (www.error == null || www.error == string.Empty) {
				// The texture starts at the RawImage rect size; LoadImageIntoTexture replaces that
				// size with the image's own.
				Texture2D tex = new Texture2D((int)RawImage.rectTransform.sizeDelta.x, (int)RawImage.rectTransform.sizeDelta.y);

				try {
					www.LoadImageIntoTexture(tex);
					RawImage.texture = tex;
					cachedTextures[id] = tex;
				}
				catch (System.Exception e) {
					Debug.LogException(e);
					// NO GIF support
				}
			}
		}

		static public void SetAvatar(string userId, Texture2D avatar) {
			cachedTextures[userId] = avatar;
		}

		static public Texture2D GetAvatar(string userId) {
			// Throws KeyNotFoundException for an unknown id; check HasAvatar first.
			return cachedTextures[userId];
		}

		static public bool HasAvatar(string userId) {
			return cachedTextures.ContainsKey(userId);
		}
	}
}
