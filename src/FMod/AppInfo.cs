/*
 * The app's settings asset, loaded from Resources/AppInfo: the hashtag used when sharing and the
 * addresses of the store and rating pages. An empty address reads as null.
 */
using UnityEngine;

namespace FMod
{
	[CreateAssetMenu(fileName = "AppInfo", menuName = "FMod/AppInfo")]
	public class AppInfo : ScriptableObject
	{
		private static AppInfo instance;
		public static AppInfo Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Resources.Load<AppInfo>("AppInfo");
				}

				return instance;
			}
		}

		public string appHashTag;

		[SerializeField]
		private string storePageUrl;

		[SerializeField]
		private string ratingUrl;

		public string GetStorePageUrl ()
		{
			return string.IsNullOrEmpty(storePageUrl) ? null : storePageUrl;
		}

		public string GetRatingUrl ()
		{
			return string.IsNullOrEmpty(ratingUrl) ? null : ratingUrl;
		}
	}
}
