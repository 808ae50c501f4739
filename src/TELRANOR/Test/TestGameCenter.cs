/*
 * Test handlers for the Unity Social API. Login subscribes to the authentication event and starts
 * authentication, so the iOS achievement completion banner is turned on once a user signs in.
 * OnDestroy removes that subscription. Other handlers load achievements or their descriptions and
 * log each one, or report progress on the serialized test achievement.
 */
using FMod;
using UnityEngine;
using UnityEngine.SocialPlatforms;
namespace TELRANOR.Test
{
	public class TestGameCenter : MonoBehaviour
	{
		[SerializeField]
		private string testAchievementId = "GD_Test_1";
		#region -- Public regions --
		public void Login()
		{
			// The handler is subscribed before authentication starts, so an authentication that
			// succeeds straight away still reaches it.
			LoginToSocialPlatform.OnUserAuthenticated += LoginToSocialPlatform_OnUserAuthenticated;
			LoginToSocialPlatform.TryAuthenticate();
		}

		public void OnDestroy()
		{
			LoginToSocialPlatform.OnUserAuthenticated -= LoginToSocialPlatform_OnUserAuthenticated;
		}

		private void LoginToSocialPlatform_OnUserAuthenticated()
		{
			AchievementsManager.UseIOSAchievementCompletionBanner();
		}

		public void LoadUsedAchievements()
		{
			// The method group resolves to the IAchievement[] overload, and the description call
			// below resolves to the IAchievementDescription[] one.
			UnityEngine.Social.LoadAchievements(OnOnlineAchievementsLoaded);
		}

		public void LoadAchievementsDescriptions()
		{
			UnityEngine.Social.LoadAchievementDescriptions(OnOnlineAchievementsLoaded);
		}

		public void ClearAchievemetns()
		{
			// This only logs a message; no achievement data is touched.
			Debug.Log("Not supported on this platform");
		}

		public void CompleteTestAchievement()
		{
			UnityEngine.Social.ReportProgress(testAchievementId, 1, (result) =>
			{
				// The callback logs the achievement id with the success flag the platform returns.
				Debug.LogFormat("Report completed achievement {0}, result: {1}", testAchievementId, result);
			});
		}
		#endregion

		#region -- Utility regions --
		private void OnOnlineAchievementsLoaded(IAchievement[] achievements)
		{
			Debug.Log("Loaded Used Achievements");
			foreach(var achievement in achievements)
			{
				Debug.LogFormat("Online achievement: {0} -- {1}", achievement.id, achievement.percentCompleted);
			}
		}

		private void OnOnlineAchievementsLoaded(IAchievementDescription[] achievements)
		{
			Debug.Log("Loaded Achievements Description");
			foreach(var achievement in achievements)
			{
				Debug.LogFormat("Online achievement: {0}", achievement.id);
			}
		}

		#endregion -- Utility regions --
	}
}
